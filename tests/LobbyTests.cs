using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using game;
using Xunit;

public class LobbyTests
{
	internal static T Get<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}

	// A clone keeps its prefab's name, with "(Clone)" in Unity.
	internal static GameObject Clone(string name)
	{
		return GameObject.Find(name + "(Clone)") ?? GameObject.Find(name);
	}

	static LobbyManager Lobby(int current = 1, int last = 1)
	{
		Host.Boot();
		// Set before loading, since the lobby reads both levels when its scene loads.
		GameData.SetCurrentLevel(current);
		GameData.SetLastLevel(last);
		Host.Load("Lobby");
		return LobbyManager.Instance;
	}

	static void Tap(int card)
	{
		Get<Button>("LobbyUI/Unit" + card + "/Button").onClick.Invoke();
	}

	[Fact]
	public void StageLoadsMirroredWithCardsAndSelection()
	{
		LobbyManager lobby = Lobby();
		Assert.Equal(500, lobby.MaxMoney);
		Assert.Equal("500", Get<Text>("LobbyUI/Money").text);
		Assert.NotNull(Clone(Str.Building02));
		// Stage 1's only Pak40 stands at (50, -2050), mirrored through the origin.
		Assert.Equal(new Vector3(-0.5f, 0, 20.5f), Clone(Res.GetPrefab(UID.G_Pak40).name).transform.position);

		Assert.Equal("150", Get<Text>("LobbyUI/Unit0/Image/Price").text);
		Assert.Equal("300", Get<Text>("LobbyUI/Unit1/Image/Price").text);
		Assert.Equal("200", Get<Text>("LobbyUI/Unit2/Image/Price").text);
		// Level 1 offers three cards; the fourth stays hidden.
		Assert.False(GameObject.Find("LobbyUI").transform.Find("Unit3").gameObject.activeSelf);

		Tap(2);
		Host.Step();
		Assert.Equal(UID.U_Mortar, LobbyUI.Instance.Selected);
		// The selected card is tinted; the others stay white.
		Assert.NotEqual(Color.white, Get<Image>("LobbyUI/Unit2").color);
		Assert.Equal(Color.white, Get<Image>("LobbyUI/Unit0").color);
	}

	[Fact]
	public void TapPlacesInsideOnlyAndRemovesWithRefund()
	{
		LobbyManager lobby = Lobby();
		Tap(0);
		// z 5 is outside the own half, so nothing is placed.
		lobby.AddUnit(new Vector3(0, 0, 5));
		Assert.Equal(0, lobby.GetMyUnitCount());
		lobby.AddUnit(new Vector3(3, 0, -10));
		Assert.Equal(1, lobby.GetMyUnitCount());
		// The first card costs 150: 500 - 150 = 350.
		Assert.Equal(350, lobby.CurrentMoney);
		Assert.Equal("350", Get<Text>("LobbyUI/Money").text);
		// Tapping an occupied spot removes that unit and refunds its price.
		lobby.AddUnit(new Vector3(3, 0, -10));
		Assert.Equal(0, lobby.GetMyUnitCount());
		Assert.Equal(500, lobby.CurrentMoney);
	}

	[Fact]
	public void TooExpensiveRefusedAndButtonsGreyOut()
	{
		LobbyManager lobby = Lobby();
		Tap(2);
		lobby.AddUnit(new Vector3(-10, 0, -10));
		lobby.AddUnit(new Vector3(10, 0, -10));
		Tap(0);
		// Two mortars cost 400, leaving 100, less than this card's 150.
		lobby.AddUnit(new Vector3(0, 0, -20));
		Assert.Equal(2, lobby.GetMyUnitCount());
		Assert.Equal("Not enough money", Get<Text>("LobbyUI/ToastWindow/Text").text);
		Host.Step();
		// Buttons grey out on the next frame, not at once.
		Assert.False(Get<Button>("LobbyUI/Unit0/Button").interactable);

		// Removing a mortar refunds 200, leaving 300, so the card is usable again.
		lobby.AddUnit(new Vector3(10, 0, -10));
		Host.Step();
		Assert.True(Get<Button>("LobbyUI/Unit0/Button").interactable);
		Assert.Equal(new Color(1.0f, 0.92941177f, 0.0f, 1.0f), Get<Text>("LobbyUI/Unit0/Image/Price").color);
		// The toast hides itself after a while.
		Host.Step(150);
		Assert.Null(GameObject.Find("LobbyUI/ToastWindow"));
	}

	[Fact]
	public void EliteCardLockedUnlessBought()
	{
		Lobby();
		Assert.True(GameObject.Find("LobbyUI").transform.Find("Unit1/Lock").gameObject.activeSelf);
		Tap(1);
		// A locked card selects nothing.
		Assert.Equal(UID.None, LobbyUI.Instance.Selected);

		GameData.AddUnitPurchased(UID.U_Sherman);
		// The purchase shows only after the lobby is loaded again.
		Host.Load("Lobby");
		Assert.False(GameObject.Find("LobbyUI").transform.Find("Unit1/Lock").gameObject.activeSelf);
		Tap(1);
		Assert.Equal(UID.U_Sherman, LobbyUI.Instance.Selected);
	}

	[Fact]
	public void AdMovieAddsThirtyPercentOnce()
	{
		LobbyManager lobby = Lobby();
		LobbyUI.Instance.AdMovie();
		LobbyUI.Instance.AdMovie();
		// 500 plus 30 % is 650; the second ad adds nothing.
		Assert.Equal(650, lobby.MaxMoney);
		Assert.Equal("650", Get<Text>("LobbyUI/Money").text);
	}

	[Fact]
	public void StartFillsMatchInfoAndLoadsGame()
	{
		LobbyManager lobby = Lobby();
		Tap(0);
		lobby.AddUnit(new Vector3(0, 0, -10));
		LobbyUI.Instance.StartGame();
		Assert.Equal(GAME_MODE.LEVEL, MatchInfo._gameMode);
		Assert.Equal(NATION.USA, MatchInfo.Down._nation);
		Assert.Equal(UID.U_GreyHound, MatchInfo.Down._unitInfos.Single().uid);
		Assert.Equal(NATION.GER, MatchInfo.Up._nation);
		Assert.NotEmpty(MatchInfo.Up._unitInfos);
		var sent = Analytics.Sent.Last();
		Assert.Equal("level_start", sent.name);
		// 500 less the 150 spent.
		Assert.Equal(350, sent.data["remain_gold"]);
		Host.Step();
		// The scene switches one frame after StartGame.
		Assert.Equal("Game", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LockedLevelRefusesPlacingAndStart()
	{
		// Level 2 is past the last reached level 1, so it is locked.
		LobbyManager lobby = Lobby(2, 1);
		Assert.False(LobbyUI.Instance.CheckLevel());
		Tap(0);
		lobby.AddUnit(new Vector3(0, 0, -10));
		Assert.Equal(0, lobby.GetMyUnitCount());
		LobbyUI.Instance.StartGame();
		Host.Step();
		Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void LevelSelectLocksPinsAndOpensLobby()
	{
		Host.Boot();
		GameData.SetLastLevel(2);
		Host.Load("Level");
		Assert.True(Get<LevelElement>("Level1").Pin.enabled);
		Assert.False(Get<LevelElement>("Level2").Pin.enabled);
		Assert.False(Get<LevelElement>("Level2").Lock.enabled);
		Assert.True(Get<LevelElement>("Level3").Lock.enabled);

		// A locked level neither changes the current level nor leaves the scene.
		Get<Button>("Level3").onClick.Invoke();
		Host.Step();
		Assert.Equal(1, GameData.GetCurrentLevel());
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
		Get<Button>("Level2").onClick.Invoke();
		Host.Step();
		Assert.Equal(2, GameData.GetCurrentLevel());
		// Level 2's budget is 600.
		Assert.Equal(600, LobbyManager.Instance.MaxMoney);
	}

	[Fact]
	public void HomeLoadsScenesAndBgmSurvivesUntilGame()
	{
		Host.Boot();
		Host.Load("Home");
		GameObject bgm = GameObject.Find("BGM");
		Assert.True(bgm.GetComponent<AudioSource>().isPlaying);
		Get<SceneLoader>("SceneLoader").AsyncLoadCustom();
		Host.Step();
		Assert.Equal("Custom", PlayerPrefs.GetString("Mode"));
		Assert.Equal("Custom", SceneManager.GetActiveScene().name);
		Host.Load("Home");
		// Coming back to Home keeps a single BGM, the first one, so the music is not restarted.
		Assert.Single(GameObject.FindGameObjectsWithTag("BGM"));
		Assert.Same(bgm, GameObject.Find("BGM"));
		Get<SceneLoader>("SceneLoader").LoadStat();
		Host.Step();
		Assert.Equal("Stat", SceneManager.GetActiveScene().name);
		Assert.True(bgm.GetComponent<AudioSource>().isPlaying);

		Host.Load("Home");
		Get<SceneLoader>("SceneLoader").AsyncLoadLevel();
		Host.Step();
		Assert.Equal("Level", PlayerPrefs.GetString("Mode"));
		Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
		Tap(0);
		LobbyManager.Instance.AddUnit(new Vector3(0, 0, -10));
		LobbyUI.Instance.StartGame();
		Host.Step();
		// The music stops once the game scene starts.
		Assert.False(bgm.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ShopShowsPricesAndBuysOncePerClickUnpaid()
	{
		Host.Boot();
		Host.Load("Shop");
		ShopGemItem item = Get<ShopGemItem>("Shop/GemItem0");
		Button button = item.GetComponent<Button>();
		Assert.Equal("$0.99", item._costText.text);
		button.onClick.Invoke();
		// The stub declines by default, so no gems are given and the price stays.
		Assert.Equal(0, GameData.GetGem());
		Assert.Equal("$0.99", item._costText.text);

		int completed = 0;
		NotificationCenter.Instance.AddObserver(n => completed++, Message.Purchaser_Purchase_Completed, null);
		// Reset in finally, since the flag is static and every later purchase would be paid.
		UnityEngine.Purchasing.UnityPurchasing.TestAnswersPaid = true;
		try
		{
			button.onClick.Invoke();
		}
		finally
		{
			UnityEngine.Purchasing.UnityPurchasing.TestAnswersPaid = false;
		}
		// The first gem pack gives 100, with one completion notice.
		Assert.Equal(100, GameData.GetGem());
		Assert.Equal(1, completed);

		// With no product the cost reads "Loading" and a click starts no purchase.
		item.SetShopGemItem(null);
		button.onClick.Invoke();
		Assert.Equal("Loading", item._costText.text);
		Assert.False(item._purchasing);
	}
}
