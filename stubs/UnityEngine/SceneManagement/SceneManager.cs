// Unity engine stand-in: SceneManager loads the scenes that the host registers with EngineLoop.AddScene.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0 }

	public struct Scene
	{
		readonly int m_Handle;
		internal Scene(int handle) { m_Handle = handle; }
		public int handle { get { return m_Handle; } }
		public string name { get { return m_Handle == EngineLoop.CurrentSceneHandle ? EngineLoop.CurrentSceneName : m_Handle == -1 ? "DontDestroyOnLoad" : ""; } }
	}

	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene(EngineLoop.CurrentSceneHandle); }

		/// <summary>As in Unity, the scene is loaded at the end of the current frame.</summary>
		public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { EngineLoop.RequestScene(EngineLoop.SceneName(sceneBuildIndex) ?? ("#" + sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineLoop.RequestScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return EngineLoop.RequestScene(EngineLoop.SceneName(sceneBuildIndex) ?? ("#" + sceneBuildIndex)); }

		internal static void RaiseSceneLoaded() { sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single); }
	}
}
