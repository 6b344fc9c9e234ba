using UnityEngine;
using UnityEngine.UI;
using game;

/// <summary>
/// The Game scene's canvas: children "Message" (intro), "Score" ("down : up"), "EndText" (result)
/// Texts, and "DownFlag", "UpFlag" Images.
/// </summary>
public class GameUI : SceneSingleton<GameUI>
{
	// Set when the player watched the result's ad; the win popup clears it.
	public bool AdMovie = false;

	private Text _message;
	private Text _score;
	private Text _endText;
	private Image _downFlag;
	private Image _upFlag;
	private GameObject _winPopup;

	void Awake()
	{
		_message = transform.Find("Message").GetComponent<Text>();
		_score = transform.Find("Score").GetComponent<Text>();
		_endText = transform.Find("EndText").GetComponent<Text>();
		_downFlag = transform.Find("DownFlag").GetComponent<Image>();
		_upFlag = transform.Find("UpFlag").GetComponent<Image>();
		HideMessage();
		_endText.enabled = false;
	}

	public void ShowMessage(string message)
	{
		_message.text = message;
		_message.enabled = true;
	}

	public void HideMessage()
	{
		_message.enabled = false;
	}

	public void SetScore(int down, int up)
	{
		_score.text = down + " : " + up;
	}

	public void SetNation(NATION down, NATION up)
	{
		_downFlag.sprite = GetFlag(down);
		_upFlag.sprite = GetFlag(up);
	}

	public void End(string text)
	{
		_endText.text = text;
		_endText.enabled = true;
	}

	public void SetWinPopup(GameObject popup)
	{
		_winPopup = popup;
	}

	private static Sprite GetFlag(NATION nation)
	{
		switch (nation)
		{
			case NATION.USA: return Res.GetSprite(Str.USFlagImage);
			case NATION.GER: return Res.GetSprite(Str.GermanFlagImage);
			case NATION.SOV: return Res.GetSprite(Str.SovietFlagImage);
		}
		return null;
	}
}
