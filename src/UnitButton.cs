/*
 * A lobby unit button that, once Set gives it a unit, polls each frame: it enables itself and
 * colors its price only while LobbyManager's money covers the unit's coin cost, and it highlights
 * its parent border when LobbyUI reports its unit as selected. Clicks pass the unit to LobbyUI.
 */
using UnityEngine;
using UnityEngine.UI;
using game;

public class UnitButton : MonoBehaviour
{
	private Button _button;
	private Text _price;
	
	private UID _uid;
	private GameObject _lockObj;
	public int no;
	
	private readonly Color SELECTED_COLOR   = new Color(0.0f, 1.0f, 0.25490198f, 1.0f);
	private readonly Color UNSELECTED_COLOR = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
	private readonly Color PRICE_ENABLE  = new Color(1.0f, 0.92941177f, 0.0f, 1.0f);
	private readonly Color PRICE_DISABLE = new Color(0.1764706f, 0.1764706f, 0.1764706f, 1.0f);

	void Awake()
	{
		_button = GetComponent<Button>();
		// The lock and the price are siblings under the parent, not children of this button.
		_lockObj = this.transform.parent.Find("Lock").gameObject;
		
		Transform priceTrans = this.transform.parent.Find("Image/Price");
		_price = priceTrans.gameObject.GetComponent<Text>();
	}
	
	void Update()
	{
		if(_uid == UID.None) return;
		
		// State flips only on change: with a cost of 300, money of 250 disables the button, and it
		// re-enables once money reaches 300.
		if(_button.interactable && SceneSingleton<LobbyManager>.Instance.CurrentMoney < Stat.Get(_uid)._coin)
		{
			_button.interactable  = false;
			_price.color  = PRICE_DISABLE;
		}
		else if(_button.interactable == false && SceneSingleton<LobbyManager>.Instance.CurrentMoney >= Stat.Get(_uid)._coin)
		{
			_button.interactable  = true;
			_price.color  = PRICE_ENABLE;
		}
		
		if(_uid == SceneSingleton<LobbyUI>.Instance.Selected)
		{
			SetBorderColor(true);
		}
		else
		{
			SetBorderColor(false);
		}
	}
	
	public void OnClick()
	{
		SceneSingleton<LobbyUI>.Instance.Select(_uid);
	}
	
	public void Set(UID uid)
	{
		_uid = uid;
		SetBorderColor(false);
		SetSprite(Res.GetSprite(uid));
		SetPrice(Stat.Get(uid)._coin);
		CheckLock();
	}
	
	private void SetBorderColor(bool selected)
	{
		this.transform.parent.gameObject.GetComponent<Image>().color = selected ? SELECTED_COLOR : UNSELECTED_COLOR;
	}
	
	private void SetSprite(Sprite sprite)
	{
		this.GetComponent<Image>().sprite = sprite;
	}
	
	private void SetPrice(int price)
	{
		this.transform.parent.Find("Image/Price").gameObject.GetComponent<Text>().text = price.ToString();
	}
	
	private void CheckLock()
	{
		Props props = Stat.Get(_uid);
		// Unlike the stats screen, a unit granted by RandomEpic.Check also counts as unlocked
		// here.
		if(props._tier == TIER.E && GameData.CheckUnitPurchased(_uid) == false && RandomEpic.Check(_uid) == false)
		{
			_lockObj.SetActive(true);
		}
		else
		{
			_lockObj.SetActive(false);
		}
	}
};
