/*
 * Drives the visuals and sound of a turret vehicle from game-logic callbacks. OnInit picks the
 * muzzle effect by attack type and prepares the optional thrown wreck part and a stopped smoke
 * effect. OnRotate and OnAttack aim the body and turret, and OnAttack also spawns the muzzle
 * effect, the recoil and the fire sound. OnSetState toggles the move sound and smoke, and OnDie
 * spawns the destruction effects and releases the smoke. OnInit must run before the other
 * callbacks, which read the unit and the objects it sets up.
 */
using UnityEngine;


public class VehicleTurretController : UnitController 
{
	public GameObject _turretObj = null;
	public GameObject _throwObject;
	public bool _fireSoundEveryTime = false;
	protected Transform _turret = null;
	protected GameObject _fireParticle = null;
	protected GameObject _dieParticle = null;
	protected Transform _firePoint = null;
	protected DeadObject _deadObj = null;
	protected Rebounder _rebounder = null;
	protected BrownSmoke _brownSmoke = null;

	protected void Awake()
	{
		SetAllRenderers();

		_turret = _turretObj.transform;
		// The muzzle point is a child named FirePoint under the turret object; the Rebounder may
		// be absent, and OnAttack checks for that.
		_firePoint = _turretObj.transform.Find("FirePoint");
		_rebounder = GetComponent<Rebounder>();
	}
	
	public override void OnInit(game.BaseUnit unit, d2.Vector pos, int rotation, int altitude)
	{
		base.OnInit(unit, pos, rotation, altitude);

		// C and E get a cannon shot, light for the three listed units and heavy for the rest, and
		// G gets a gun shot. Any other type leaves _fireParticle as it was, and OnAttack does not
		// spawn it for those types.
		if (_unit.AttackType == game.ATTACK_TYPE.C || _unit.AttackType == game.ATTACK_TYPE.E)
		{
			if (unit.Uid == game.UID.U_GreyHound 
				|| unit.Uid == game.UID.G_Puma
				|| unit.Uid == game.UID.G_Sdkfz222 )
			{
				_fireParticle = Res.GetPrefab(Str.CannonShot);
			}
			else
			{
				_fireParticle = Res.GetPrefab(Str.CannonHeavyShot);
			}
		}
		else if (_unit.AttackType == game.ATTACK_TYPE.G)
		{
			_fireParticle = Res.GetPrefab(Str.GunShot);
		}

		_dieParticle = Res.GetPrefab(Str.VehicleExplosion);
		
		if (_throwObject != null)
		{
			// The DeadObject is built once per component and re-initialised on every OnInit, so a
			// reused controller keeps a single instance.
			if (_deadObj == null)
			{
				_deadObj = new DeadObject();
				_deadObj.Awake(_throwObject);
			}
			_deadObj.OnInit();
		}

		// Smoke starts stopped and plays only while OnSetState reports a moving state.
		_brownSmoke = BrownSmoke.Create(gameObject).GetComponent<BrownSmoke>();
		_brownSmoke.Stop();
	}	

	public override void OnRotate(int rotation, int turretRotation)
	{			
		SetRotation(rotation, turretRotation);
	}

	public override void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount)
	{
		SetRotation(rotation, turretRotation);

		if (_unit.AttackType == game.ATTACK_TYPE.C
			|| _unit.AttackType == game.ATTACK_TYPE.E
			|| _unit.AttackType == game.ATTACK_TYPE.G )
		{
			MyPool.Instantiate(_fireParticle, _firePoint.position, _firePoint.rotation);
		}
		
		if (_rebounder != null)
		{
			_rebounder.StartRebound();
		}
		
		// The fire sound plays when fireCount is 0, or on every shot when _fireSoundEveryTime is
		// set.
		if (fireCount == 0 || _fireSoundEveryTime)
		{
			SoundManager.Play(_unit.Uid, SoundManager.TYPE.FIRE, null);
		}
	}

	public override void OnDie(game.ATTACK_TYPE attackType)
	{
		base.OnDie(attackType);

		MyPool.Instantiate(_dieParticle, transform.position, transform.rotation);
		MyPool.Instantiate(Res.GetPrefab(Str.VehicleFire), transform.position, Quaternion.identity);
		Hide();
		if (_throwObject != null)
		{
			// _deadObj exists here only if OnInit ran while _throwObject was set.
			_deadObj.OnDie(transform.position, _unit.Id);
		}
		if (!string.IsNullOrEmpty(_ragdoll))
		{
			RagDollController.Spawn(gameObject, _unit.Id, _ragdoll);
		}
		BombCraterController.Create(transform.position);
		SoundManager.Play(_unit.Uid, SoundManager.TYPE.DIE, null);
		SceneSingleton<CameraShake>.Instance.ShakeTiny();

		// Clearing the reference makes later OnSetState calls skip the smoke that was just
		// released.
		_brownSmoke.Release();
		_brownSmoke = null;
	}

	public override void OnDestroyUnit()
	{
		base.OnDestroyUnit();

		if (_throwObject != null)
		{
			_deadObj.OnDestroyUnit();
		}
	}

	public override void OnSetState(game.BaseUnit.STATE state)
	{
		switch (state)
		{
		case game.BaseUnit.STATE.MOVE:
		case game.BaseUnit.STATE.MOVE_FORCE:
		case game.BaseUnit.STATE.MOVE_ATTACK:
		case game.BaseUnit.STATE.MOVE_TARGET:
			SoundManager.PlaySingleton(_unit.Uid, SoundManager.TYPE.MOVE, _unit.Id);
			if (_brownSmoke != null)
			{
				_brownSmoke.Play();
			}
			break;
		default:			
			SoundManager.StopSingleton(_unit.Uid, SoundManager.TYPE.MOVE, _unit.Id);
			if (_brownSmoke != null)
			{
				_brownSmoke.Stop();
			}
			break;
		}
	}

	protected void SetRotation(int rotation, int turretRotation)
	{
		// Both are set as world rotations from integer angles that Util.ToQuaternion converts.
		_turret.rotation = Util.ToQuaternion(turretRotation);
		transform.rotation = Util.ToQuaternion(rotation);
	}

	protected bool CheckFireEffect()
	{
		// This is the same C or E test that OnInit uses to choose a cannon shot.
		return (_unit.AttackType == game.ATTACK_TYPE.C || _unit.AttackType == game.ATTACK_TYPE.E);
	}
}
