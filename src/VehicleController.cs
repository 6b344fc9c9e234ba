/*
 * Drives a vehicle unit's effects and sound from the lifecycle calls of its UnitController base.
 * OnInit picks muzzle and death prefabs by attack type, prepares optional thrown debris and
 * creates a stopped dust emitter. OnAttack spawns the flash, recoil and fire sound; OnDie spawns
 * the explosion, fire, debris, crater and shake, then releases the dust emitter. OnSetState starts
 * or stops the move sound and dust by state.
 */
using UnityEngine;
using d2;
using game;

public class VehicleController : UnitController
{
	public GameObject _throwObject;
	public bool _fireSoundEveryTime;

	protected GameObject _fireParticle;
	protected GameObject _dieParticle;	
	protected Transform _firePoint;	
	protected DeadObject _deadObj;
	protected Rebounder _rebounder;
	protected BrownSmoke _brownSmoke;

	protected void Awake()
	{
		SetAllRenderers();
		_firePoint = transform.Find("FirePoint");
		_rebounder = GetComponent<Rebounder>();
	}

	public override void OnInit(BaseUnit unit, Vector pos, int rotation, int altitude)
	{
		base.OnInit(unit, pos, rotation, altitude);
		
		if (_unit.AttackType == ATTACK_TYPE.C)
		{
			_fireParticle = Res.GetPrefab(Str.CannonHeavyShot);
		}
		else if (_unit.AttackType == ATTACK_TYPE.E)
		{
			// A single-shot E volley (MultiFireSize 1) uses the heavy cannon flash, larger volleys
			// the rocket flash; attack types other than C, E and G leave _fireParticle unset.
			if (_unit.MultiFireSize == 1)
				_fireParticle = Res.GetPrefab(Str.CannonHeavyShot);
			else
				_fireParticle = Res.GetPrefab(Str.RocketShot);
		}
		else if (_unit.AttackType == ATTACK_TYPE.G)
		{
			_fireParticle = Res.GetPrefab(Str.GunShotMulti);
		}
		_dieParticle = Res.GetPrefab(Str.VehicleExplosion);

		if (_throwObject != null)
		{
			// The DeadObject is built once; later OnInit calls only re-initialize it.
			if (_deadObj == null)
			{
				_deadObj = new DeadObject();
				_deadObj.Awake(_throwObject);
			}
			_deadObj.OnInit();
		}

		_brownSmoke = BrownSmoke.Create(gameObject).GetComponent<BrownSmoke>();
		// Dust starts stopped; OnSetState plays it only while moving.
		_brownSmoke.Stop();
	}

	public override void OnAttack(int rotation, int turretRotation, int  fireAngle, int fireCount)
	{
		base.OnAttack(rotation, turretRotation, fireAngle, fireCount);

		if (_unit.AttackType == ATTACK_TYPE.C || _unit.AttackType == ATTACK_TYPE.E)
		{
			MyPool.Instantiate(_fireParticle, _firePoint.position, _firePoint.rotation);
		}
		else if (_unit.AttackType == ATTACK_TYPE.G)
		{
			// G attacks spawn the flash only for the shot with fireCount 0.
			if (fireCount == 0)
				MyPool.Instantiate(_fireParticle, _firePoint.position, _firePoint.rotation);
		}

		if (_rebounder != null)
			_rebounder.StartRebound();

		// Without _fireSoundEveryTime, a volley of three shots plays the fire sound once, on
		// fireCount 0.
		if (fireCount == 0 || _fireSoundEveryTime)
		{
			SoundManager.Play(_unit.Uid, SoundManager.TYPE.FIRE);
		}
	}

	public override void OnDie(ATTACK_TYPE attackType)
	{
		base.OnDie(attackType);

		MyPool.Instantiate(_dieParticle, transform.position, transform.rotation);
		MyPool.Instantiate(Res.GetPrefab(Str.VehicleFire), transform.position, Quaternion.identity);

		Hide();
		// _deadObj exists only when _throwObject was set at OnInit.
		if (_throwObject != null)
			_deadObj.OnDie(transform.position, _unit.Id);

		if (!string.IsNullOrEmpty(_ragdoll))
			RagDollController.Spawn(gameObject, _unit.Id, _ragdoll);

		BombCraterController.Create(transform.position);

		SoundManager.Play(_unit.Uid, SoundManager.TYPE.DIE);

		SceneSingleton<CameraShake>.Instance.ShakeTiny();
		_brownSmoke.Release();
		// Nulling lets the null checks in OnSetState skip the released emitter.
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

	public override void OnSetState(BaseUnit.STATE state)
	{		
		switch(state)
		{
		case BaseUnit.STATE.MOVE:
		case BaseUnit.STATE.MOVE_FORCE:
		case BaseUnit.STATE.MOVE_ATTACK:
		case BaseUnit.STATE.MOVE_TARGET:
			// All four move states share one singleton move sound keyed by the unit Id.
			SoundManager.PlaySingleton(_unit.Uid, SoundManager.TYPE.MOVE, _unit.Id);
			if (_brownSmoke != null)
				_brownSmoke.Play();
			break;
		default:
			SoundManager.StopSingleton(_unit.Uid, SoundManager.TYPE.MOVE, _unit.Id);
			if (_brownSmoke != null)
				_brownSmoke.Stop();
			break;
		}
	}	
}
