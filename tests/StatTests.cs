/*
 * Checks the Stat screen, where nation tabs fill unit buttons, the selected unit drives the title,
 * description and key and value rows, and the buy button trades gems for an elite unit. Screen
 * boots the host and loads the Stat scene for each test.
 */
using UnityEngine;
using UnityEngine.UI;
using game;
using Xunit;

public class StatTests
{
	static Transform Screen()
	{
		Host.Boot();
		Host.Load("Stat");
		return GameObject.Find("StatUI").transform;
	}

	static string Text(Transform ui, string path)
	{
		return ui.Find(path).GetComponent<Text>().text;
	}

	[Fact]
	public void TabsListCardsWithRowsAndLangTexts()
	{
		Transform ui = Screen();
		Assert.True(ui.Find("UnitButton2").gameObject.activeSelf);
		Assert.False(ui.Find("UnitButton3").gameObject.activeSelf);
		Assert.Equal("M8 Greyhound", Text(ui, "UnitStat/Title"));
		Assert.Equal(Lang.Get("DETAIL_U_GreyHound"), Text(ui, "UnitStat/Content"));
		Props props = Stat.Get(UID.U_GreyHound);
		// Rows pair KeyN with ValN; row 1 mirrors the unit's hit points and row 11 its coin price.
		Assert.Equal("HP", Text(ui, "UnitStat/Key1"));
		Assert.Equal(props._hp.ToString(), Text(ui, "UnitStat/Val1"));
		Assert.Equal("Coin", Text(ui, "UnitStat/Key11"));
		Assert.Equal("150", Text(ui, "UnitStat/Val11"));

		// Nation 1 shows one button more and opens on the G_Rifle card.
		StatUI.Instance.OnNationChanged(1);
		Assert.True(ui.Find("UnitButton3").gameObject.activeSelf);
		Assert.False(ui.Find("UnitButton4").gameObject.activeSelf);
		Assert.Equal(Lang.Get("UNIT_G_Rifle"), Text(ui, "UnitStat/Title"));
		ui.Find("UnitButton1").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(Stat.Get(UID.G_Pak40)._hp.ToString(), Text(ui, "UnitStat/Val1"));
	}

	[Fact]
	public void BuyEliteNeedsEnoughGems()
	{
		Transform ui = Screen();
		ui.Find("UnitButton1").GetComponent<Button>().onClick.Invoke();
		Assert.True(ui.Find("UnitStat/Buy").gameObject.activeSelf);
		Assert.Equal("300", Text(ui, "UnitStat/Buy/Text"));
		// A balance of exactly 299 is expected, so a fresh boot starts with no gems; one short of
		// 300, the buy changes neither gems nor purchase.
		GameData.AddGem(299);
		StatUI.Instance.Buy();
		Assert.Equal("Not enough gem !!!", Text(ui, "ToastWindow/Text"));
		Assert.Equal(299, GameData.GetGem());
		Assert.False(GameData.CheckUnitPurchased(UID.U_Sherman));

		// 299 plus 51 makes 350, and the 300 price leaves 50; the gem text, lock and buy button
		// then follow.
		GameData.AddGem(51);
		StatUI.Instance.Buy();
		Assert.Equal("Buy success !!!", Text(ui, "ToastWindow/Text"));
		Assert.Equal(50, GameData.GetGem());
		Assert.Equal("50", Text(ui, "Gem/Text"));
		Assert.True(GameData.CheckUnitPurchased(UID.U_Sherman));
		Assert.False(ui.Find("UnitButton1/Lock").gameObject.activeSelf);
		Assert.False(ui.Find("UnitStat/Buy").gameObject.activeSelf);
	}
}
