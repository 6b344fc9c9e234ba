/*
 * Sets up a fixed tactics match and loads the Tactics scene. Initializer runs first, then both
 * sides' players and unit lists are filled in MatchInfo before the scene load reads them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using game;
using d2;

public class TacticsTest :MonoBehaviour {

	public void StartTacticsTest() {
		Initializer.Awake();
		Initializer.Init();

		var downUnitInfos = new List<UnitInfo> {
			new UnitInfo(game.UID.U_GreyHound, new Vector(300, -1300)),
			new UnitInfo(game.UID.U_Sherman, new Vector(0, -1300)),
			new UnitInfo(game.UID.G_Pak40, new Vector(-300, -1300)),
		};

		// Nine rifles in one row at y -1200, spaced 100 apart from -400 to 400.
		var upUnitInfos = new List<UnitInfo> {
			new UnitInfo(game.UID.G_Rifle, new Vector(0, -1200)),
			new UnitInfo(game.UID.G_Rifle, new Vector(100, -1200)),
			new UnitInfo(game.UID.G_Rifle, new Vector(-100, -1200)),
			new UnitInfo(game.UID.G_Rifle, new Vector(200, -1200)),
			new UnitInfo(game.UID.G_Rifle, new Vector(-200, -1200)),
			new UnitInfo(game.UID.G_Rifle, new Vector(300, -1200)),
			new UnitInfo(game.UID.G_Rifle, new Vector(-300, -1200)),
			new UnitInfo(game.UID.G_Rifle, new Vector(400, -1200)),
			new UnitInfo(game.UID.G_Rifle, new Vector(-400, -1200)),
		};

		// Down is the USA side driven by INPUT, Up the German side driven by INPUT_AI; Setting
		// then picks tactics mode with SIDE.DOWN.
		MatchInfo.Down.Init(PLAYER_MODE.INPUT, 0L, "name1", 10, NATION.USA, downUnitInfos);
		MatchInfo.Up.Init(PLAYER_MODE.INPUT_AI, 1L, "name2", 10, NATION.GER, upUnitInfos);

		MatchInfo.Setting(GAME_MODE.TACTICS, SIDE.DOWN);
		MatchInfo._mapNo = 0;
		SceneManager.LoadScene("Tactics");
	}
}
