using UnityEngine;

/// <summary>
/// Shows one of the map prefabs, replacing the one shown before.
/// </summary>
public class MapLoader : SceneSingleton<MapLoader>
{
	private static readonly string[] _maps = { Str.Building01, Str.Building02, Str.Building03, Str.Building04 };

	private GameObject _map;

	public int MaxSize {
		get { return _maps.Length; }
	}

	public void Init(int mapNo)
	{
		if (_map != null)
			Destroy(_map);
		_map = Instantiate(Res.GetPrefab(_maps[mapNo]));
	}
}
