/*
 * Holds per-unit stat data and turns it into damage numbers for combat. Props carries one unit
 * type's fixed stats. Damage reads a Props once, multiplies its attack value by a factor looked up
 * from its attack type and each target unit type, and caches the result per UID. Util maps a UID's
 * name prefix to a nation, and CreateUnitRequest bundles what is needed to spawn one unit.
 */
using System;
using System.Collections.Generic;
using d2;
/////////////////////////////////////////////////////////////////
// { game object
namespace game
{
	// -------------
	// 유닛의 속성
	// -------------
	public class Props
	{
		public Props() {}
		/// <summary>
		/// Takes every stat positionally and stores each argument in the field of the same name, so
		/// the argument order must match exactly when adding a stat.
		/// </summary>
		public Props( UID uid, UNIT_TYPE type, ATTACK_TYPE attackType, int width, int hp, int damage, int speed,
			int rotateSpeed, int minRange, int maxRange, int attackCoolFrame, int attackStartFrame,
			int multiFireCoolFrame, int multiFireSize, int destroyDelayFrame, int radius, int coin, int weight,
			int firePosX, int firePosY, int firePosHeight, int muzzleVelocity, int scatter, int accuracy,
			bool turret, bool physics, UID deploy, UID arm2uid, int arm2count, TIER tier,
			int criticalRatio, int criticalDamage, int gem, NATION nation )
		{
			_uid = uid;
			_type = type;
			_attackType = attackType;
			_width = width;
			_hp = hp;
			_damage = damage;
			_speed = speed;
			_rotateSpeed = rotateSpeed;
			_minRange = minRange;
			_maxRange = maxRange;
			_attackCoolFrame = attackCoolFrame;
			_attackStartFrame = attackStartFrame;
			_multiFireCoolFrame = multiFireCoolFrame;
			_multiFireSize = multiFireSize;
			_destroyDelayFrame = destroyDelayFrame;
			_radius = radius;
			_coin = coin;
			_weight = weight;
			_firePosX = firePosX;
			_firePosY = firePosY;
			_firePosHeight = firePosHeight;
			_muzzleVelocity = muzzleVelocity;
			_scatter = scatter;
			_accuracy = accuracy;
			_turret = turret;
			_physics = physics;
			_deploy = deploy;
			_arm2uid  = arm2uid;
			_arm2count = arm2count;
			_tier = tier;
			_criticalRatio = criticalRatio;
			_criticalDamage = criticalDamage;
			_gem = gem;
			_nation = nation;
		}
		public string Name {
			get {
				// The unit's display name is the UID's enum name, for example the same text that
				// GetNation checks for a prefix.
				return( _uid.ToString() );
			}
		}
		// 내용 복사
		public void Copy(Props rhs)
		{
			// Field-by-field assignment of all stats, so a new field added to Props must also be
			// added here or copies will keep the old value.
			_uid = rhs._uid;
			_type = rhs._type;
			_attackType = rhs._attackType;
			_width = rhs._width;
			_hp = rhs._hp;
			_damage = rhs._damage;
			_speed = rhs._speed;
			_rotateSpeed = rhs._rotateSpeed;
			_minRange = rhs._minRange;
			_maxRange = rhs._maxRange;
			_attackCoolFrame = rhs._attackCoolFrame;
			_attackStartFrame = rhs._attackStartFrame;
			_multiFireCoolFrame = rhs._multiFireCoolFrame;
			_multiFireSize = rhs._multiFireSize;
			_destroyDelayFrame = rhs._destroyDelayFrame;
			_radius = rhs._radius;
			_coin = rhs._coin;
			_weight = rhs._weight;
			_firePosX = rhs._firePosX;
			_firePosY = rhs._firePosY;
			_firePosHeight = rhs._firePosHeight;
			_muzzleVelocity = rhs._muzzleVelocity;
			_scatter = rhs._scatter;
			_accuracy = rhs._accuracy;
			_turret = rhs._turret;
			_physics = rhs._physics;
			_deploy = rhs._deploy;
			_arm2uid  = rhs._arm2uid;
			_arm2count = rhs._arm2count;
			_tier = rhs._tier;
			_criticalRatio = rhs._criticalRatio;
			_criticalDamage = rhs._criticalDamage;
			_gem = rhs._gem;
			_nation = rhs._nation;
		}

		// -----<member>-----
		public UID			_uid;
		public UNIT_TYPE	_type;			// 유닛 타입(방어/경전차...)
		public ATTACK_TYPE	_attackType;	// 공격 타입( 철갑, 대전차탄 등등 )
		public int			_width;			// 유닛 폭(pixel)
		public int			_hp;			// 최대체력
		public int			_damage;		// 공격력
		public int			_speed;			// 이동 속도
		public int			_rotateSpeed;	// 회전속도
		public int			_minRange;		// 사거리 최소
		public int			_maxRange;		// 사거리 최대
		public int			_attackCoolFrame;	// 공격쿨타임(frame)
		public int			_attackStartFrame;	// 조준쿨타임다.(frame)
		public int			_multiFireCoolFrame;// 다발발사 쿨타임(frame)
		public int			_multiFireSize;		// 몇발을 쏠것인지(1:단발)
		public int			_destroyDelayFrame;	// 폭발유지시간(frame)
		public int			_radius;		// 피격원이 들어갈 원
		public int			_coin;			// 생산 가격

		public int			_weight;		// 무게
		public int			_firePosX;
		public int			_firePosY;
		public int			_firePosHeight;	// 총알 발사 지점
		public int			_muzzleVelocity;	// 포구속도(m/s)
		public int			_scatter;		// 분산도
		public int			_accuracy;		// 명중률
		public bool			_turret;		// 터렛 여부
		public bool			_physics;		// 관성에 따라 움직일지 여부
		public UID			_deploy;		// 설치 유닛
		public UID			_arm2uid;		// armament추가( 설치 유닛의 무장 )
		public int			_arm2count;		// arm을 몇개 장착할지
		public TIER			_tier;			// 유닛의 Tier
		public NATION		_nation;		// 국가
		public int			_criticalRatio;
		public int			_criticalDamage;
		public int			_gem;
	}

	public static class Util
	{
		/// <summary>
		/// Works only from the UID's name and ignores any Props._nation value. A UID named "G_..."
		/// gives GER, "U_..." gives USA, "S_..." gives SOV, and any other name gives NONE.
		/// </summary>
		public static NATION GetNation( UID uid )
		{
			string sUid = uid.ToString();
			if( sUid.StartsWith("G_") )
				return NATION.GER;
			if( sUid.StartsWith("U_") )
				return NATION.USA;
			if( sUid.StartsWith("S_") )
				return NATION.SOV;
			return NATION.NONE;
		}
	}

	public class Damage
	{
		// ----<static>----
		private static int UNIT_SIZE = Enum.GetNames(typeof(UNIT_TYPE)).Length;
		// damage_multi_map[ ATTACK_TYPE ][ UNIT_TYPE ]
		private static double[,] _multiMap = new double[,]
		{
			{  0, 0  ,   0,   0,   0,   0 },
			{  1, 0.5,  0.1, 0.1,   0,   0 },
			{  1,   1,    1,   1,   0,   0 },
			{  1, 0.7,  0.5, 0.5,   0,   0 },
			{  1, 0.7,  0.5,   5,   0,   0 },
			{  1, 0.7,  0.5, 0.5,   0,   0 },
			{ 10, 0.5,  0.2, 0.2,   0,   0 },
		};

		// <static> 자신이 때리는 공격력 얻기(단 아군을 때리는지는 알 수 없음)
		public static int GetDamage( Props props, UNIT_TYPE hitterType )
		{
			// Multiplies by the factor at row attack type and column target type, then truncates
			// toward zero. With _damage 100 and factor 0.5 the result is 50; with factor 0.1 it is
			// 10.
			return ((int)(props._damage * _multiMap[(int)props._attackType, (int)hitterType]));
		}

		/// <summary>
		/// One shared Damage per UID for the whole program, filled lazily by GetDamageObj.
		/// </summary>
		private static Dictionary<UID,Damage>	_damageMap = new Dictionary<UID,Damage>();
		public static Damage GetDamageObj( Props attackerProps )
		{
			// The first Props seen for a UID fixes its Damage; later calls with other Props for
			// the same UID get the cached object unchanged.
			if( ! _damageMap.ContainsKey( attackerProps._uid ) ) {
				_damageMap.Add( attackerProps._uid, new Damage(attackerProps) );
			}
			return( _damageMap[attackerProps._uid] );
		}

		// ----<member>----
		private ATTACK_TYPE	_attackType;
		/// <summary>
		/// Precomputed damage against each unit type, indexed by the UNIT_TYPE value.
		/// </summary>
		private int[]		_damages;
		private int         _criticalRatio;
		private int         _criticalDamage;

		public Damage( Props props )
		{
			Set( props );
		}
		// Props에서 읽었기 때문에 한번 셋팅하고 나면 변경되지 않는다.
		public void Set( Props props )
		{
			_attackType = props._attackType; // 나의 공격 타입
			// A new array is built on each Set, so calling Set again replaces every entry instead
			// of merging.
			_damages = new int[UNIT_SIZE];
			// Each UNIT_TYPE index from 0 to UNIT_SIZE-1 reads one column of the multiplier table.
			for (int i = 0; i < UNIT_SIZE; i++) {
				_damages[i] = GetDamage(props, (UNIT_TYPE)i);
			}

			_criticalRatio = props._criticalRatio;
			_criticalDamage = props._criticalDamage;
		}
		// <public> 실제 피해량 얻기
		public int Calc( BaseUnit hitter, out bool critical )
		{
			// A zero ratio skips the random roll entirely, so such attackers never crit.
			if( _criticalRatio != 0 ) {
				// A critical happens when the roll from Rand.Next(100) is at most _criticalRatio.
				if( Rand.Next( 100 ) <= _criticalRatio ) {
					critical = true;
					// _criticalDamage is a percentage of the base value, and integer division
					// truncates. A base of 50 with _criticalDamage 150 gives 75.
					return ( _damages[(int)hitter.Type]*_criticalDamage/100 );
				}
			}
			critical = false;
			// The table is indexed by the hit unit's Type, so the result depends on what is
			// struck, not on the attacker's current state.
			return( _damages[(int)hitter.Type] );
		}
		// <public>
		public ATTACK_TYPE	AttackType {
			get {
				return (_attackType);
			}
		}
	}


	public struct CreateUnitRequest
	{
		public UID		_uid;
		public SIDE		_side;
		/// <summary>
		/// Props is a class, so this stores a reference and the request shares the caller's Props
		/// object.
		/// </summary>
		public Props	_props;
		public Vector	_pos;
		public CreateUnitRequest( UID uid, SIDE side, Props props, Vector pos ) {
			_uid = uid;
			_side = side;
			_props = props;
			// Builds a new Vector from pos rather than storing the argument itself.
			_pos = new Vector(pos);
		}
	}
}

// } game object
/////////////////////////////////////////////////////////////////
