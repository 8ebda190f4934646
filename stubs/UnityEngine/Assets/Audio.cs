// Unity engine stand-in: AudioClip, AudioSource and AudioListener without sound output. A source
// "plays" for its clip's length in simulated (unscaled) time, so isPlaying and time behave as in Unity.
using System;

namespace UnityEngine
{
	/// <summary>Sound files are missing: a clip is a placeholder one second long.</summary>
	public sealed class AudioClip : Object
	{
		[SerializeField] float m_Length = 1f;

		internal AudioClip() { }

		public float length { get { return m_Length; } }
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Mute;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_PlayOnAwake = true;
		bool m_Playing, m_Paused;
		float m_StartTime, m_PausedAt, m_OneShotEnd;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }

		static float Now { get { return Time.unscaledTime; } }
		float Speed { get { return Mathf.Max(Mathf.Abs(m_Pitch), 0.01f); } }

		public bool isPlaying
		{
			get
			{
				if (!isActiveAndEnabled) return false;
				if (Now < m_OneShotEnd) return true;
				return m_Playing && !m_Paused && m_Clip != null && (m_Loop || (Now - m_StartTime) * Speed < m_Clip.length);
			}
		}

		public void Play()
		{
			if (m_Paused) { UnPause(); return; }
			PlayDelayed(0f);
		}

		public void PlayDelayed(float delay)
		{
			if (m_Clip == null || !isActiveAndEnabled) return;
			m_Playing = true; m_Paused = false;
			m_StartTime = Now + delay;
		}

		public void Pause()
		{
			if (!m_Playing || m_Paused) return;
			m_PausedAt = (Now - m_StartTime) * Speed;
			m_Paused = true;
		}

		public void UnPause()
		{
			if (!m_Paused) return;
			m_Paused = false;
			m_StartTime = Now - m_PausedAt / Speed;
		}

		public void Stop() { m_Playing = false; m_Paused = false; m_OneShotEnd = 0f; }
	}

	public sealed class AudioListener : Behaviour
	{
	}
}
