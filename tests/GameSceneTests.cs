using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using game;

public class GameSceneTests
{
	// n units of uid in a row 4 units behind the front line; the up side's is mirrored by the game.
	static List<UnitInfo> Army(UID uid, int n)
	{
		var list = new List<UnitInfo>();
		for (int i = 0; i < n; i++)
			list.Add(new UnitInfo(uid, new d2.Vector(i * 300, -400)));
		return list;
	}

	static Text Ui(string name)
	{
		return GameObject.Find("Canvas/" + name).GetComponent<Text>();
	}

	// Plays a match in the Game scene until its result shows.
	static string Play(GAME_MODE mode, List<UnitInfo> down, List<UnitInfo> up)
	{
		MatchInfo.Down.Init(PLAYER_MODE.AI, 0, "down", 10, NATION.USA, down);
		MatchInfo.Up.Init(PLAYER_MODE.AI, 1, "up", 10, NATION.GER, up);
		MatchInfo.Setting(mode, SIDE.DOWN);
		Host.Load("Game");
		Assert.True(Host.RunUntil(() => Ui("EndText").enabled, 20000));
		return Ui("EndText").text;
	}

	[Fact]
	public void LevelWinUnlocksNextLevelPaysGemsOnceAndStopsTheLoop()
	{
		Host.Boot();
		Assert.Equal("YOU WIN", Play(GAME_MODE.LEVEL, Army(UID.U_Sherman, 2), Army(UID.G_Rifle, 1)));
		Assert.Equal(2, GameData.GetLastLevel());
		Host.Step(5);
		Assert.NotNull(Object.FindObjectOfType<WinPopup>());
		Assert.Equal(GemTable.GetLevelWin(), GameData.GetGem());
		int frame = GameLogic.Frame;
		Host.Step(20);
		// GameTaskEnd reached SetMatchEnd: no more logic frames, no second reward.
		Assert.Equal(frame, GameLogic.Frame);
		Assert.Equal(GemTable.GetLevelWin(), GameData.GetGem());
	}

	[Fact]
	public void ReplayedOlderLevelUnlocksNothing()
	{
		Host.Boot();
		GameData.SetLastLevel(3);
		Assert.Equal("YOU WIN", Play(GAME_MODE.LEVEL, Army(UID.U_Sherman, 1), Army(UID.G_Rifle, 0)));
		Assert.Equal(3, GameData.GetLastLevel());
	}

	[Fact]
	public void LevelLossUnlocksNothing()
	{
		Host.Boot();
		Assert.Equal("YOU LOSE", Play(GAME_MODE.LEVEL, Army(UID.U_GreyHound, 1), Army(UID.U_Sherman, 2)));
		Assert.Equal(1, GameData.GetLastLevel());
		// The dead car's turret is hidden, and its physics copy (a root, unlike the live tanks'
		// turrets) thrown up in its place.
		Transform turret = LobbyTests.Clone("U_GreyHound").transform.Find("Turret");
		GameObject thrown = GameObject.Find("/Turret");
		Assert.False(turret.gameObject.activeSelf);
		Assert.Equal(turret.position, thrown.transform.position);
		Assert.True(thrown.GetComponent<Rigidbody>().velocity.y > 0);
	}

	[Fact]
	public void DeadObjectIsPushedFromBesideItsUnit()
	{
		Host.Boot();
		GameObject turret = new GameObject("Turret");
		turret.transform.position = new Vector3(20, 1, -30);
		DeadObject dead = new DeadObject();
		dead.Awake(turret);
		dead.OnInit();
		// Unit 1 is pushed from 10 ahead of it (+z): its copy flies back and up, not sideways.
		dead.OnDie(new Vector3(20, 0, -30), 1);
		Vector3 v = Object.FindObjectOfType<Rigidbody>().velocity;
		Assert.Equal(0f, v.x, 3);
		Assert.True(v.z < 0 && v.y > 0);
	}

	[Theory]
	[InlineData(1, 0, "LEFT WIN")]
	[InlineData(0, 1, "RIGHT WIN")]
	public void CustomMatchNamesTheSideAndPaysNoGems(int down, int up, string result)
	{
		Host.Boot();
		Assert.Equal(result, Play(GAME_MODE.CUSTOM, Army(UID.U_Sherman, down), Army(UID.U_Sherman, up)));
		Host.Step(5);
		Assert.Equal(0, GameData.GetGem());
	}

	[Theory]
	[InlineData(1, 0, "DOWN WIN")]
	[InlineData(0, 1, "UP WIN")]
	public void PvPMatchEnds(int down, int up, string result)
	{
		Host.Boot();
		Assert.Equal(result, Play(GAME_MODE.PVP, Army(UID.U_Sherman, down), Army(UID.U_Sherman, up)));
	}

	[Fact]
	public void PvPDrawWhenBothSidesDieOnTheSameFrame()
	{
		Host.Boot();
		Initializer.Init();
		// Two rifles face to face, each killed by the other's first sure shot, fired on the same frame.
		Props rifle = Stat.Get(UID.G_Rifle);
		int hp = rifle._hp, accuracy = rifle._accuracy;
		rifle._hp = 1;
		rifle._accuracy = 100;
		try
		{
			Assert.Equal("DRAW", Play(GAME_MODE.PVP, Army(UID.G_Rifle, 1), Army(UID.G_Rifle, 1)));
		}
		finally
		{
			rifle._hp = hp;
			rifle._accuracy = accuracy;
		}
	}

	[Fact]
	public void TacticsTestHoldsThePlayerAndAdvancesTheOther()
	{
		Host.Boot();
		new GameObject("Tester").AddComponent<TacticsTest>().StartTacticsTest();
		Host.Step();
		Assert.NotNull(LobbyTests.Clone("Building01"));
		// Past the intro (75 logic frames, 2 steps each).
		Host.Step(160);
		Transform sherman = Object.FindObjectOfType<VehicleTurretController>().transform;
		Vector3 shermanPos = sherman.position;
		Transform rifle = LobbyTests.Clone("G_Rifle").transform;
		float rifleZ = rifle.position.z;
		Host.Step(40);
		Assert.Equal(shermanPos, sherman.position);
		Assert.True(rifle.position.z < rifleZ);
	}
}
