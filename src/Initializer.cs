using UnityEngine;

/// <summary>
/// Loads once per process what every scene needs, whichever scene calls it first.
/// </summary>
public static class Initializer
{
	private static bool _inited = false;

	/// <summary>
	/// Loads the prefabs and sprites (Res guards itself).
	/// </summary>
	public static void Awake()
	{
		Res.Load();
	}

	/// <summary>
	/// Loads the stat table and the language table.
	/// </summary>
	public static void Init()
	{
		if (_inited) return;
		_inited = true;
		game.Stat.Init();
		Lang.Init("English", Resources.Load<TextAsset>("Data/Lang").text);
	}
}
