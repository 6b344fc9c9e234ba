/*
 * On display, clears GameUI's AdMovie flag, and in level mode shows the reward and ad panels and
 * credits the level-win gems at once; other modes hide all three panels. It then registers itself
 * with GameUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinPopup : MonoBehaviour
{
	private const int LOSE_DIV = 10;

	void Start()
	{
		if (SceneSingleton<GameUI>.Instance != null)
		{
			SceneSingleton<GameUI>.Instance.AdMovie = false;
		}

		if(MatchInfo._gameMode == GAME_MODE.LEVEL)
		{
			this.transform.Find("RewardInfo").gameObject.SetActive(true);
			this.transform.Find("AdInfo").gameObject.SetActive(true);
			this.transform.Find("AdInfo2").gameObject.SetActive(false);
			this.transform.Find("RewardInfo/Gem").GetComponent<Text>().text = System.Convert.ToString(GemTable.GetLevelWin());
			this.transform.Find("AdInfo/AdMovieButton/Gem").GetComponent<Text>().text = "+ " + System.Convert.ToString(GemTable.GetLevelWinAds());
			// Only the base win reward is credited here; the ad bonus is only displayed.
			GameData.AddGem(GemTable.GetLevelWin());
		}
		else
		{
			this.transform.Find("RewardInfo").gameObject.SetActive(false);
			this.transform.Find("AdInfo").gameObject.SetActive(false);
			this.transform.Find("AdInfo2").gameObject.SetActive(false);
		}

		SceneSingleton<GameUI>.Instance.SetWinPopup(this.gameObject);
	}

	public void EndAdMovie()
	{
		Transform buttonTransform = this.transform.Find("AdInfo/AdMovieButton");
		buttonTransform.GetComponent<Button>().interactable = false;
		buttonTransform.Find("Gem").GetComponent<Text>().text = "Done";
		// Disables the ad button and shows the base and ad gem amounts side by side; no gems are
		// added in this method.
		this.transform.Find("RewardInfo/Gem").GetComponent<Text>().text = System.Convert.ToString(GemTable.GetLevelWin()) + " + " + System.Convert.ToString(GemTable.GetLevelWinAds());
	}
};
