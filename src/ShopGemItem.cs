/*
 * One gem pack button in the shop. It shows the pack size, takes its localized price from an IAP
 * item, and starts a purchase by SKU only after that price has loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopGemItem : MonoBehaviour {
	public Text _valueText;
	public Text _costText;
	
	public string		_skuid;
	public int			_value;
	public string		_price;

	private bool		_iapLoaded = false;
	public bool			_purchasing = false;	

	void Start()
	{		
		_purchasing = false;
		_valueText.text = string.Format( "{0:N0}", _value);
	}	

	/// <summary>
	/// A null item marks the pack as not loaded, so clicks do nothing until a real item arrives.
	/// </summary>
	public void SetShopGemItem( IAPItem item )
	{
		if( item != null )
		{
			// 현지 통화로 비용과 가격이 나옴
			_iapLoaded = true;
			_costText.text = item.price;
			_price = item.price;
		}
		else
		{
			_iapLoaded = false;

			_costText.text = "Loading";
			_price = "0";
		}		
	}

	public void UpdateGemItemPrice()
	{
		_costText.text = _price;
	}
	
	// 버튼에서 호출 될 것 	
	public void On_ShopGemItemButtonClicked()
	{
		Debug.Log( "On_ShopGemItemButtonClicked : " + _skuid );
		
		// The _purchasing flag blocks repeat purchases, and within this class only Start clears
		// it.
		if( _purchasing )
			return;

		if( _iapLoaded )
		{
			_purchasing = true;
			_costText.text = "Processing";
			Purchaser.Instance.BuyProductID( _skuid );
		}
	}
}
