/*
 * Cannon shell that swaps in cannon hit and debris effects. On explosion it spawns the matching
 * effect, leaves a crater at its own position and plays its unit's death sound.
 */
using game;
using UnityEngine;

public class CannonProjectileController : GunProjectileController
{
	protected new void Awake()
	{
		_explodeParticle = Res.GetPrefab(Str.CannonHit);
		_debrisParticle = Res.GetPrefab(Str.CannonDebris);
		_trailRenderer = transform.Find("Tracer").gameObject.GetComponent<TrailRenderer>();
	}

	public override void OnExplode(BaseUnit target, d2.Vector hitPos, int hitHeight)
	{
		if(target != null)
		{
			MyPool.Instantiate(_explodeParticle, Util.ToVector3(hitPos, hitHeight), Quaternion.identity);
		}
		else
		{
			// 지면 충돌시 파편 파티클
			MyPool.Instantiate(_debrisParticle, Util.ToVector3(hitPos, 1), Quaternion.identity);
		}

		// The crater is left on both unit hits and ground hits.
		BombCraterController.Create(this.transform.position);
		SoundManager.Play(_unit.Uid, SoundManager.TYPE.DIE);
	}
}
