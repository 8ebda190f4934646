using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using GameHost;
using GameServerStandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The harness: the game as the host starts it, driven by the host's own commands. One server
/// stand-in serves the whole run, at the client's Host setting; each Start is a new player on a
/// new device (fresh saved data).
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
				s_Server = new GameServer();
				s_Server.Log = TextWriter.Synchronized(s_ServerLog);
				s_Server.Start(GameServer.ReadHostSetting());
			}
			return s_Server;
		}
	}

	public static void Start(string scene = "Splash")
	{
		_ = Server;
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		lock (Log) Log.Clear();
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
