// Stand-in for the LeanTween plug-in, which can't be had here: events between scripts, and alpha
// and scale tweens run each frame on scaled time by a hidden object kept across loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTEvent
{
	public int id;

	public LTEvent(int id) { this.id = id; }
}

public class LTDescr
{
	internal GameObject target;
	internal float time, delay, elapsed;
	internal int repeat = 1;
	internal bool begun;
	internal Vector3 from, to;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Action onComplete;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }

	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	// Plays that many times in all; -1 for ever.
	public LTDescr setRepeat(int repeat) { this.repeat = repeat; return this; }

	// True once the tween has ended.
	internal bool Update(float deltaTime)
	{
		elapsed += deltaTime;
		if (elapsed < delay) return false;
		if (!begun)
		{
			from = get();
			begun = true;
		}
		float t = time > 0f ? Math.Min(1f, (elapsed - delay) / time) : 1f;
		set(Vector3.Lerp(from, to, t));
		if (t < 1f) return false;
		if (onComplete != null) onComplete();
		if (repeat < 0 || --repeat > 0)
		{
			elapsed = delay;
			return false;
		}
		return true;
	}
}

public class LeanTween : MonoBehaviour
{
	class Listener { public GameObject owner; public int id; public Action<LTEvent> callback; }

	static readonly List<Listener> listeners = new List<Listener>();
	static LeanTween runner;

	readonly List<LTDescr> tweens = new List<LTDescr>();

	public static void addListener(GameObject caller, int eventId, Action<LTEvent> callback)
	{
		listeners.Add(new Listener { owner = caller, id = eventId, callback = callback });
	}

	// Calls each listener of that id whose object still exists; the others are dropped.
	public static void dispatchEvent(int eventId)
	{
		listeners.RemoveAll(l => l.owner == null);
		foreach (Listener l in listeners.ToArray())
			if (l.id == eventId && l.owner != null) l.callback(new LTEvent(eventId));
	}

	// The alpha of the object's renderer material colour; an object with no renderer only waits.
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		Renderer r = gameObject.renderer;
		return add(gameObject, time, new Vector3(to, 0f, 0f),
			() => new Vector3(r == null ? to : r.material.color.a, 0f, 0f),
			v => {
				if (r == null) return;
				Color c = r.material.color;
				c.a = v.x;
				r.material.color = c;
			});
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return add(gameObject, time, to, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v);
	}

	static LTDescr add(GameObject target, float time, Vector3 to, Func<Vector3> get, Action<Vector3> set)
	{
		if (runner == null)
		{
			GameObject hidden = new GameObject("~LeanTween");
			DontDestroyOnLoad(hidden);
			runner = hidden.AddComponent<LeanTween>();
		}
		LTDescr tween = new LTDescr { target = target, time = time, to = to, get = get, set = set };
		runner.tweens.Add(tween);
		return tween;
	}

	// A tween stops with its object.
	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
			if (tween.target == null || tween.Update(Time.deltaTime)) tweens.Remove(tween);
	}

	internal static void Clear() { listeners.Clear(); }
}
