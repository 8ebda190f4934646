// Stands in for Loom (QPickle), the helper that runs work off the main thread. Here the work runs at
// once on the caller's thread, so the files it writes are there before the next frame.
using System;

namespace QPickle
{
	public class Loom
	{
		public static void Initialize() { }

		public static void RunAsync(Action action) { action(); }
	}
}
