/*
 * Drives the unit statistics screen: a nation index fills _uidList with unit IDs, those are laid
 * onto up to twenty buttons, and _selected picks which unit's name, picture, description and
 * twelve stat rows are shown. Buy spends gems, records the purchase, then refreshes the selected
 * button's lock and the buy panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using game;

public class StatUI : SceneSingleton<StatUI>
{
	private int _selected = 0;
	private List<UID> _uidList = new List<UID>();
	private Text _gemText;
	
	private GameObject _buyObj;
	private Text _buyText;
	private PopupMessage _popupMessage;
	
	private const int UNIT_BUTTON_COUNT = 20;
	private const int STAT_DISPLAY_COUNT = 12;

	void Awake()
	{
		// Initializer.Awake must run before Init, and both run before Start looks up children.
		Initializer.Awake();
		Initializer.Init();
	}
	
	void Start()
	{
		_gemText = transform.Find("Gem/Text").GetComponent<Text>();
		_gemText.text = GameData.GetGemStr();
		
		_buyObj = transform.Find("UnitStat/Buy").gameObject;
		_buyText = transform.Find("UnitStat/Buy/Text").GetComponent<Text>();
		
		_popupMessage = transform.Find("ToastWindow").GetComponent<PopupMessage>();
		
		// Runs after the lookups above because it uses them, and shows nation 0's first unit.
		OnNationChanged(0);
	}

	public void LoadHome()
	{
		SceneManager.LoadScene("Home");
	}
	
	public void OnNationChanged(int index)
	{
		LoadUnits(VIEW_CONSTANT.NATION_PREFIXES[index]);
		ApplyUnitCards();
		OnButtonClicked(0);
	}
	
	public void OnButtonClicked(int index)
	{
		// Clears the highlight of the previously selected button before switching; a clicked
		// StatUnitButton colors itself after this call returns.
		transform.Find("UnitButton" + Convert.ToString(_selected)).GetComponent<StatUnitButton>().Unselect();
		_selected = index;
		
		ShowStat();
	}
	
	private void LoadUnits(string nationPrefix)
	{
		_uidList.Clear();
		
		foreach(UID uid in Enum.GetValues(typeof(UID)))
		{
			// Keeps IDs whose enum name starts with the nation prefix and whose Check passes; Sort
			// then orders them by underlying enum value.
			if(uid.ToString().StartsWith(nationPrefix) && uid.Check())
			{
				_uidList.Add(uid);
			}
		}
		
		_uidList.Sort();
	}
	
	private void ApplyUnitCards()
	{
		for(int i=0;i<UNIT_BUTTON_COUNT; i++)
		{
			transform.Find("UnitButton" + Convert.ToString(i)).gameObject.SetActive(false);
		}
		
		// Only the first _uidList.Count buttons are shown, e.g. seven units enable UnitButton0 to
		// UnitButton6.
		for(int i=0; i<_uidList.Count; i++)
		{
		    transform.Find("UnitButton" + Convert.ToString(i)).gameObject.SetActive(true);
		    transform.Find("UnitButton" + Convert.ToString(i)).GetComponent<StatUnitButton>().Set(_uidList[i]);
		}
	}
	
	private void ShowStat()
	{
		UID uid = _uidList[_selected];
		transform.Find("UnitStat/Title").GetComponent<Text>().text = Lang.Get("UNIT_" + uid.ToString());
		transform.Find("UnitStat/Image").GetComponent<Image>().sprite = Res.GetSprite(uid);
		transform.Find("UnitStat/Content").GetComponent<Text>().text = Lang.Get("DETAIL_" + uid.ToString());

		List<StatDisplay> statDisplayList = StatDisplay.Get(uid);
		for(int i=0;i<STAT_DISPLAY_COUNT;i++)
		{
			transform.Find("UnitStat/Key" + Convert.ToString(i)).GetComponent<Text>().text = statDisplayList[i].key;
			transform.Find("UnitStat/Val" + Convert.ToString(i)).GetComponent<Text>().text = statDisplayList[i].val;
		}
		
		CheckBuyButton(uid);
	}
	
	private void CheckBuyButton(UID uid)
	{
		Props props = Stat.Get(uid);
	    if(props._tier == TIER.E && GameData.CheckUnitPurchased(uid) == false)
	    {
			_buyObj.SetActive(true);
			// Format groups thousands, e.g. 12000 becomes 12,000 under a comma-grouping culture.
			_buyText.text = props._gem.ToString("#,##0");
		}
		else
		{
			_buyObj.SetActive(false);
		}
	}
	
	public void Buy()
	{
		UID uid = _uidList[_selected];
		Props props = Stat.Get(uid);

		int currentGem = GameData.GetGem();
	    if(currentGem < props._gem)
	    {
		_popupMessage.Set("Not enough gem !!!");
		    return;
		}

		// AddGem with a negative amount deducts the cost; the CheckBuyButton call below then hides
		// the panel because the unit now counts as purchased.
		GameData.AddGem(-props._gem);
		GameData.AddUnitPurchased(uid);
		_popupMessage.Set("Buy success !!!");
		_gemText.text = GameData.GetGemStr();

		transform.Find("UnitButton" + Convert.ToString(_selected)).GetComponent<StatUnitButton>().CheckLock();
		CheckBuyButton(uid);
	}

	public void UpdateGem()
	{
		_gemText.text = GameData.GetGemStr();
	}
};
