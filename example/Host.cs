// The host's typed input: a line is one action, delivered in one frame, as a person plays.
//   <Type>[#n].<Method> [args]    tap the control bound to that handler (n-th such component, 0 first);
//                                 refused when it is hidden, disabled, in a closed popup or
//                                 behind an open one
//   type <Type>[#n].<field> <text> type into that UIInput
//   key Escape                    press the back key for one frame
//   wait <seconds>                let time pass
//   show                          what the screen shows: open popups, labels, sprites filled
//                                 partway, lines in a glass, buttons and toggles, and images
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host
{
	/// <summary>Starts the game as the device does: a fresh engine, the save folder, scene 0.</summary>
	public Host(string saveFolder = null)
	{
		Engine.Reset();
		if (saveFolder != null) Application.persistentDataPath = saveFolder;
		Scenes.Register();
		SceneManager.LoadScene(0);
		Engine.Step();
		Engine.Step();
	}

	public static T Find<T>(int n = 0) { return Engine.Components.OfType<T>().ElementAt(n); }

	public void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Step();
	}

	/// <summary>Runs one typed line and returns what it prints.</summary>
	public string Run(string line)
	{
		var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;
		string rest = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
			case "show": return Show();
			case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return string.Empty;
			case "key":
				Input.Press((KeyCode)System.Enum.Parse(typeof(KeyCode), rest));
				Engine.Step();
				return string.Empty;
			case "type":
				var parts = rest.Split(' ', 2);
				var target = Target(parts[0]);
				if (target.component == null) return target.error;
				var input = Scenes.Get<UIInput>(target.component, target.member);
				Engine.Step(() => input.label.text = parts.Length > 1 ? parts[1] : string.Empty);
				return string.Empty;
			default:
				return Tap(words[0], rest);
		}
	}

	string Tap(string address, string args)
	{
		var (component, method, error) = Target(address);
		if (component == null) return error;
		var handler = Engine.FindMethod(component.GetType(), method);
		if (handler == null) return "no handler " + address;
		var button = component.GetComponent<UIButton>();
		var controls = Engine.Components.Where(c => Bound(c).Any(d => d.Calls(component, method))).ToList();
		if (!Shown(component) || Covered(component) || (button != null && !button.isEnabled) || (controls.Count > 0 && !controls.Any(Usable)))
			return address + " cannot be tapped now";
		var given = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var values = handler.GetParameters().Select((p, i) => i < given.Length ? Convert(given[i], p.ParameterType) : p.DefaultValue).ToArray();
		Engine.Step(() =>
		{
			foreach (var toggle in controls.OfType<UIToggle>()) toggle.value = true;
			Engine.Send((MonoBehaviour)component, method, values);
			if (method == "OnClick" && button != null) EventDelegate.Execute(button.onClick);
		});
		return string.Empty;
	}

	/// <summary>On screen: under no hidden object and in no closed popup.</summary>
	static bool Shown(Component c)
	{
		if (!c.gameObject.activeInHierarchy) return false;
		for (var t = c.transform; t != null; t = t.parent)
		{
			var popup = t.GetComponent<PopupUtil>();
			if (popup != null && popup.myTP.direction <= 0) return false;
		}
		return true;
	}

	/// <summary>Behind an open popup: one is open (a popup, or the cash shop while shown) and the component is in none.</summary>
	static bool Covered(Component c)
	{
		var open = Engine.Components.Where(p => (p is PopupUtil || p is CashShopManager) && Shown(p)).ToList();
		for (var t = c.transform; t != null; t = t.parent)
			if (open.Any(p => p.transform == t)) return false;
		return open.Count > 0;
	}

	static List<EventDelegate> Bound(Component c)
	{
		return c is UIButton b ? b.onClick : c is UIToggle t ? t.onChange : new List<EventDelegate>();
	}

	static bool Usable(Component c)
	{
		return Shown(c) && ((Behaviour)c).enabled && !(c is UIButton b && !b.isEnabled);
	}

	static object Convert(string text, Type type)
	{
		return type.IsEnum ? System.Enum.Parse(type, text) : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static (Component component, string member, string error) Target(string address)
	{
		var m = Regex.Match(address, @"^(\w+)(?:#(\d+))?\.(\w+)$");
		if (!m.Success) return (null, null, "unknown input: " + address);
		int n = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
		var found = Engine.Components.Where(c => c.GetType().Name == m.Groups[1].Value).ElementAtOrDefault(n);
		return found == null ? (null, null, "no " + m.Groups[1].Value + " #" + n + " here") : (found, m.Groups[3].Value, null);
	}

	/// <summary>The scene, the open popups and what is shown in them.</summary>
	public string Show()
	{
		var text = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + (BannerView.onScreen ? ", banner on screen" : string.Empty) + "\n");
		foreach (var root in Engine.Roots) Show(root, text);
		return text.ToString().TrimEnd();
	}

	static void Show(GameObject go, StringBuilder text)
	{
		if (!go.activeSelf) return;
		var popup = go.GetComponent<PopupUtil>();
		if (popup != null)
		{
			if (popup.myTP.direction <= 0) return;
			text.Append("[popup " + popup.GetType().Name + "]\n");
		}
		var label = go.GetComponent<UILabel>();
		if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
			text.Append("  " + go.name + ": " + label.text.Replace("\n", " / ") + "\n");
		var sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && sprite.fillAmount > 0 && sprite.fillAmount < 1)
			text.Append("  " + go.name + ": fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
		var glass = go.transform.parent == null ? null : go.transform.parent.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && glass != null && go.transform.localPosition.y < 0)
			text.Append("  " + go.name + ": line at " + (1 + go.transform.localPosition.y / glass.height).ToString("0.00", CultureInfo.InvariantCulture) + "\n");
		var image = go.GetComponent<UITexture>();
		if (image != null && image.enabled && image.mainTexture != null)
			text.Append("  " + go.name + ": image " + image.mainTexture.name + "\n");
		var button = go.GetComponent<UIButton>();
		if (button != null)
			text.Append("  " + go.name + ": button" + (Usable(button) ? string.Empty : ", disabled") + "\n");
		var toggle = go.GetComponent<UIToggle>();
		if (toggle != null)
			text.Append("  " + go.name + ": toggle " + (toggle.value ? "on" : "off") + (toggle.enabled ? string.Empty : ", disabled") + "\n");
		foreach (var child in Engine.Children(go)) Show(child, text);
	}
}
