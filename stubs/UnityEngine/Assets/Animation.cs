// Unity engine stand-in: Animator (parameters kept), Animation with named states that "play" for
// their length in simulated time, WrapMode, and ParticleSystem (playing and alive for a short
// duration, played when its object becomes active).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0 }
	public enum PlayMode { StopSameLayer = 0 }

	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) { m_Parameters[name] = value; }
	}

	public sealed class AnimationState
	{
		internal float m_Start = float.NegativeInfinity;
		internal bool m_Playing;

		public string name { get; internal set; }
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>The clip names come from the prefab ("clips": ["Open", "Close"]); the first is the default.</summary>
	public sealed class Animation : Behaviour
	{
		[SerializeField] string[] m_Clips = new string[0];
		[SerializeField] WrapMode m_WrapMode;
		Dictionary<string, AnimationState> m_States;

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

		public void Stop() { foreach (AnimationState s in States.Values) s.m_Playing = false; }
	}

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

		public void Play(bool withChildren)
		{
			Notice();
			m_EmitEnd = m_Loop ? float.PositiveInfinity : Now + m_Duration;
			m_AliveUntil = Mathf.Max(m_AliveUntil, m_EmitEnd + m_StartLifetime);
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}

		public void Emit(int count)
		{
			Notice();
			if (count > 0) m_AliveUntil = Mathf.Max(m_AliveUntil, Now + m_StartLifetime);
		}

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
