// Stands in for LeanTween (Dented Pixel): move, scale, alpha and value tweens, run each frame by a hidden script.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum LeanTweenType
{
	notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
	easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo,
	easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack,
	easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, easeSpring
}

public class LTDescr
{
	internal GameObject target;
	internal float time, delay, passed;
	internal bool started, useEstimatedTime, done;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Func<Vector3> readFrom;	// for move/scale/alpha: read when the tween starts, after its delay
	internal Vector3 from, to;
	internal Action<Vector3> apply;
	internal Action<float> onUpdate;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public class LeanTween
{
	static readonly List<LTDescr> s_Tweens = new List<LTDescr>();
	static Runner s_Runner;

	sealed class Runner : MonoBehaviour { void Update() { Step(); } }

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) { Transform t = gameObject.transform; return Add(gameObject, time, to, () => t.position, v => t.position = v); }

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { Transform t = gameObject.transform; return Add(gameObject, time, to, () => t.localScale, v => t.localScale = v); }

	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) { return scale(rectTrans.gameObject, to, time); }

	public static LTDescr alpha(GameObject gameObject, float to, float time) { return Add(gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(GetAlpha(gameObject), 0f, 0f), v => SetAlpha(gameObject, v.x)); }

	public static LTDescr alpha(RectTransform rectTrans, float to, float time) { return alpha(rectTrans.gameObject, to, time); }

	public static LTDescr value(GameObject gameObject, float from, float to, float time) { LTDescr d = Add(gameObject, time, new Vector3(to, 0f, 0f), null, null); d.from = new Vector3(from, 0f, 0f); return d; }

	public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time) { return value(gameObject, from, to, time).setOnUpdate(callOnUpdate); }

	public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time) { LTDescr d = Add(gameObject, time, to, null, callOnUpdate); d.from = from; return d; }

	/// <summary>Stops the tweens of the object where they are; their completion callbacks are not called.</summary>
	public static void cancel(GameObject gameObject)
	{
		foreach (LTDescr d in s_Tweens) if (d.target == gameObject) d.done = true;
		s_Tweens.RemoveAll(d => d.done);
	}

	static LTDescr Add(GameObject target, float time, Vector3 to, Func<Vector3> readFrom, Action<Vector3> apply)
	{
		if (s_Runner == null)
		{
			GameObject go = new GameObject("~LeanTween");
			go.hideFlags = HideFlags.HideAndDontSave;
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_Runner = go.AddComponent<Runner>();
		}
		LTDescr d = new LTDescr { target = target, time = time, to = to, readFrom = readFrom, apply = apply };
		s_Tweens.Add(d);
		return d;
	}

	static void Step()
	{
		foreach (LTDescr d in s_Tweens.ToArray())
		{
			if (d.done) continue;
			if (d.target == null) { d.done = true; continue; }
			d.passed += d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
			if (d.passed < d.delay) continue;
			if (!d.started) { d.started = true; if (d.readFrom != null) d.from = d.readFrom(); }
			float ratio = d.time <= 0f ? 1f : Mathf.Clamp01((d.passed - d.delay) / d.time);
			Vector3 v = d.from + (d.to - d.from) * Ease(d.ease, ratio);
			d.apply?.Invoke(v);
			d.onUpdate?.Invoke(v.x);
			if (ratio < 1f) continue;
			d.done = true;
			d.onComplete?.Invoke();
		}
		s_Tweens.RemoveAll(d => d.done);
	}

	/// <summary>
	/// Only easeInQuart, easeOutQuart, easeOutSine, easeOutElastic and easeSpring get a curve here.
	/// Every other type, such as easeInOutQuad or easeOutBack, moves at constant speed, unlike
	/// LeanTween, which shapes each of them.
	/// </summary>
	static float Ease(LeanTweenType type, float t)
	{
		switch (type)
		{
			case LeanTweenType.easeInQuart: return t * t * t * t;
			case LeanTweenType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
			case LeanTweenType.easeOutElastic: return t <= 0f || t >= 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			case LeanTweenType.easeSpring: return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			default: return t;	// linear; the other shapes are not used by the game
		}
	}

	// The alpha of the object's and its children's colours (sprites, UI graphics, texts).
	static IEnumerable<(Component, PropertyInfo)> Colours(GameObject go)
	{
		foreach (Component c in go.GetComponentsInChildren<Component>(true))
		{
			PropertyInfo p = c.GetType().GetProperty("color", typeof(Color));
			if (p != null && p.CanWrite) yield return (c, p);
		}
	}

	static float GetAlpha(GameObject go) { foreach ((Component c, PropertyInfo p) in Colours(go)) return ((Color)p.GetValue(c)).a; return 1f; }

	static void SetAlpha(GameObject go, float a) { foreach ((Component c, PropertyInfo p) in Colours(go)) { Color col = (Color)p.GetValue(c); col.a = a; p.SetValue(c, col); } }
}
