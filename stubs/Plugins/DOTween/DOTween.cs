// Stands in for DOTween (Demigiant): the DOScale and DOFade tweens the game starts, run each frame by a hidden script.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Only four of DOTween's eases are here; as in DOTween, Unset gives OutQuad, the default ease.
	/// </summary>
	public enum Ease { Unset, Linear, OutQuad, OutQuart }

	public class Tweener
	{
		internal Component target;
		internal float duration, delay, elapsed;
		internal bool started, done;
		internal Ease ease = Ease.OutQuad;
		internal Func<Vector3> read;
		internal Action<Vector3> write;
		internal Vector3 from, to;

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
	}

	public static class DOTween
	{
		static readonly List<Tweener> s_Tweens = new List<Tweener>();
		static Runner s_Runner;

		sealed class Runner : MonoBehaviour { void Update() { Step(); } }

		/// <summary>Empties DOTween's pool of recycled tweens; the tweens under way go on.</summary>
		public static void ClearCachedTweens() { }

		internal static Tweener Add(Component target, Vector3 to, float duration, Func<Vector3> read, Action<Vector3> write)
		{
			if (s_Runner == null)
			{
				GameObject go = new GameObject("~DOTween");
				go.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<Runner>();
			}
			Tweener t = new Tweener { target = target, to = to, duration = duration, read = read, write = write };
			s_Tweens.Add(t);
			return t;
		}

		static void Step()
		{
			foreach (Tweener t in s_Tweens.ToArray())
			{
				if (t.target == null) { t.done = true; continue; }
				t.elapsed += Time.deltaTime;
				if (t.elapsed < t.delay) continue;
				if (!t.started) { t.started = true; t.from = t.read(); }
				float r = t.duration <= 0f ? 1f : Mathf.Clamp01((t.elapsed - t.delay) / t.duration);
				float e = t.ease == Ease.Linear ? r : t.ease == Ease.OutQuart ? 1f - Mathf.Pow(1f - r, 4f) : 1f - (1f - r) * (1f - r);
				t.write(t.from + (t.to - t.from) * e);
				t.done = r >= 1f;
			}
			s_Tweens.RemoveAll(t => t.done);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOTween.Add(target, Vector3.one * endValue, duration, () => target.localScale, v => target.localScale = v);
		}

		/// <summary>Fades a CanvasGroup's alpha, or the alpha of a graphic's or sprite's colour.</summary>
		public static Tweener DOFade(this Component target, float endValue, float duration)
		{
			PropertyInfo alpha = target.GetType().GetProperty("alpha", typeof(float));
			PropertyInfo color = target.GetType().GetProperty("color", typeof(Color));
			return DOTween.Add(target, new Vector3(endValue, 0f, 0f), duration,
				() => new Vector3(alpha != null ? (float)alpha.GetValue(target) : ((Color)color.GetValue(target)).a, 0f, 0f),
				v =>
				{
					if (alpha != null) { alpha.SetValue(target, v.x); return; }
					Color c = (Color)color.GetValue(target);
					c.a = v.x;
					color.SetValue(target, c);
				});
		}
	}
}
