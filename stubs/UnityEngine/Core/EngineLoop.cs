// Unity engine stand-in: the frame loop that the host and the tests step. It keeps the objects,
// runs Unity's messages (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy),
// the Invokes, the coroutines, the delayed Destroys and the scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class EngineLoop
	{
		class InvokeEntry { public MonoBehaviour Target; public string Method; public float Due; public float Repeat; }
		class DestroyEntry { public Object Target; public float Due; }
		class SceneEntry { public string Name; public Action Build; }

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Component> s_PendingAwake = new List<Component>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> s_Started = new HashSet<MonoBehaviour>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
		static readonly List<SceneEntry> s_Scenes = new List<SceneEntry>();
		static readonly List<Task> s_WebTasks = new List<Task>();
		static int s_DeferDepth;
		static string s_PendingScene;
		static readonly List<AsyncOperation> s_PendingSceneOps = new List<AsyncOperation>();

		/// <summary>The simulated time of one frame, in seconds.</summary>
		public static float FrameTime = 1f / 30f;
		/// <summary>How long a frame waits at most for the web requests under way.</summary>
		public static int WebWaitMilliseconds = 15000;
		public static bool QuitRequested { get; internal set; }
		public static int CurrentSceneHandle { get; private set; }
		public static string CurrentSceneName { get; private set; } = "";
		public static int CurrentSceneIndex { get; private set; } = -1;
		/// <summary>Exceptions thrown by scripts: logged as Unity does, and counted.</summary>
		public static int ExceptionCount { get; private set; }

		// ---- scenes ----

		/// <summary>Registers a scene by name, in build order; the builder creates its root objects.</summary>
		public static void AddScene(string name, Action build)
		{
			s_Scenes.RemoveAll(s => s.Name == name);
			s_Scenes.Add(new SceneEntry { Name = name, Build = build });
		}

		public static IEnumerable<string> SceneNames { get { return s_Scenes.Select(s => s.Name); } }

		internal static int SceneIndex(string name) { return s_Scenes.FindIndex(s => s.Name == name); }

		internal static string SceneName(int index) { return index >= 0 && index < s_Scenes.Count ? s_Scenes[index].Name : null; }

		internal static AsyncOperation RequestScene(string name)
		{
			if (SceneIndex(name) < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return new AsyncOperation();
			}
			s_PendingScene = name;
			AsyncOperation op = new AsyncOperation();
			op.m_IsDone = () => !s_PendingSceneOps.Contains(op);
			s_PendingSceneOps.Add(op);
			return op;
		}

		/// <summary>Loads a scene at once: the old scene's objects are destroyed, except those kept with DontDestroyOnLoad.</summary>
		public static void LoadScene(string name)
		{
			SceneEntry entry = s_Scenes.First(s => s.Name == name);
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
			CurrentSceneHandle++;
			CurrentSceneName = name;
			CurrentSceneIndex = SceneIndex(name);
			using (DeferAwake()) entry.Build?.Invoke();
			SceneManagement.SceneManager.RaiseSceneLoaded();
		}

		// ---- the frame ----

		/// <summary>Runs one frame of FrameTime simulated seconds.</summary>
		public static void Step() { Step(FrameTime); }

		public static void Step(float dt)
		{
			// Unity's frames never wait for web requests; here each Step first blocks until the
			// requests tracked so far finish or WebWaitMilliseconds runs out, so their results are
			// in before any script of the frame runs.
			WaitForWeb();
			Time.Advance(dt);
			RunStarts();
			// Unity runs FixedUpdate and its physics step zero or more times a frame, on its own
			// fixed timestep; here they run exactly once per Step, whatever dt is.
			foreach (MonoBehaviour b in Live()) if (s_Started.Contains(b)) Call(b, "FixedUpdate");
			Physics.Simulate();
			foreach (MonoBehaviour b in Live()) if (s_Started.Contains(b)) Call(b, "Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (MonoBehaviour b in Live()) if (s_Started.Contains(b)) Call(b, "LateUpdate");
			GUI.BeginFrame();
			foreach (MonoBehaviour b in Live()) if (s_Started.Contains(b)) Call(b, "OnGUI");
			RunCoroutines(true);
			RunDestroys();
			Input.EndFrame();
			if (s_PendingScene != null)
			{
				string name = s_PendingScene;
				s_PendingScene = null;
				LoadScene(name);
				s_PendingSceneOps.Clear();
			}
		}

		/// <summary>Steps frames until the simulated time has gone by.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds * Mathf.Max(Time.timeScale, 0.0001f);
			int frames = Mathf.Max(1, Mathf.CeilToInt(seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		/// <summary>Forgets every object, scene load and timer: a new player session (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.transform.parent == null) DestroyNow(go);
			s_Objects.Clear(); s_PendingAwake.Clear(); s_PendingStart.Clear(); s_Started.Clear();
			s_Invokes.Clear(); s_Coroutines.Clear(); s_Destroys.Clear(); s_PendingScene = null; s_PendingSceneOps.Clear();
			QuitRequested = false; ExceptionCount = 0; CurrentSceneName = ""; CurrentSceneIndex = -1;
			Time.Reset();
			Input.EndFrame();
		}

		internal static void Quit()
		{
			if (QuitRequested) return;
			foreach (MonoBehaviour b in Live()) Call(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			QuitRequested = true;
		}

		// ---- web requests ----

		internal static void TrackWeb(Task task) { lock (s_WebTasks) s_WebTasks.Add(task); }

		static void WaitForWeb()
		{
			Task[] tasks;
			lock (s_WebTasks) { tasks = s_WebTasks.ToArray(); s_WebTasks.Clear(); }
			// Waiting on ContinueWith continuations rather than on the tasks keeps a faulted or
			// cancelled request from making WaitAll throw; the request's own error stays on its
			// task.
			if (tasks.Length > 0) Task.WaitAll(tasks.Select(t => t.ContinueWith(_ => { })).ToArray(), WebWaitMilliseconds);
		}

		// ---- objects and lifecycle ----

		internal static void Register(GameObject go) { s_Objects.Add(go); }

		internal static IEnumerable<GameObject> AllGameObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToArray(); }

		/// <summary>The root objects alive now, in creation order (what the host lists on screen).</summary>
		public static GameObject[] RootObjects() { return s_Objects.Where(g => !g.m_Destroyed && !g.m_IsAsset && g.transform.parent == null).ToArray(); }

		static IEnumerable<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_Components.ToArray())
						if (c is MonoBehaviour b && b.m_Awoken && b.enabled) list.Add(b);
			return list.Where(b => !b.m_Destroyed && b.isActiveAndEnabled);
		}

		public static IDisposable DeferAwake() { s_DeferDepth++; return new Deferral(); }

		sealed class Deferral : IDisposable
		{
			bool m_Done;
			public void Dispose()
			{
				if (m_Done) return;
				m_Done = true;
				if (--s_DeferDepth > 0) return;
				while (s_PendingAwake.Count > 0)
				{
					Component[] pending = s_PendingAwake.ToArray();
					s_PendingAwake.Clear();
					foreach (Component c in pending) c.m_Pending = false;
					foreach (Component c in pending)
						if (!c.m_Destroyed && !c.m_Awoken && c.gameObject.activeInHierarchy) Awaken(c);
				}
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (s_DeferDepth > 0) { c.m_Pending = true; s_PendingAwake.Add(c); return; }
			if (c.gameObject.activeInHierarchy) Awaken(c);
		}

		static void Awaken(Component c)
		{
			c.m_Awoken = true;
			if (!(c is MonoBehaviour b)) return;
			Call(b, "Awake");
			if (!b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
			s_PendingStart.Add(b);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Transform t in Subtree(go.transform))
			{
				GameObject g = t.gameObject;
				if (active && !g.activeInHierarchy) continue;
				if (!active && !g.m_ActiveSelf) continue;
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Pending || c.m_Destroyed) continue;
					if (active)
					{
						if (!c.m_Awoken) Awaken(c);
						else if (c is MonoBehaviour b && b.enabled) Call(b, "OnEnable");
					}
					else if (c is MonoBehaviour b && c.m_Awoken)
					{
						s_Coroutines.RemoveAll(k => k.Owner == b);
						if (b.enabled) Call(b, "OnDisable");
					}
				}
			}
		}

		static IEnumerable<Transform> Subtree(Transform t)
		{
			yield return t;
			foreach (Transform c in t.m_Children.ToArray())
				foreach (Transform d in Subtree(c)) yield return d;
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (!(b is MonoBehaviour m)) return;
			Call(m, enabled ? "OnEnable" : "OnDisable");
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in s_PendingStart.ToArray())
			{
				if (b.m_Destroyed) { s_PendingStart.Remove(b); continue; }
				if (!b.isActiveAndEnabled) continue;
				s_PendingStart.Remove(b);
				s_Started.Add(b);
				Call(b, "Start");
			}
		}

		/// <summary>Calls a message by name as Unity does; an IEnumerator result runs as a coroutine; exceptions are logged.</summary>
		internal static void Call(MonoBehaviour b, string message)
		{
			if (!Messages.Has(b.GetType(), message)) return;
			try
			{
				object result = Messages.Invoke(b, message, null, false);
				if (result is IEnumerator e && b.gameObject.activeInHierarchy) StartCoroutine(b, e, message);
			}
			catch (Exception ex) { LogScriptException(ex); }
		}

		internal static void LogScriptException(Exception ex)
		{
			while (ex is System.Reflection.TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
			ExceptionCount++;
			Debug.LogException(ex);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (t <= 0f && obj is Component c && !(obj is Transform)) { }
			s_Destroys.Add(new DestroyEntry { Target = obj, Due = Time.time + t });
		}

		static void RunDestroys()
		{
			foreach (DestroyEntry d in s_Destroys.ToArray())
			{
				if (d.Due > Time.time) continue;
				s_Destroys.Remove(d);
				if (d.Target) DestroyNow(d.Target);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, active);
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				go.m_Destroyed = true;
				s_Objects.Remove(go);
			}
			else if (obj is Transform t) { DestroyNow(t.gameObject); }
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c.m_Destroyed) return;
			if (c is MonoBehaviour b)
			{
				if (b.m_Awoken && active && b.enabled) Call(b, "OnDisable");
				if (b.m_Awoken) Call(b, "OnDestroy");
				s_Coroutines.RemoveAll(k => k.Owner == b);
				s_Invokes.RemoveAll(i => i.Target == b);
				s_PendingStart.Remove(b);
				s_Started.Remove(b);
			}
			c.m_Destroyed = true;
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			if (!Messages.Has(target.GetType(), method))
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			s_Invokes.Add(new InvokeEntry { Target = target, Method = method, Due = Time.time + time, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method) { s_Invokes.RemoveAll(i => i.Target == target && (method == null || i.Method == method)); }

		static void RunInvokes()
		{
			foreach (InvokeEntry i in s_Invokes.OrderBy(i => i.Due).ToArray())
			{
				if (i.Due > Time.time || !s_Invokes.Contains(i)) continue;
				if (i.Repeat > 0f) i.Due += i.Repeat; else s_Invokes.Remove(i);
				if (i.Target.m_Destroyed) { s_Invokes.Remove(i); continue; }
				Call(i.Target, i.Method);
			}
		}

		// ---- coroutines ----

		static readonly object s_NextFrame = new object();
		static readonly object s_EndOfFrame = new object();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
			c.Stack.Push(routine);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in s_Coroutines.Where(k => k.Owner == owner && match(k)).ToArray()) { c.Done = true; s_Coroutines.Remove(c); }
		}

		static void Advance(Coroutine c)
		{
			c.Waiting = null;
			try
			{
				while (c.Stack.Count > 0)
				{
					IEnumerator top = c.Stack.Peek();
					if (!top.MoveNext()) { c.Stack.Pop(); continue; }
					if (c.Done) return;
					object y = top.Current;
					switch (y)
					{
						case null: c.Waiting = s_NextFrame; return;
						case WaitForSeconds w: c.Waiting = w; c.WaitUntil = Time.time + w.m_Seconds; return;
						case WaitForEndOfFrame _: c.Waiting = s_EndOfFrame; return;
						case Coroutine other: if (other.Done) continue; c.Waiting = other; return;
						case AsyncOperation op: if (op.isDone) continue; c.Waiting = op; return;
						case IEnumerator nested:
							// keepWaiting is first asked in the frame loop, as the engine does (after Update).
							if (nested is CustomYieldInstruction cy) { c.Waiting = cy; return; }
							c.Stack.Push(nested);
							continue;
						default: c.Waiting = s_NextFrame; return;
					}
				}
			}
			catch (Exception ex) { LogScriptException(ex); }
			c.Done = true;
			s_Coroutines.Remove(c);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.Done || !s_Coroutines.Contains(c)) continue;
				if (c.Owner.m_Destroyed) { s_Coroutines.Remove(c); continue; }
				object w = c.Waiting;
				bool ready;
				if (endOfFrame) ready = w == s_EndOfFrame;
				else if (w == s_EndOfFrame) ready = false;
				else if (w == s_NextFrame) ready = true;
				else if (w is WaitForSeconds) ready = Time.time >= c.WaitUntil;
				else if (w is Coroutine other) ready = other.Done;
				else if (w is AsyncOperation op) ready = op.isDone;
				else if (w is CustomYieldInstruction cy) ready = !cy.keepWaiting;
				else ready = true;
				if (ready) Advance(c);
			}
		}
	}
}
