using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using game;

/// <summary>
/// Lobby canvas: the player's nation's unit cards "Unit0".."UnitN", the selected card, the money
/// left ("Money") and the toast ("ToastWindow").
/// </summary>
public class LobbyUI : SceneSingleton<LobbyUI>
{
	// Index into VIEW_CONSTANT.NATION_PREFIXES; the nation is NATION.USA + nation.
	public int nation = 0;

	private UID _selected = UID.None;

	void Start()
	{
		List<UID> uids = new List<UID>();
		foreach (UID uid in System.Enum.GetValues(typeof(UID)))
		{
			if (uid.ToString().StartsWith(VIEW_CONSTANT.NATION_PREFIXES[nation]) && uid.Check())
			{
				uids.Add(uid);
			}
		}
		uids.Sort();

		// Cards beyond the nation's units are hidden.
		for (int i = 0; transform.Find("Unit" + i) != null; i++)
		{
			transform.Find("Unit" + i).gameObject.SetActive(i < uids.Count);
			if (i < uids.Count)
			{
				transform.Find("Unit" + i + "/Button").GetComponent<UnitButton>().Set(uids[i]);
			}
		}

		UpdateMoney(0);
	}

	public UID Selected
	{
		get { return _selected; }
	}

	/// <summary>
	/// A locked tier-E card cannot be selected.
	/// </summary>
	public void Select(UID uid)
	{
		if (Stat.Get(uid)._tier == TIER.E && !GameData.CheckUnitPurchased(uid) && !RandomEpic.Check(uid))
		{
			return;
		}
		_selected = uid;
	}

	public void UpdateMoney(int used)
	{
		transform.Find("Money").GetComponent<Text>().text = (SceneSingleton<LobbyManager>.Instance.MaxMoney - used).ToString("#,##0");
	}

	public void ShowPopupMessage(string msg)
	{
		transform.Find("ToastWindow").GetComponent<PopupMessage>().Set(msg);
	}

	/// <summary>
	/// False while the current level is above the last unlocked one.
	/// </summary>
	public bool CheckLevel()
	{
		return GameData.GetCurrentLevel() <= GameData.GetLastLevel();
	}

	public void StartGame()
	{
		if (CheckLevel())
		{
			SceneSingleton<LobbyManager>.Instance.StartPvE(NATION.USA + nation);
		}
	}

	// The ad's reward: LobbyManager adds it once per level.
	public void AdMovie()
	{
		SceneSingleton<LobbyManager>.Instance.AdMovie = true;
	}
}
