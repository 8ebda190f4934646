using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using GameHost;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The harness: the game as the host starts it, driven by the host's own commands. One server
/// stand-in serves the whole run on a free local port: the tests read a copy of src/Resources whose
/// settings file points there. Each Start is a new player on a new device (fresh saved data), and a
/// new start of the game (not yet authorised, which the game keeps in a static).
/// </summary>
public static class Game
{
	static GameServer s_Server;
	static readonly StringWriter s_ServerLog = new StringWriter();

	/// <summary>What the game logged since Start (type: text).</summary>
	public static readonly List<string> Log = new List<string>();

	static Game()
	{
		Debug.Writer = null;
		Application.logMessageReceived += (text, stack, type) => { lock (Log) Log.Add(type + ": " + text); };
	}

	public static GameServer Server
	{
		get
		{
			if (s_Server == null)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				string host = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				string root = Path.Combine(Path.GetTempPath(), "game-tests", "Resources-" + Guid.NewGuid().ToString("N"));
				foreach (string f in Directory.GetFiles(Resources.Root, "*", SearchOption.AllDirectories))
				{
					string to = Path.Combine(root, Path.GetRelativePath(Resources.Root, f));
					Directory.CreateDirectory(Path.GetDirectoryName(to));
					File.Copy(f, to);
				}
				string config = Path.Combine(root, "PR_Config.json");
				File.WriteAllText(config, Regex.Replace(File.ReadAllText(config), "\"Host\"\\s*:\\s*\"[^\"]*\"", "\"Host\": \"" + host + "\""));
				Resources.Root = root;
				s_Server = new GameServer();
				s_Server.Log = TextWriter.Synchronized(s_ServerLog);
				s_Server.Start(host);
			}
			return s_Server;
		}
	}

	public static void Start(string scene = "Splash")
	{
		// a fresh server too: what one test did to its players does not reach the next
		string host = Server.Address;
		s_Server.Stop();
		s_Server = new GameServer();
		s_Server.Log = TextWriter.Synchronized(s_ServerLog);
		s_Server.Start(host);
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		lock (Log) Log.Clear();
		GlobalVariables.bAuthorised = false;
		Scenes.Register();
		EngineLoop.LoadScene(scene);
		EngineLoop.Run(GameHost.Program.StartSeconds);
	}

	/// <summary>Runs host commands (tap, type, key, drag, wait), each followed by the host's settle time.</summary>
	public static void Do(params string[] commands) { foreach (string c in commands) GameHost.Program.Run(c); }

	/// <summary>What the host's screen command prints now.</summary>
	public static string Screen()
	{
		StringWriter w = new StringWriter();
		View.Print(w);
		return w.ToString();
	}

	/// <summary>The last OTP the server would have sent by SMS to this number.</summary>
	public static string Otp(string phone)
	{
		MatchCollection m = Regex.Matches(s_ServerLog.ToString(), "OTP for " + Regex.Escape(phone) + ": (\\d+)");
		return m.Count > 0 ? m[m.Count - 1].Groups[1].Value : null;
	}

	/// <summary>Script exceptions since Start, as Unity logs them.</summary>
	public static int Exceptions { get { return EngineLoop.ExceptionCount; } }
}
