// Stand-in for the Unity engine (UnityEngine.SceneManagement): LoadScene takes effect at the end of the frame;
// every object not kept by DontDestroyOnLoad is destroyed, sceneLoaded fires (the host builds the scene's
// objects there), the new objects wake, and activeSceneChanged(old, new) fires.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string sceneName;
		internal Scene(string name) { sceneName = name; }
		public string name { get { return sceneName ?? ""; } }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return Engine.activeScene; }

		internal static void ClearHandlers() { sceneLoaded = null; activeSceneChanged = null; }

		internal static void FireLoaded(Scene scene)
		{
			if (sceneLoaded == null) return;
			foreach (Action<Scene, LoadSceneMode> h in sceneLoaded.GetInvocationList())
			{
				try { h(scene, LoadSceneMode.Single); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		internal static void FireChanged(Scene old, Scene scene)
		{
			if (activeSceneChanged == null) return;
			foreach (Action<Scene, Scene> h in activeSceneChanged.GetInvocationList())
			{
				try { h(old, scene); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
