/*
 * Filters UID values for resource loading. CheckPrefab rejects None, Obstacle and Size, and Check
 * also rejects the projectile, shell and grenade values, so in Res.Load those get prefabs but no
 * icon sprite.
 */
using game;

public static class UIDExtensions
{
	public static bool _CheckPrefab(UID uid)
	{
		switch(uid)
		{
			case UID.None:
			case UID.Obstacle:
			case UID.Size:
			return false;
		}
		
		return true;
	}

	public static bool _Check(UID uid)
	{
		switch(uid)
		{
			case UID.GunProjectile:
			case UID.CannonProjectile:
			case UID.CannonBallistic:
			case UID.CannonBallisticHalf:
			case UID.RocketProjectile:
			case UID.U_GrenadeShell:
			case UID.G_GrenadeShell:
			case UID.S_GrenadeShell:
			case UID.MortarShell:
			case UID.U_Grenade:
			case UID.G_Grenade:
			case UID.S_Grenade:
			return false;
		}

		return true;
	}

	public static bool CheckPrefab(this UID uid) { return _CheckPrefab(uid); }
	public static bool Check(this UID uid)		{ return _CheckPrefab(uid) && _Check(uid); }
}
