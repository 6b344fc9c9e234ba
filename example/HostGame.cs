// The host's part for the Game and Tactics scenes: every prefab that Res.Load asks for (units,
// shells, maps, effects, ragdolls, crater, marks) and the result popup, each with the components
// and named children its scripts find; art stays blank.
using UnityEngine;
using UnityEngine.UI;
using game;

public static partial class Host
{
	// The result popup that GameManager's PopupOpener opens.
	public const string WinPopupPath = "Prefabs/WinPopup";

	static GameObject _winPopup;

	static GameObject GmPrefab(string name)
	{
		return Resources.NewPrefab("Prefabs/" + name);
	}

	static partial void RegisterGamePrefabs()
	{
		// Tanks and cars: a turret holding the fire point, recoiling on each shot, thrown on death.
		foreach (UID uid in new[] { UID.U_GreyHound, UID.U_Sherman, UID.G_Puma, UID.G_Sdkfz222 })
		{
			GameObject p = GmPrefab(uid.ToString());
			GameObject turret = Obj("Turret", p.transform);
			Obj("FirePoint", turret.transform);
			VehicleTurretController c = p.AddComponent<VehicleTurretController>();
			c._turretObj = c._throwObject = turret;
			p.AddComponent<Rebounder>()._target = turret.transform;
		}
		// Guns and soldiers: a fire point on the body; soldiers fall as ragdolls.
		foreach (UID uid in new[] { UID.U_Mortar, UID.G_Pak40, UID.G_Rifle, UID.S_Rifle })
		{
			GameObject p = GmPrefab(uid.ToString());
			Obj("FirePoint", p.transform);
			VehicleController c = p.AddComponent<VehicleController>();
			if (uid == UID.G_Rifle || uid == UID.S_Rifle)
				c._ragdoll = uid.ToString().Substring(0, 2) + "RagdollA";
		}
		// Shells, straight and arcing, each with its tracer.
		foreach (UID uid in System.Enum.GetValues(typeof(UID)))
		{
			if (!uid.CheckPrefab() || uid.Check()) continue;
			GameObject p = GmPrefab(uid.ToString());
			Obj("Tracer", p.transform).AddComponent<TrailRenderer>();
			if (uid == UID.CannonProjectile || uid == UID.RocketProjectile)
				p.AddComponent<CannonProjectileController>();
			else
				p.AddComponent<GunProjectileController>();
		}

		foreach (string name in new[] { Str.Building01, Str.Building02, Str.Building03, Str.Building04,
			Str.SelectionMark01, Str.SelectionMark02, Str.DestMark })
			GmPrefab(name);

		// Effects play a blank particle system and go back to the pool after a second.
		foreach (string name in new[] { Str.GunHit, Str.GunDebris, Str.GunShot, Str.GunShotMulti, Str.CannonHit,
			Str.CannonDebris, Str.CannonShot, Str.CannonHeavyShot, Str.HowitzerDebris, Str.RocketShot,
			Str.VehicleExplosion, Str.VehicleFire, Str.GrenadeDebris })
		{
			GameObject p = GmPrefab("Effects/" + name);
			p.AddComponent<ParticleSystem>();
			p.AddComponent<AutoRelease>()._releaseDelay = 1.0f;
		}
		GameObject smoke = GmPrefab("Effects/" + Str.BrownSmoke);
		smoke.AddComponent<ParticleSystem>();
		smoke.AddComponent<BrownSmoke>();

		foreach (string name in new[] { Str.G_RagdollA, Str.G_RagdollB, Str.U_RagdollA, Str.U_RagdollB, Str.S_RagdollA, Str.S_RagdollB })
		{
			GameObject p = GmPrefab(name);
			Obj("Body", p.transform).AddComponent<Rigidbody>();
			p.AddComponent<RagDollController>();
		}

		GameObject crater = GmPrefab(Str.BombCrater);
		Obj("SpriteRenderer", crater.transform).AddComponent<SpriteRenderer>();
		crater.AddComponent<BombCraterController>();

		// The result popup: the reward and ad panels that WinPopup fills.
		_winPopup = Resources.NewPrefab(WinPopupPath);
		Obj("Gem", Obj("RewardInfo", _winPopup.transform).transform).AddComponent<Text>();
		GameObject adInfo = Obj("AdInfo", _winPopup.transform);
		GameObject adButton = Obj("AdMovieButton", adInfo.transform);
		Obj("Gem", adButton.transform).AddComponent<Text>();
		adButton.AddComponent<Button>();
		Obj("AdInfo2", _winPopup.transform);
		_winPopup.AddComponent<WinPopup>();
	}

	static partial void BuildGame()
	{
		GameObject cam = Obj("Main Camera", null);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 40, -45);
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraShake>();

		Obj("MapLoader", null).AddComponent<MapLoader>();

		// GameUI's canvas; the popup opens under it.
		GameObject canvas = Obj("Canvas", null);
		foreach (string name in new[] { "Message", "Score", "EndText" })
			Obj(name, canvas.transform).AddComponent<Text>();
		Obj("DownFlag", canvas.transform).AddComponent<Image>();
		Obj("UpFlag", canvas.transform).AddComponent<Image>();
		canvas.AddComponent<GameUI>();

		GameObject manager = Obj("GameManager", null);
		manager.AddComponent<GameManager>();
		manager.AddComponent<FPSDisplay>();
		manager.AddComponent<Ricimi.PopupOpener>().popupPrefab = _winPopup;
	}

	static partial void BuildTactics()
	{
		BuildGame();
	}
}
