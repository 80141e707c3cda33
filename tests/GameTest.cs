using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Each test starts the program on its own save folder, with a fresh engine.</summary>
public abstract class GameTest : IDisposable
{
	readonly string saves = Path.Combine(Path.GetTempPath(), "pour-test-" + Guid.NewGuid().ToString("N"));
	protected Host host;

	protected GameTest() { Start(); }

	/// <summary>Starts the program (again) on the same saves; a new process has its statics fresh.</summary>
	protected void Start()
	{
		typeof(AdmobManager).GetField("isAdsBannerSet", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		host = new Host(saves);
	}

	public void Dispose()
	{
		var errors = Engine.Errors.ToList();
		Engine.Reset();
		Directory.Delete(saves, true);
		Assert.Empty(errors);
	}

	protected string Saves { get { return saves; } }
	protected static GameDataManager Data { get { return GameDataManager.instance; } }
	protected static GameController Game { get { return GameController.instance; } }
	protected static T Find<T>(int n = 0) { return Host.Find<T>(n); }
	protected static T Get<T>(object o, string field) { return Scenes.Get<T>(o, field); }
	protected static bool IsOpen(PopupUtil popup) { return popup.myTP.direction > 0; }
	protected void Tap(string line) { Assert.Equal(string.Empty, host.Run(line)); }
	protected void Wait(float seconds) { host.Wait(seconds); }
	protected string Show() { return host.Show(); }

	protected static void WaitFor(Func<bool> done, float seconds = 10)
	{
		for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++) Engine.Step();
		Assert.True(done());
	}

	protected static string Printed(Action action)
	{
		var old = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); } finally { Console.SetOut(old); }
		return printed.ToString();
	}

	/// <summary>From the lobby, past the splash, into a round of the mode: 0 half, 1 standard, 2 measure.</summary>
	protected GameController Play(int mode)
	{
		Wait(2.1f);
		if (mode != 1) { Data.setUnlockMode(2); Find<LobbyManager>().InitModeBtns(); }
		Tap("ModeBtnClick#" + (mode == 1 ? 0 : mode == 0 ? 1 : 2) + ".OnClick");
		Tap("GameStartPupManager.StartBtnClick");
		Wait(0.3f);
		return Game;
	}

	/// <summary>Holds the screen until the glass took that many steps, then releases.</summary>
	protected void Pour(int steps)
	{
		var glass = Get<GlassControl>(Game, "gcDefault");
		Tap("GameController.StartPourWater");
		while (glass.curNum < steps) Engine.Step();
		Tap("GameController.StopPourWater");
	}

	protected static string Grade()
	{
		var label = Get<UILabel>(Game, "resultTxt");
		WaitFor(() => label.text != string.Empty);
		return label.text;
	}

	/// <summary>Overfills the standard target glass and waits for the result popup.</summary>
	protected void Miss()
	{
		Wait(0.2f);
		Pour(Get<GlassControl>(Game, "gcTarget").myFullNum + 5);
		Assert.Equal("Miss", Grade());
		WaitFor(() => IsOpen(ResultPupManager.instance));
	}
}
