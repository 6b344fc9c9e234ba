/*
 * Str holds asset names, which Res uses both as file names under Resources and as dictionary keys.
 * Res.Load fills fixed-size arrays indexed by a UID's integer value for unit prefabs and icons,
 * and name-keyed dictionaries for everything else. The Get methods only read these, so Load must
 * run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;
using game;

public static class Str
{
	public static string GunHit = "GunHit";
	public static string GunDebris = "WFXMR_BImpact Dirt";
	public static string GunShot = "PistolMuzzleFire";
	public static string GunShotMulti = "SMGAutoMuzzleFire";

	public static string CannonHit = "MyExplosion_08";
	public static string CannonDebris = "MyExplosion_04_2";
	public static string CannonShot = "CannonMuzzleFire";
	public static string CannonHeavyShot   = "CannonHeavyFire";

	public static string HowitzerDebris = "MyExplosion_06_1";

	public static string RocketShot = "RocketMuzzleFire";

	public static string VehicleExplosion = "MyExplosion_08_Big";
	public static string VehicleFire = "VehicleFire";

	public static string BombCrater = "BombCrater";

	public static string GrenadeDebris = "MyExplosion_02";

	public static string SelectionMark01 = "SelectionMark01";
	public static string SelectionMark02 = "SelectionMark02";
	public static string DestMark = "DestMark";

	public static string USFlagImage = "USFlag";
	public static string GermanFlagImage = "GermanFlag";
	public static string SovietFlagImage = "SovietFlag";

	public static string Building01 = "Building01";
	public static string Building02 = "Building02";
	public static string Building03 = "Building03";
	public static string Building04 = "Building04";

	public static string BrownSmoke = "BrownSmoke";

	public static string G_RagdollA = "G_RagdollA";
	public static string G_RagdollB = "G_RagdollB";
	public static string U_RagdollA = "U_RagdollA";
	public static string U_RagdollB = "U_RagdollB";
	public static string S_RagdollA = "S_RagdollA";
	public static string S_RagdollB = "S_RagdollB";

	public static string USA_DOWN = "USA_DOWN";
	public static string USA_UP = "USA_UP";

	public static string GER_DOWN = "GER_DOWN";
	public static string GER_UP = "GER_UP";

	public static string SOV_DOWN = "SOV_DOWN";
	public static string SOV_UP = "SOV_UP";

	public static string NONE_DOWN = "NONE_DOWN";
	public static string NONE_UP = "NONE_UP";
}

public static class Res
{
	private static Dictionary<string, GameObject> _etcPrefabs = new Dictionary<string, GameObject>();
	private static Dictionary<string, Sprite> _etcSprites = new Dictionary<string, Sprite>();

	private static GameObject[] _unitPrefabs;
	private static Sprite[] _unitSprites;

	private static bool _loaded = false;

	public static void Load()
	{
		// The flag is set before loading, so every later call returns at once.
		if(_loaded == true) return;
		_loaded = true;
		// Both arrays have 65 slots indexed by (int)uid, so a UID value of 65 or more throws
		// IndexOutOfRangeException here and in the UID getters.
		int unitCount = 65;
		_unitPrefabs = new GameObject[unitCount];
		_unitSprites = new Sprite[unitCount];

		foreach(UID uid in System.Enum.GetValues(typeof(UID)))
		{
			// Prefabs are loaded for every UID that passes CheckPrefab, projectiles included.
			if(uid.CheckPrefab() == false) continue;
			LoadPrefab(uid);
		}

		//map
		LoadPrefab(Str.Building01);
		LoadPrefab(Str.Building02);
		LoadPrefab(Str.Building03);
		LoadPrefab(Str.Building04);

		// etc
		LoadEffectPrefab(Str.GunHit);
		LoadEffectPrefab(Str.GunDebris);
		LoadEffectPrefab(Str.GunShot);
		LoadEffectPrefab(Str.GunShotMulti);
		LoadEffectPrefab(Str.CannonHit); 
		LoadEffectPrefab(Str.CannonDebris);
		LoadEffectPrefab(Str.CannonShot);
		LoadEffectPrefab(Str.CannonHeavyShot);
		LoadEffectPrefab(Str.HowitzerDebris);
		LoadEffectPrefab(Str.RocketShot);
		LoadEffectPrefab(Str.VehicleExplosion);
		LoadEffectPrefab(Str.VehicleFire);
		LoadEffectPrefab(Str.GrenadeDebris);
		LoadEffectPrefab(Str.BrownSmoke);

		LoadPrefab(Str.G_RagdollA);
		LoadPrefab(Str.G_RagdollB);
		LoadPrefab(Str.U_RagdollA);
		LoadPrefab(Str.U_RagdollB);
		LoadPrefab(Str.S_RagdollA);
		LoadPrefab(Str.S_RagdollB);
		LoadPrefab(Str.BombCrater);
		LoadPrefab(Str.SelectionMark01);
		LoadPrefab(Str.SelectionMark02);
		LoadPrefab(Str.DestMark);

		// icon
		foreach(UID uid in System.Enum.GetValues(typeof(UID)))
		{
			// Icons need Check, so projectile, shell and grenade UIDs get prefabs but no sprite,
			// and their slots stay null.
			if(uid.Check() == false) continue;
			LoadSprite(uid);
		}

		// An empty dir gives the path "Textures/" plus the name, for example Textures/USA_DOWN.
		LoadSprite(Str.USA_DOWN, "");
		LoadSprite(Str.USA_UP, "");

		LoadSprite(Str.GER_DOWN, "");
		LoadSprite(Str.GER_UP, "");

		LoadSprite(Str.SOV_DOWN, "");
		LoadSprite(Str.SOV_UP, "");

		LoadSprite(Str.NONE_DOWN, "");
		LoadSprite(Str.NONE_UP, "");

		LoadSprite(Str.USFlagImage, "");
		LoadSprite(Str.GermanFlagImage,  "");
		LoadSprite(Str.SovietFlagImage,  "");
	}

	public static GameObject GetPrefab(UID uid)
	{
		// Returns null without logging when the asset was missing at load time or the UID was
		// skipped by CheckPrefab.
		return _unitPrefabs[(int)uid];
	}

	public static GameObject GetPrefab(string name)
	{
		GameObject obj;
		// Only names never passed to a Load call are logged; a name loaded from a missing asset is
		// stored as null and returned silently.
		if(_etcPrefabs.TryGetValue(name, out obj) == false)
		{
			Debug.LogError(">>>>> error _etcPrefabs.TryGetValue " + name);
			return null;
		}

		return obj;
	}

	public static Sprite GetSprite(UID uid)
	{
		return _unitSprites[(int)uid];
	}

	public static Sprite GetSprite(string name)
	{
		Sprite sprite;
		if(_etcSprites.TryGetValue(name, out sprite) == false)
		{
			Debug.LogError(">>>>> error _etcSprites.TryGetValue " + name);
			return null;
		}

		return sprite;
	}

	private static void LoadPrefab(UID uid)
	{
		// Resources.Load returns null for a missing path, and that null is stored as it is. The
		// path is "Prefabs/" plus the enum name, for example Prefabs/CannonProjectile.
		GameObject obj = Resources.Load("Prefabs/" + uid.ToString()) as GameObject;
		_unitPrefabs[(int)uid] = obj;
	}

	private static void LoadPrefab(string name)
	{
		GameObject obj = Resources.Load("Prefabs/" + name) as GameObject;
		// Dictionary.Add throws on a duplicate key, and LoadPrefab and LoadEffectPrefab share
		// _etcPrefabs, so each name may be loaded only once across both.
		_etcPrefabs.Add(name, obj);
	}

	private static void LoadEffectPrefab(string name)
	{
		GameObject obj = Resources.Load("Prefabs/Effects/" + name) as GameObject;
		// Effects sit in the Effects subfolder but share the same lookup as the other named
		// prefabs.
		_etcPrefabs.Add(name, obj);
	}

	private static void LoadSprite(UID uid)
	{
		string filename = uid.ToString();
		// Unit icons come from Textures/Units under the enum name.
		UnityEngine.Sprite sprite = Resources.Load<UnityEngine.Sprite>("Textures/Units/" + filename);
		_unitSprites[(int)uid] = sprite;
	}

	private static void LoadSprite(string name, string dir = "")
	{
		Sprite sprite = Resources.Load<Sprite>("Textures/" + dir + name);
		// As with _etcPrefabs, a repeated name throws here.
		_etcSprites.Add(name, sprite);
	}
}
