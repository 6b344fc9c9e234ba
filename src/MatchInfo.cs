using game;

public enum PLAYER_MODE { INPUT, AI, INPUT_AI }

// One mode for each GameBase subclass.
public enum GAME_MODE { LEVEL, CUSTOM, PVP, REPLAY, TACTICS }

/// <summary>
/// What the lobby hands to the Game scene: both players, the mode and the map.
/// </summary>
public static class MatchInfo
{
	public static PlayerInfo Down = new PlayerInfo();
	public static PlayerInfo Up = new PlayerInfo();
	public static GAME_MODE _gameMode = GAME_MODE.LEVEL;
	public static SIDE _mySide = SIDE.DOWN;
	public static int _mapNo = 0;
	public static bool AdMovie = false;

	public static void Setting(GAME_MODE gameMode, SIDE mySide)
	{
		_gameMode = gameMode;
		_mySide = mySide;
	}

	public static void ClearAnalyticsData()
	{
		AdMovie = false;
	}
}
