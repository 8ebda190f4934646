// Unity engine stand-in: Time follows the simulated frames that EngineLoop steps.
namespace UnityEngine
{
	public static class Time
	{
		static float s_TimeScale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Mathf.Max(0f, value); } }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			// Unlike Unity, this stub puts no cap on deltaTime; Unity limits it to
			// Time.maximumDeltaTime.
			deltaTime = dt * s_TimeScale;
			time += deltaTime;
		}

		internal static void Reset() { time = 0f; deltaTime = 0f; unscaledTime = 0f; unscaledDeltaTime = 0f; frameCount = 0; s_TimeScale = 1f; }
	}
}
