// Stand-in for the NGUI widget kit: widgets only hold their values (nothing is drawn); tweens run
// in the engine's frame loop over their duration, unscaled as NGUI's, then run onFinished. A
// button's onClick and a toggle's onChange hold the handlers that the scene binds to them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public int depth;
	public Color color = Color.white;
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
}

public class UILabel : UIWidget { public string text = string.Empty; }
public class UITexture : UIWidget { public Texture mainTexture; }
public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();
}
public class UIInput : MonoBehaviour { public UILabel label; }
public class UIGrid : MonoBehaviour { }
public class UIPanel : MonoBehaviour { public GameObject cachedGameObject { get { return gameObject; } } }

/// <summary>Toggles that share a non-zero group are radio buttons: switching one on switches the others off.</summary>
public class UIToggle : MonoBehaviour
{
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool isChecked;

	public bool value
	{
		get { return isChecked; }
		set
		{
			isChecked = value;
			if (!value || group == 0) return;
			foreach (var other in Engine.Components.OfType<UIToggle>())
			{
				if (other != this && other.group == group) other.isChecked = false;
			}
		}
	}
}

public static class SpringPanel
{
	// Puts the panel at the position at once; no spring motion.
	public static void Begin(GameObject go, Vector3 pos, float strength) { go.transform.localPosition = pos; }
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public bool Calls(object target, string method) { return callback.Target == target && callback.Method.Name == method; }

	public static void Execute(List<EventDelegate> list)
	{
		foreach (var d in list.ToList()) d.callback();
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float factor;
	/// <summary>1 after PlayForward, -1 after PlayReverse, 0 before either.</summary>
	public int direction;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	bool playing;

	public void PlayForward() { direction = 1; playing = true; }
	public void PlayReverse() { direction = -1; playing = true; }
	public void ResetToBeginning() { factor = direction < 0 ? 1 : 0; Apply(factor); }

	internal override void Tween(float deltaTime)
	{
		if (!playing) return;
		factor += direction * deltaTime / duration;
		bool done = factor <= 0 || factor >= 1;
		factor = System.Math.Clamp(factor, 0f, 1f);
		Apply(factor);
		if (!done) return;
		playing = false;
		EventDelegate.Execute(onFinished);
	}

	protected abstract void Apply(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
