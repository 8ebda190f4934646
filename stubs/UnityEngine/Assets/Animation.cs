// Unity engine stand-in: Animator (parameters kept), Animation with named states that "play" for
// their length in simulated time, WrapMode, and ParticleSystem (playing and alive for a short
// duration, played when its object becomes active).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class Animator : Behaviour
	{
		[SerializeField] float m_Speed = 1f;
		readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		/// <summary>The state last started with Play (stand-in only).</summary>
		public string currentState { get; private set; }

		public void SetBool(string name, bool value) { m_Parameters[name] = value; }
		public bool GetBool(string name) { return m_Parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { m_Parameters[name] = value; }
		public int GetInteger(string name) { return m_Parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { m_Parameters[name] = value; }
		public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetTrigger(string name) { m_Parameters[name] = true; }
		public void ResetTrigger(string name) { m_Parameters.Remove(name); }
		public void Play(string stateName) { currentState = stateName; }
		public void Play(string stateName, int layer) { Play(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
	}

	public sealed class AnimationState
	{
		internal float m_Start = float.NegativeInfinity;
		internal bool m_Playing;

		public string name { get; internal set; }
		public WrapMode wrapMode { get; set; }
		public float speed { get; set; } = 1f;
		/// <summary>Clips are missing: each is a second long.</summary>
		public float length { get { return 1f; } }
		public bool enabled { get { return m_Playing; } set { m_Playing = value; } }
		public float weight { get; set; } = 1f;
		public float time { get { return m_Playing ? (Time.time - m_Start) * speed : 0f; } set { m_Start = Time.time - value / Mathf.Max(speed, 0.01f); } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }

		internal bool IsPlaying
		{
			get { return m_Playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); }
		}
	}

	/// <summary>The clip names come from the prefab ("clips": ["Open", "Close"]); the first is the default.</summary>
	public sealed class Animation : Behaviour
	{
		[SerializeField] string[] m_Clips = new string[0];
		[SerializeField] WrapMode m_WrapMode;
		[SerializeField] bool m_PlayAutomatically = true;
		Dictionary<string, AnimationState> m_States;

		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }

		Dictionary<string, AnimationState> States
		{
			get
			{
				if (m_States == null)
				{
					m_States = new Dictionary<string, AnimationState>();
					foreach (string clip in m_Clips) m_States[clip] = new AnimationState { name = clip, wrapMode = m_WrapMode };
				}
				return m_States;
			}
		}

		public AnimationState this[string name] { get { return name != null && States.TryGetValue(name, out AnimationState s) ? s : null; } }

		public bool isPlaying { get { foreach (AnimationState s in States.Values) if (s.IsPlaying) return true; return false; } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.IsPlaying; }

		public bool Play() { return m_Clips.Length > 0 && Play(m_Clips[0]); }

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null || !isActiveAndEnabled) return false;
			Stop();
			state.m_Playing = true;
			state.m_Start = Time.time;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }

		public void Stop() { foreach (AnimationState s in States.Values) s.m_Playing = false; }

		public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.m_Playing = false; }
	}

	public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

	/// <summary>
	/// Emits nothing: Play makes it "play" for main.duration seconds (or until Stop when looping) and
	/// stay alive main.startLifetime seconds longer; Emit keeps it alive that long. With playOnAwake
	/// it plays when its object becomes active (noticed each frame and whenever it is asked).
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		[SerializeField] float m_Duration = 1f;
		[SerializeField] float m_StartLifetime = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_PlayOnAwake = true;
		float m_EmitEnd = float.NegativeInfinity, m_AliveUntil = float.NegativeInfinity;
		bool m_WasActive;

		public struct MainModule
		{
			readonly ParticleSystem m_System;
			internal MainModule(ParticleSystem system) { m_System = system; }
			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public float startLifetimeMultiplier { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
			public bool playOnAwake { get { return m_System.m_PlayOnAwake; } set { m_System.m_PlayOnAwake = value; } }
		}

		public MainModule main { get { return new MainModule(this); } }

		static float Now { get { return Time.time; } }

		/// <summary>Starts playing when the object has become active since it was last looked at.</summary>
		internal void Notice()
		{
			bool active = gameObject != null && gameObject.activeInHierarchy;
			if (active && !m_WasActive && m_PlayOnAwake) { m_WasActive = true; Play(false); }
			if (!active) m_EmitEnd = m_AliveUntil = float.NegativeInfinity;
			m_WasActive = active;
		}

		static HashSet<ParticleSystem> s_Active = new HashSet<ParticleSystem>();

		/// <summary>Each frame: every system notices whether its object became active or inactive.</summary>
		internal static void NoticeAll()
		{
			HashSet<ParticleSystem> now = new HashSet<ParticleSystem>(FindObjectsOfType<ParticleSystem>());
			foreach (ParticleSystem p in s_Active) if (p && !now.Contains(p)) p.Notice();
			foreach (ParticleSystem p in now) p.Notice();
			s_Active = now;
		}

		public bool isPlaying { get { Notice(); return Now < m_EmitEnd; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			Notice();
			m_EmitEnd = m_Loop ? float.PositiveInfinity : Now + m_Duration;
			m_AliveUntil = Mathf.Max(m_AliveUntil, m_EmitEnd + m_StartLifetime);
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}

		public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
		public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			Notice();
			if (Now < m_EmitEnd) { m_EmitEnd = Now; m_AliveUntil = Now + m_StartLifetime; }
			if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) m_AliveUntil = Now;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false, stopBehavior);
		}

		public void Emit(int count)
		{
			Notice();
			if (count > 0) m_AliveUntil = Mathf.Max(m_AliveUntil, Now + m_StartLifetime);
		}

		public bool IsAlive() { return IsAlive(true); }

		public bool IsAlive(bool withChildren)
		{
			Notice();
			if (Now < m_AliveUntil) return true;
			if (withChildren) foreach (ParticleSystem p in Children()) if (p.IsAlive(false)) return true;
			return false;
		}

		IEnumerable<ParticleSystem> Children()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) yield return p;
		}
	}
}
