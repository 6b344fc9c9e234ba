/*
 * One button on the stats screen: it shows a unit's sprite, shows a lock overlay for unpurchased
 * tier-E units, and reports clicks to StatUI using an index parsed from its own name.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using game;

public class StatUnitButton : MonoBehaviour
{
	private Image _selImg;
	private Image _btnImg;
	private GameObject _lockObj;
	private int _idx;
	
	private UID _uid;
	
	private readonly Color SELECTED_COLOR               = new Color(0.0f,   1.0f,   0.25490198f, 1.0f);
	private readonly Color UNSELECTED_COLOR             = new Color(1.0f,   1.0f,   1.0f,   1.0f);
	
	void Awake()
	{
		_selImg = GetComponent<Image>();
		_btnImg = transform.Find("Button").GetComponent<Image>();
		_lockObj = transform.Find("Lock").gameObject;
		string btnName = transform.name;
		// The index comes from the object name, e.g. UnitButton7 gives 7.
		_idx = Convert.ToInt32(btnName.Replace("UnitButton", string.Empty));
	}
	
	public void Set(UID uid)
	{
	    _uid = uid;
	    _btnImg.sprite = Res.GetSprite(uid);
	    CheckLock();
	}
	
	public void OnClick()
	{
		// StatUI unselects the previous button first, so coloring after the call keeps this button
		// highlighted even when it was already selected.
		SceneSingleton<StatUI>.Instance.OnButtonClicked(_idx);
		_selImg.color = SELECTED_COLOR;
	}
	
	public void Unselect()
	{
		_selImg.color = UNSELECTED_COLOR;
	}
	
	public void CheckLock()
	{
		Props props = Stat.Get(_uid);
	    if(props._tier == TIER.E && GameData.CheckUnitPurchased(_uid) == false)
	    {
			_lockObj.SetActive(true);
		}
		else
		{
			_lockObj.SetActive(false);
		}
	}
};
