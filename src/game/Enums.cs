namespace game
{
	/// <summary>
	/// Unit and shell ids. Res keeps one slot per value, so every value stays below 65.
	/// </summary>
	public enum UID
	{
		None = 0,
		NONE = 0,
		U_GreyHound,
		U_Sherman,
		U_Mortar,
		G_Rifle,
		G_Pak40,
		G_Puma,
		G_Sdkfz222,
		S_Rifle,
		GunProjectile,
		CannonProjectile,
		RocketProjectile,
		CannonBallistic,
		CannonBallisticHalf,
		MortarShell,
		U_GrenadeShell,
		G_GrenadeShell,
		S_GrenadeShell,
		U_Grenade,
		G_Grenade,
		S_Grenade,
		Obstacle,
		Size,
	}

	// UnitsBySide keeps lists 0 and 1 only.
	public enum SIDE { UP = 0, DOWN = 1, NONE = 2 }

	// Columns of the Damage table: infantry, light, medium, heavy, then shells and obstacles.
	public enum UNIT_TYPE { I, L, M, H, S, O }

	// Rows of the Damage table: none, small arms, cannon, howitzer, anti-tank, rocket, explosive.
	public enum ATTACK_TYPE { N, G, C, H, E, R, X }

	// E units are elite: locked until bought with gems.
	public enum TIER { N, E }

	public enum NATION { NONE = 0, USA, GER, SOV }

	public enum BALLISTIC_ANGLE { QUARTER, HALF, FULL }

	// ON_DIE carries int[] { unit id, (int)side }.
	public enum MESSAGE_TYPE { ON_DIE }
}
