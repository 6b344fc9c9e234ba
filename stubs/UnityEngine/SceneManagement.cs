// Plain stand-in for UnityEngine.SceneManagement (Unity cannot run here): the host builds scenes on sceneLoaded.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static string _active = "";
		internal static string _pending;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => new Scene { name = _active };

		// Carried out at the start of the next Engine.Step.
		public static void LoadScene(string sceneName) => _pending = sceneName;

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			LoadScene(sceneName);
			return new AsyncOperation();
		}

		internal static void Loaded()
		{
			_active = _pending;
			_pending = null;
			// The host's handler builds the scene. In Unity its objects are awake before this is
			// raised, so a handler that one of them adds in Awake hears this load too.
			for (int i = 0; sceneLoaded != null && i < sceneLoaded.GetInvocationList().Length; i++)
				((Action<Scene, LoadSceneMode>)sceneLoaded.GetInvocationList()[i])(GetActiveScene(), LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			_active = "";
			_pending = null;
			sceneLoaded = null;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation
	{
	}
}
