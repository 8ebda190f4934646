// Stand-in for the game's server: the console start. It reads "Host" from the client's settings
// file (src/Resources/PR_Config.json, or --config PATH), listens there until Ctrl+C (or SIGTERM), and prints one
// line per request and the OTP codes it would have sent by SMS.

using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServerStandIn
{
	public static class Program
	{
		const string Usage =
			"Usage: dotnet run --project stubs/server [-- options]\n" +
			"  --config PATH   the client's settings file (default: src/Resources/PR_Config.json, found upwards)\n" +
			"  --host URL      listen here instead of the settings' \"Host\" (also --urls)\n" +
			"  --data PATH     the content file (default: data.json beside the program)";

		public static int Main(string[] args)
		{
			string configPath = null;
			string host = null;
			string dataPath = null;

			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--config":
						configPath = value;
						i++;
						break;
					case "--host":
					case "--urls":
						host = value;
						i++;
						break;
					case "--data":
						dataPath = value;
						i++;
						break;
					case "-h":
					case "--help":
						Console.WriteLine(Usage);
						return 0;
					default:
						Console.Error.WriteLine("Unknown argument: " + args[i]);
						Console.Error.WriteLine(Usage);
						return 2;
				}
			}

			if (string.IsNullOrEmpty(host))
			{
				host = GameServer.ReadHostSetting(configPath);
			}

			GameServer server = new GameServer(dataPath);
			try
			{
				server.Start(host);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("The game server stand-in could not start at " + host + ": " + e.Message);
				return 1;
			}

			Console.WriteLine("Game server stand-in listening on " + server.Address + " (Ctrl+C to stop)");

			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				quit.Set();
			};
			PosixSignalRegistration onTerminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
			{
				context.Cancel = true;
				quit.Set();
			});

			quit.WaitOne();
			server.Stop();
			GC.KeepAlive(onTerminate);
			Console.WriteLine("Game server stand-in stopped");
			return 0;
		}
	}
}
