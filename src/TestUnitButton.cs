/*
 * Represents one unit slot button. Set shows a UID's sprite and price, OnClick selects slot no in
 * TestLobbyUI, and Update colours the parent border each frame depending on whether this UID is
 * the current selection.
 */
using UnityEngine;
using UnityEngine.UI;
using game;

public class TestUnitButton : MonoBehaviour {

	public int no;
	private UID _uid = UID.NONE;
	private readonly Color SELECTED_COLOR = new Color(0f, 1f, 0.25490198f, 1f);
	private readonly Color UNSELECTED_COLOR = new Color(0.41960785f, 0.41960785f, 0.41960785f, 1f);

	void Start () {
	}

	void Update () {
		// Slots that were never given a UID skip highlighting.
		if (_uid == UID.NONE)
		{
			return;
		}

		if (_uid == TestLobbyUI.Instance.Selected) {
			SetBorderColor(true);
		} else {
			SetBorderColor(false);
		}
	}

	public void OnClick () {
		TestLobbyUI.Instance.Select(no);
	}

	public void Set( UID uid ) {
		_uid = uid;
		SetBorderColor(false);
		SetSprite(Res.GetSprite(uid));
		SetPrice(Stat.Get(uid)._coin);
	}

	private void SetBorderColor( bool selected ) {
		// The border image sits on the parent object, not on the button.
		GameObject border = transform.parent.gameObject;
		border.GetComponent<Image>().color = selected? SELECTED_COLOR : UNSELECTED_COLOR;
	}

	private void SetSprite( Sprite sprite ) {
		this.GetComponent<Image>().sprite = sprite;
	}

	private void SetPrice( int price ){
		transform.parent.Find( "Image/Price" ).gameObject.GetComponent<Text>().text = price.ToString();
	}
}
