// Stands in for Anti-Cheat Toolkit's detectors (CodeStage): they start and never detect anything by themselves;
// Detect() raises a detection by hand, calling the callback given to StartDetection.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public abstract class ActDetectorBase
	{
		public bool autoDispose = true;
		public bool keepAlive = true;
		internal Action onDetection;

		internal void OnCheatingDetected()
		{
			Action callback = onDetection;
			if (autoDispose) onDetection = null;
			callback?.Invoke();
		}
	}

	public class SpeedHackDetector : ActDetectorBase
	{
		public static SpeedHackDetector Instance { get; private set; }
		public static void StartDetection(Action callback) { (Instance ??= new SpeedHackDetector()).onDetection = callback; }
		public static void Detect() { Instance?.OnCheatingDetected(); }
	}

	public class InjectionDetector : ActDetectorBase
	{
		public static InjectionDetector Instance { get; private set; }
		public static void StartDetection(Action callback) { (Instance ??= new InjectionDetector()).onDetection = callback; }
		public static void Detect() { Instance?.OnCheatingDetected(); }
	}

	public class ObscuredCheatingDetector : ActDetectorBase
	{
		public static ObscuredCheatingDetector Instance { get; private set; }
		public static void StartDetection(Action callback) { (Instance ??= new ObscuredCheatingDetector()).onDetection = callback; }
		public static void Detect() { Instance?.OnCheatingDetected(); }
	}
}
