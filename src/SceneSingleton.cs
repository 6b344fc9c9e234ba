using UnityEngine;

public class SceneSingleton<T> : MonoBehaviour where T : UnityEngine.Object {
	/// <summary>
	/// There is one static slot per closed type T.
	/// </summary>
	private static T __instance;
}
