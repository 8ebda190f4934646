// The start: starts the server stand-in, registers the scenes, loads the first one, then steps
// frames and runs the typed commands (screen, tap, type, key, drag, wait, quit) read from standard
// input or from a script file.
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameHost
{
	static class Program
	{
		/// <summary>
		/// Run's unknown-command error reprints this text from the word "Commands" on, so that word
		/// must stay in it.
		/// </summary>
		const string Usage =
			"Usage: dotnet run --project host [-- options]\n" +
			"  --scene NAME    start in this scene instead of Splash\n" +
			"  --script FILE   read the commands from FILE instead of standard input\n" +
			"  --log FILE      write the game's debug log to FILE instead of standard error\n" +
			"  --data DIR      keep the saved data (PlayerPrefs) in DIR\n" +
			"  --no-server     do not start the server stand-in in-process\n" +
			"Commands: screen | tap NAME | type NAME TEXT | key NAME | drag NAME ONTO | wait SECONDS | quit";

		/// <summary>Simulated seconds run after the start and after each action, so that its effects show.</summary>
		internal const float StartSeconds = 4f, SettleSeconds = 1f, SceneSettleSeconds = 2f;

		/// <summary>
		/// Returns 0 after the command loop ends or after help, and 2 for an unknown argument or an
		/// unknown scene name.
		/// </summary>
		static int Main(string[] args)
		{
			string scene = "Splash", script = null, log = null;
			bool server = true;
			for (int i = 0; i < args.Length; i++)
			{
				// An option that takes a value always consumes the next argument, whatever it is:
				// "--scene --no-server" starts in a scene named "--no-server", which the scene
				// check then rejects.
				string value = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--scene": scene = value; i++; break;
					case "--script": script = value; i++; break;
					case "--log": log = value; i++; break;
					case "--data": Application.persistentDataPath = Path.GetFullPath(value); i++; break;
					case "--no-server": server = false; break;
					case "-h": case "--help": Console.WriteLine(Usage); return 0;
					default: Console.Error.WriteLine("Unknown argument: " + args[i] + "\n" + Usage); return 2;
				}
			}
			if (log != null) Debug.Writer = new StreamWriter(log) { AutoFlush = true };

			// Registration fills the scene list, so it has to come before the scene name is
			// checked.
			Scenes.Register();
			if (!EngineLoop.SceneNames.Contains(scene)) { Console.Error.WriteLine("No scene " + scene + "; the scenes: " + string.Join(", ", EngineLoop.SceneNames)); return 2; }
			GameServerStandIn.GameServer gameServer = server ? StartServer() : null;
			// Subscribed before the first load, so the starting scene is announced too.
			SceneManager.sceneLoaded += (s, mode) => Console.WriteLine("-- scene " + s.name);
			EngineLoop.LoadScene(scene);
			EngineLoop.Run(StartSeconds);

			TextReader input = script != null ? new StreamReader(script) : Console.In;
			// With a script or redirected input each command is echoed after "> "; at a terminal
			// Prompt writes "> " before each read instead.
			bool echo = script != null || Console.IsInputRedirected;
			string line;
			// Prompt always returns true and only writes the prompt; QuitRequested is tested
			// first, so no prompt or read follows a quit.
			while (!EngineLoop.QuitRequested && (echo || Prompt()) && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line == "" || line.StartsWith("#")) continue;
				if (echo) Console.WriteLine("> " + line);
				// A failing command only prints its message, and the loop goes on to the next
				// line.
				try { Run(line); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			}
			if (!EngineLoop.QuitRequested) Application.Quit();
			gameServer?.Stop();
			return 0;
		}

		static bool Prompt() { Console.Write("> "); return true; }

		/// <summary>Starts the server stand-in at the client's Host setting, unless something listens there already.</summary>
		static GameServerStandIn.GameServer StartServer()
		{
			string host = GameServerStandIn.GameServer.ReadHostSetting();
			Uri uri = new Uri(host);
			try
			{
				using (TcpClient probe = new TcpClient())
					if (probe.ConnectAsync(uri.Host, uri.Port).Wait(500)) { Console.WriteLine("Server already listening at " + host); return null; }
			}
			catch (Exception) { }
			GameServerStandIn.GameServer gameServer = new GameServerStandIn.GameServer();
			gameServer.Start(host);
			Console.WriteLine("Game server stand-in listening on " + gameServer.Address);
			return gameServer;
		}

		/// <summary>Runs one command line.</summary>
		internal static void Run(string line)
		{
			// At most two parts, the command word and the rest: "type \"User Name\" bob" gives
			// "type" and "\"User Name\" bob"; Main skips blank lines, so words[0] exists.
			string[] words = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string rest = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0].ToLowerInvariant())
			{
				// screen, wait and quit return directly; the other commands break out and run
				// Settle.
				case "screen": View.Print(Console.Out); return;
				// Parsed with the invariant culture, so "0.5" means half a second whatever the
				// machine's locale.
				case "wait": EngineLoop.Run(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture)); return;
				case "quit": Application.Quit(); return;
				case "tap": View.Tap(rest); break;
				case "type":
					{
						(string name, string text) = View.SplitName(rest);
						View.Type(name, text);
						break;
					}
				case "key":
					{
						if (!Enum.TryParse(rest, true, out KeyCode key)) throw new Exception("no key named " + rest);
						Input.PressKey(key);
						break;
					}
				case "drag":
					{
						(string name, string onto) = View.SplitName(rest);
						View.Drag(name, onto);
						break;
					}
				default: throw new Exception("unknown command; " + Usage.Substring(Usage.IndexOf("Commands")));
			}
			Settle();
		}

		/// <summary>Runs the frames after an action; a scene load gets more time to set itself up.</summary>
		static void Settle()
		{
			// A different active-scene handle after the first second means a scene loaded, which
			// gets 2 more simulated seconds, 3 in all.
			int handle = SceneManager.GetActiveScene().handle;
			EngineLoop.Run(SettleSeconds);
			if (SceneManager.GetActiveScene().handle != handle) EngineLoop.Run(SceneSettleSeconds);
		}
	}
}
