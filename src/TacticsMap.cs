/// <summary>
/// The tactics scene's map: the one MatchInfo names, shown through MapLoader.
/// </summary>
public static class TacticsMap
{
	public static void Init()
	{
		SceneSingleton<MapLoader>.Instance.Init(MatchInfo._mapNo);
	}
}
