using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using AldaRex;
using GameHost;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The harness: the game as the host starts it, driven by the host's own commands. The server
/// stand-in listens on a free local port: the tests read a copy of src/Resources whose settings file
/// points there. Each Start is a new player on a new device (fresh saved data and a fresh server).
/// </summary>
public static class Game
{
	static GameServer s_Server;
	static readonly StringWriter s_ServerLog = new StringWriter();

	/// <summary>What the game logged since Start (type: text).</summary>
	public static readonly List<string> Log = new List<string>();

	static readonly FieldInfo[] s_Globals = Array.FindAll(typeof(GlobalVariables).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static), f => !f.IsInitOnly && !f.IsLiteral);
	static object[] s_FreshGlobals;

	/// <summary>The game's globals as a new process has them, taken before any test runs; each Start puts them back.</summary>
	[ModuleInitializer]
	internal static void TakeFreshGlobals() { s_FreshGlobals = Array.ConvertAll(s_Globals, f => f.GetValue(null)); }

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
				string host = FreeAddress();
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
				StartServer(host);
			}
			return s_Server;
		}
	}

	static void StartServer(string host)
	{
		s_Server = new GameServer();
		s_Server.Log = TextWriter.Synchronized(s_ServerLog);
		s_Server.Start(host);
	}

	/// <summary>The address of a local port that nothing listens on now.</summary>
	public static string FreeAddress()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return address;
	}

	public static void Start(string scene = "Splash") { Open(scene, true); }

	/// <summary>The same player opens the game again: a new process (fresh globals) on the same device (saved data) and server.</summary>
	public static void Restart(string scene = "Splash") { Open(scene, false); }

	static void Open(string scene, bool newDevice)
	{
		if (newDevice)
		{
			// a fresh server too: what one test did to its players does not reach the next
			string host = Server.Address;
			s_Server.Stop();
			StartServer(host);
		}
		EngineLoop.Reset();
		for (int i = 0; i < s_Globals.Length; i++) s_Globals[i].SetValue(null, s_FreshGlobals[i]);
		if (newDevice) Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		lock (Log) Log.Clear();
		Scenes.Register();
		EngineLoop.LoadScene(scene);
		EngineLoop.Run(GameHost.Program.StartSeconds);
	}

	/// <summary>
	/// Not logged in, the Menu scene opens at the login menu: its Back leads to the last menu (after a
	/// game, that game's selection menu), whose Back leads to the main menu.
	/// </summary>
	public static void ToMainMenu()
	{
		if (Screen().Contains("LoginMenu (menu)")) Do("tap LoginMenu/btnBack");
		Match selection = Regex.Match(Screen(), @"^(\w+SelectionMenu) \(menu\)", RegexOptions.Multiline);
		if (selection.Success) Do("tap " + selection.Groups[1].Value + "/btnBack");
	}

	/// <summary>Saved progress, as a returning player has it: the Menu scene opens again, at the main menu.</summary>
	public static void SetProgress(GameType type, int progress)
	{
		PlayerProfile.SetCurLevel(type, progress);
		EngineLoop.LoadScene("Menu");
		EngineLoop.Run(3);
		ToMainMenu();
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

	/// <summary>Makes a call and steps frames until its reply comes.</summary>
	public static WWW Call(Action<Func<WWW, int>> call)
	{
		WWW reply = null;
		call(www => { reply = www; return 0; });
		for (int i = 0; i < 10 && reply == null; i++) EngineLoop.Step();
		Assert.NotNull(reply);
		return reply;
	}

	/// <summary>Makes a call and returns its reply's data, which must come with code 200.</summary>
	public static JObject One(Action<Func<WWW, int>> call)
	{
		JObject message = PR_Resource.LoadJData(Call(call).text, out int code);
		Assert.Equal(200, code);
		return message;
	}

	/// <summary>The server stand-in's store of users (test-only access).</summary>
	public static Dictionary<string, JObject> Users
	{
		get { return (Dictionary<string, JObject>)typeof(GameServer).GetField("users", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server); }
	}

	/// <summary>In the server stand-in's store, gives every user a month of the education club (test-only: billing itself answers unpaid).</summary>
	public static void GiveSubscriptions()
	{
		Dictionary<string, JObject> users = Users;
		lock (users)
			foreach (JObject user in users.Values)
				user["subscriptions"]["education_club"] = new JObject { ["club_slug"] = "education_club", ["expiry_date"] = DateTime.UtcNow.AddDays(30).ToString("o") };
	}

	/// <summary>Signs the player in and, in the server stand-in's store, gives the user a month of the education club (test-only: billing itself answers unpaid).</summary>
	public static void Subscribe()
	{
		Call(cb => new PR_User().AuthenticateWithFacebook("kid@example.com", 7, "1001", "{\"id\":\"1001\",\"name\":\"Test Kid\"}", cb));
		GiveSubscriptions();
		Call(cb => PR_User.RefreshUserData(cb));
		Assert.False(PR_User.User.HasEducationClubExpired());
	}
}
