/*
 * Stores the player's current level, last unlocked level, gem total and per-unit purchase flags as
 * PlayerPrefs ints; each getter returns a default (level 1, 0 gems, not purchased) for a key that
 * was never set.
 */
using UnityEngine;
using game;

/// <summary>
/// The player's progress kept in PlayerPrefs: levels count from 1.
/// </summary>
public static class GameData
{
	private const string CURRENT_LEVEL = "CurrentLevel";
	private const string LAST_LEVEL = "LastLevel";
	private const string GEM = "Gem";
	/// <summary>
	/// Joined with the UID's name, this gives one key per unit, such as "Purchased_U_Sherman"; a
	/// stored 1 means the unit is bought.
	/// </summary>
	private const string PURCHASED = "Purchased_";

	public static int GetCurrentLevel()
	{
		return PlayerPrefs.GetInt(CURRENT_LEVEL, 1);
	}

	public static void SetCurrentLevel(int level)
	{
		PlayerPrefs.SetInt(CURRENT_LEVEL, level);
	}

	/// <summary>
	/// The newest unlocked level.
	/// </summary>
	public static int GetLastLevel()
	{
		return PlayerPrefs.GetInt(LAST_LEVEL, 1);
	}

	public static void SetLastLevel(int level)
	{
		PlayerPrefs.SetInt(LAST_LEVEL, level);
	}

	public static int GetGem()
	{
		return PlayerPrefs.GetInt(GEM, 0);
	}

	public static void AddGem(int gem)
	{
		// Reads the stored total and writes back the sum, so a negative argument takes gems away.
		PlayerPrefs.SetInt(GEM, GetGem() + gem);
	}

	public static string GetGemStr()
	{
		return GetGem().ToString("#,##0");
	}

	public static bool CheckUnitPurchased(UID uid)
	{
		return PlayerPrefs.GetInt(PURCHASED + uid, 0) == 1;
	}

	public static void AddUnitPurchased(UID uid)
	{
		PlayerPrefs.SetInt(PURCHASED + uid, 1);
	}
}
