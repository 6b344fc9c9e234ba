using UnityEngine;
using game;

/// <summary>
/// View of a shell. Straight shells show their hit on OnExplode; arcing shells (BallisticUnit)
/// fly with altitude and show their landing on OnDie.
/// </summary>
public class GunProjectileController : UnitController
{
	protected GameObject _explodeParticle;
	protected GameObject _debrisParticle;
	protected TrailRenderer _trailRenderer;

	protected void Awake()
	{
		_explodeParticle = Res.GetPrefab(Str.GunHit);
		_debrisParticle = Res.GetPrefab(Str.GunDebris);
		_trailRenderer = transform.Find("Tracer").gameObject.GetComponent<TrailRenderer>();
	}

	public override void OnInit(BaseUnit unit, d2.Vector pos, int rotation, int altitude)
	{
		base.OnInit(unit, pos, rotation, altitude);
		// A reused shell must not draw a trail from where it last landed.
		if (_trailRenderer != null)
			_trailRenderer.Clear();
	}

	public override void OnAttack(int rotation, int turretRotation, int fireAngle, int fireCount)
	{
		// Arcing shells call this for their flight sound.
		SoundManager.Play(_unit.Uid, SoundManager.TYPE.FIRE);
	}

	public override void OnExplode(BaseUnit target, d2.Vector hitPos, int hitHeight)
	{
		if (target != null)
			MyPool.Instantiate(_explodeParticle, Util.ToVector3(hitPos, hitHeight), Quaternion.identity);
		else
			MyPool.Instantiate(_debrisParticle, Util.ToVector3(hitPos, 1), Quaternion.identity);
	}

	public override void OnDie(ATTACK_TYPE attackType)
	{
		if (!(_unit is BallisticUnit)) return;

		// Mortar and cannon shells land as howitzer blasts, grenades as small ones.
		UID uid = _unit.Uid;
		bool howitzer = uid == UID.MortarShell || uid == UID.CannonBallistic || uid == UID.CannonBallisticHalf;
		Vector3 pos = new Vector3(transform.position.x, 0.0f, transform.position.z);
		MyPool.Instantiate(Res.GetPrefab(howitzer ? Str.HowitzerDebris : Str.GrenadeDebris), pos, Quaternion.identity);
		BombCraterController.Create(pos);
		SoundManager.Play(uid, SoundManager.TYPE.DIE);
		if (howitzer)
			SceneSingleton<CameraShake>.Instance.ShakeSmall();
	}
}
