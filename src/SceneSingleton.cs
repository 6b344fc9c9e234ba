using UnityEngine;

public class SceneSingleton<T> : MonoBehaviour where T : UnityEngine.Object {
	/// <summary>
	/// There is one static slot per closed type T.
	/// </summary>
	private static T __instance;

	/// <summary>
	/// The scene's T, found again once the kept one is destroyed.
	/// </summary>
	public static T Instance {
		get {
			if (__instance == null)
				__instance = FindObjectOfType<T>();
			return __instance;
		}
	}
}
