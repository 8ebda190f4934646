// Unity engine stand-in: hooks of the frame loop that the GUI and physics parts fill in.
namespace UnityEngine
{
	public static partial class GUI
	{
		static partial void OnBeginFrame();
		internal static void BeginFrame() { OnBeginFrame(); }
	}

	public static partial class Physics
	{
		static partial void OnSimulate();
		internal static void Simulate() { OnSimulate(); }
	}
}
