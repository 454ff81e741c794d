// Stand-in for the NGUI plug-in, which can't be had here: labels, buttons and the tweeners the
// scripts start. Nothing is drawn; a tweener applies its value to its object's label, if any.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1f, 1f, 1f, 1f);

	public float alpha { get { return color.a; } set { color.a = value; } }
}

/// <summary>
/// An empty class in this stub, so a button here does nothing when hovered, pressed or clicked,
/// unlike NGUI's UIButton, which reacts to those inputs.
/// </summary>
public class UIButton : MonoBehaviour { }

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;

	float elapsed;
	bool playing, forward = true;

	protected abstract void Sample(float factor);

	// From the start; a duration of 0 ends at once.
	internal void Play(bool forward)
	{
		this.forward = forward;
		elapsed = 0f;
		playing = duration > 0f;
		if (!playing) Sample(forward ? 1f : 0f);
	}

	void Update()
	{
		if (!playing) return;
		elapsed += Time.deltaTime;
		float t = (elapsed - delay) / duration;
		if (t < 0f) return;
		if (t >= 1f)
		{
			t = 1f;
			playing = false;
		}
		Sample(forward ? t : 1f - t);
	}

	// Reuses the object's tweener of that kind, or adds one.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f, value = 1f;

	protected override void Sample(float factor)
	{
		value = Mathf.Lerp(from, to, factor);
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.alpha = value;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UILabel label = go.GetComponent<UILabel>();
		tween.from = label != null ? label.alpha : tween.value;
		tween.to = alpha;
		tween.Play(true);
		return tween;
	}
}

public class TweenColor : UITweener
{
	public Color from, to, value = new Color(1f, 1f, 1f, 1f);

	protected override void Sample(float factor)
	{
		value = new Color(Mathf.Lerp(from.r, to.r, factor), Mathf.Lerp(from.g, to.g, factor), Mathf.Lerp(from.b, to.b, factor), Mathf.Lerp(from.a, to.a, factor));
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.color = value;
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		UILabel label = go.GetComponent<UILabel>();
		tween.from = label != null ? label.color : tween.value;
		tween.to = color;
		tween.Play(true);
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class UIPlayTween : MonoBehaviour
{
	// Plays the tweeners on this object.
	public void Play(bool forward)
	{
		foreach (Component c in gameObject.components.ToArray())
			if (c is UITweener tween) tween.Play(forward);
	}
}

public static class NGUITools
{
	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform) child.gameObject.SetActive(state);
	}
}
