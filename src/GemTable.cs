/// <summary>
/// Gems given for a level win, and the extra for watching an ad after it.
/// </summary>
public static class GemTable
{
	private const int LEVEL_WIN = 10;
	private const int LEVEL_WIN_ADS = 20;

	public static int GetLevelWin()
	{
		return LEVEL_WIN;
	}

	public static int GetLevelWinAds()
	{
		return LEVEL_WIN_ADS;
	}
}
