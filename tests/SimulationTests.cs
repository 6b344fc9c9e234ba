using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using d2;
using game;

public class SimulationTests
{
	// A bare d2 unit that shows the blockers its last move recorded.
	class Box : d2.Unit
	{
		/// <summary>
		/// Static, so it holds what the most recent move of any unit recorded.
		/// </summary>
		public static List<d2.Unit> Collided { get { return _collided; } }

		public static Box Make(int id, int x, int y, int width, int weight, int rotation = 9000)
		{
			Box box = new Box();
			box._weight = weight;
			// The width is given for both sides, so every box is square.
			box.Initialize(id, 1, new d2.Vector(x, y), rotation, width, width, true);
			return box;
		}
	}

	// Records what a unit tells its view.
	class View : IUnitView
	{
		public List<int> Altitudes = new List<int>();
		public bool Exploded, Died;
		public BaseUnit Unit, Target;
		public d2.Vector HitPos;

		public void OnInit(BaseUnit unit, d2.Vector pos, int rotation, int altitude) { Unit = unit; }
		public void OnSetState(BaseUnit.STATE state) { }
		public void OnMove(d2.Vector pos, int altitude) { Altitudes.Add(altitude); }
		public void OnStop(d2.Vector pos) { }
		public void OnRotate(int rotation, int turretRotation) { }
		public void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount) { }
		public void OnExplode(BaseUnit target, d2.Vector hitPos, int hitHeight) { Exploded = true; Target = target; HitPos = new d2.Vector(hitPos); }
		public void OnDie(ATTACK_TYPE attackType) { Died = true; }
		public void OnDestroyUnit() { }
	}

	class Deaths : IReceiver
	{
		public string Log = "";
		public void OnMessage(MESSAGE_TYPE type, object obj) { Log += GameLogic.Frame + ":" + ((int[])obj)[0] + " "; }
	}

	static View Rifle(int id, SIDE side, int x, int y)
	{
		View view = new View();
		BaseUnit unit = new BaseUnit();
		unit.Init(id, new d2.Vector(x, y), side, Stat.Get(UID.G_Rifle), view);
		unit.PostInit();
		GameLogic.GetUnitList(side).Add(unit);
		return view;
	}

	// A DOWN side shell from (0, 0) whose damage kills any rifle it hits.
	static View Shell(BaseUnit shell, UID uid, int destX, bool immediate = false, BALLISTIC_ANGLE angle = BALLISTIC_ANGLE.QUARTER)
	{
		BallisticProps props = new BallisticProps();
		// 1000 damage of type H is more than a rifle survives.
		props.Init(uid, new Damage(new Props { _damage = 1000, _attackType = ATTACK_TYPE.H }), 100, 200, 0,
			new d2.Vector(destX, 1000), immediate, angle);
		View view = new View();
		shell.Init(99, new d2.Vector(0, 0), SIDE.DOWN, props, view);
		shell.PostInit();
		return view;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			GameLogic.Update();
	}

	static void NewMatch()
	{
		Stat.Init();
		// Stat.Init comes first so the match sees loaded stats.
		GameLogic.Init(1);
	}

	[Fact]
	public void HeavierUnitBlocksFlushAndIsRecorded()
	{
		d2.Physics.Init();
		Box light = Box.Make(1, 0, 0, 100, 1);
		Box heavy = Box.Make(2, 0, 150, 100, 5);
		// One step into a unit it did not touch before is tested with the box at its new place.
		light.Move(new d2.Vector(0, 60));
		Assert.Equal(50, light._pos._y);
		for (int i = 0; i < 5; i++)
			light.Move(new d2.Vector(0, 20));
		// The heavier box never gives way, so further steps add nothing.
		Assert.Equal(50, light._pos._y);
		Assert.Equal(150, heavy._pos._y);
		Assert.Contains(heavy, Box.Collided);
	}

	[Fact]
	public void LighterUnitIsPushedAside()
	{
		d2.Physics.Init();
		Box heavy = Box.Make(1, 0, 0, 100, 5);
		Box light = Box.Make(2, 10, 150, 100, 1);
		// From the first step that meets it, each step pushes it flush ahead and slides it by 2.
		for (int i = 0; i < 6; i++)
			heavy.Move(new d2.Vector(0, 20));
		Assert.Equal(120, heavy._pos._y);
		Assert.Equal(220, light._pos._y);
		Assert.Equal(18, light._pos._x);
		// A push is no block, so nothing is recorded.
		Assert.Empty(Box.Collided);
	}

	[Fact]
	public void InitOverlapSlidesApart()
	{
		d2.Physics.Init();
		Box.Make(1, 0, 0, 100, 1);
		// Placed 10 above an equal box, it moves to flush at 100.
		Assert.Equal(100, Box.Make(2, 0, 10, 100, 1)._pos._y);
	}

	[Fact]
	public void MovingAcrossCellBoundaryRebins()
	{
		d2.Physics.Init();
		Box box = Box.Make(1, 390, 0, 60, 1, 0);
		Cell old = box.getCell();
		// From x 390 to 410 the box crosses a cell edge.
		box.Move(new d2.Vector(20, 0));
		Assert.NotSame(old, box.getCell());
		Assert.Same(Grid.GetCell(box._pos), box.getCell());
		Assert.DoesNotContain(box, old._units);
		Assert.Contains(box, box.getCell()._units);
	}

	[Fact]
	public void DamageTableByAttackAndUnitType()
	{
		Props props = new Props { _damage = 15, _attackType = ATTACK_TYPE.G };
		Assert.Equal(15, Damage.GetDamage(props, UNIT_TYPE.I));
		// 7 is 15 halved with the fraction dropped.
		Assert.Equal(7, Damage.GetDamage(props, UNIT_TYPE.L));
		Assert.Equal(1, Damage.GetDamage(props, UNIT_TYPE.H));
		Assert.Equal(0, Damage.GetDamage(props, UNIT_TYPE.S));
		props._attackType = ATTACK_TYPE.E;
		// Type E on H gives five times the damage, 75.
		Assert.Equal(75, Damage.GetDamage(props, UNIT_TYPE.H));
	}

	[Fact]
	public void CriticalHitScalesDamage()
	{
		NewMatch();
		BaseUnit rifle = new BaseUnit();
		rifle.Init(1, new d2.Vector(0, 0), SIDE.UP, Stat.Get(UID.G_Rifle), new View());
		bool critical;
		Damage damage = new Damage(new Props { _damage = 40, _attackType = ATTACK_TYPE.C, _criticalRatio = 100, _criticalDamage = 150 });
		// A ratio of 100 always crits: 40 x 150 / 100 = 60.
		Assert.Equal(60, damage.Calc(rifle, out critical));
		Assert.True(critical);
	}

	[Theory]
	[InlineData(BALLISTIC_ANGLE.QUARTER, 125)]
	[InlineData(BALLISTIC_ANGLE.HALF, 250)]
	[InlineData(BALLISTIC_ANGLE.FULL, 500)]
	public void BallisticArcPeaksByAngle(BALLISTIC_ANGLE angle, int peak)
	{
		NewMatch();
		View view = Shell(new BallisticUnit(), UID.MortarShell, 0, false, angle);
		Frames(9);
		// From (0, 0) to (0, 1000) the peak is 1/8, 1/4 or 1/2 of the 1000 distance, and the shell
		// lands on frame 10.
		Assert.Equal(peak, view.Altitudes.Max());
		Assert.False(view.Died);
		Frames(1);
		Assert.True(view.Died);
	}

	[Fact]
	public void ImmediateBallisticExplodesOnItsFirstFrame()
	{
		NewMatch();
		View enemy = Rifle(1, SIDE.UP, 0, 1000);
		View shell = Shell(new BallisticUnit(), UID.MortarShell, 0, true);
		Frames(1);
		Assert.True(shell.Died);
		Assert.True(enemy.Died);
		// It never moves, so no altitude is reported.
		Assert.Empty(shell.Altitudes);
	}

	[Fact]
	public void SplashHitsOnlyTheOtherSideWithinRadius()
	{
		NewMatch();
		View enemy = Rifle(1, SIDE.UP, 0, 1150);
		View friend = Rifle(2, SIDE.DOWN, 100, 1000);
		View far = Rifle(3, SIDE.UP, 0, 1300);
		Shell(new BallisticUnit(), UID.MortarShell, 0);
		Frames(10);
		// The enemy 150 from the landing point dies; one 300 away lives, and a friend 100 away is
		// spared.
		Assert.True(enemy.Died);
		Assert.False(friend.Died);
		Assert.False(far.Died);
		Assert.Equal(1, GameLogic.GetUnitCount(SIDE.UP));
	}

	[Fact]
	public void StraightShellHitsFirstEnemyPastFriends()
	{
		NewMatch();
		View friend = Rifle(1, SIDE.DOWN, 0, 500);
		View enemy = Rifle(2, SIDE.UP, 0, 1000);
		View shell = Shell(new ProjectileUnit(), UID.GunProjectile, 0);
		Frames(10);
		Assert.True(shell.Exploded);
		Assert.Same(enemy.Unit, shell.Target);
		Assert.True(enemy.Died);
		// The friend on the path at 500 is passed over.
		Assert.False(friend.Died);
	}

	[Fact]
	public void StraightShellMissLandsAtItsPoint()
	{
		NewMatch();
		View enemy = Rifle(1, SIDE.UP, 0, 1000);
		View shell = Shell(new ProjectileUnit(), UID.GunProjectile, 300);
		Frames(9);
		Assert.False(shell.Exploded);
		Frames(2);
		Assert.True(shell.Exploded);
		Assert.Null(shell.Target);
		// A miss still explodes at its destination, with no target.
		Assert.True(shell.HitPos.Equal(new d2.Vector(300, 1000)));
		Assert.False(enemy.Died);
	}

	static string Fight(int seed)
	{
		GameLogic.Init(seed);
		Deaths deaths = new Deaths();
		GameLogic.AddReceiver(MESSAGE_TYPE.ON_DIE, deaths);
		UID[] down = { UID.U_Sherman, UID.U_Mortar, UID.G_Rifle, UID.G_Rifle };
		UID[] up = { UID.G_Pak40, UID.G_Sdkfz222, UID.G_Rifle, UID.S_Rifle };
		for (int i = 0; i < 4; i++)
		{
			// The sides face each other at x -600, -200, 200 and 600, DOWN at y -2000 and UP at
			// 2000.
			GameLogic.EnqueueCreateUnit(down[i], SIDE.DOWN, Stat.Get(down[i]), new d2.Vector(i * 400 - 600, -2000));
			GameLogic.EnqueueCreateUnit(up[i], SIDE.UP, Stat.Get(up[i]), new d2.Vector(600 - i * 400, 2000));
		}
		GameLogic.ProcessCreateUnitReqs();
		Assert.Equal(4, GameLogic.GetUnitCount(SIDE.UP));
		GameLogic.Start(new[] { BaseUnit.STATE.MOVE, BaseUnit.STATE.STOP_ONLY });
		while (GameLogic.Frame < 3000 && GameLogic.GetUnitCount(SIDE.UP) > 0 && GameLogic.GetUnitCount(SIDE.DOWN) > 0)
			GameLogic.Update();
		// The product is zero only when one side is wiped out before frame 3000.
		Assert.Equal(0, GameLogic.GetUnitCount(SIDE.UP) * GameLogic.GetUnitCount(SIDE.DOWN));
		return deaths.Log;
	}

	[Fact]
	public void ArmiesFightToZeroTheSameWayFromTheSameSeed()
	{
		Host.Boot();
		Initializer.Awake();
		Initializer.Init();
		new GameObject("Main Camera").AddComponent<CameraShake>();
		string first = Fight(3);
		// The log holds frame and id of each death, so the same seed must give the same order.
		Assert.Equal(first, Fight(3));
		Assert.NotEqual("", first);
	}
}
