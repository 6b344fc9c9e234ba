using UnityEngine;

//파티클 오브젝트 풀에서 수동 Release 안되면 강제로 재활용
public class AutoRelease : MonoBehaviour
{
	delegate void FIXED_UPDATE_DLG();

	private ParticleSystem _particleSystem;
	private FIXED_UPDATE_DLG _fixedUpdate;
	//현재 폭발하면서 Release 되는 오브젝트는 기존 Pooling과 같음
	//진해중인 Particle의 Release 시간을 정할수있음. -1 사용시에는 isStopped == true 일경우에만 Release처리 -1경우 정확하게 Release True되면 재활용
	public float _releaseDelay = -1.0f;

	private void OnEnable()
	{
		_particleSystem = gameObject.GetComponent<ParticleSystem>();
		// A positive delay always recycles on a timer; with no ParticleSystem and no positive
		// delay the object is recycled after a fixed 1 second.
		if(_releaseDelay > 0.0f)
		{
			Invoke("Release", _releaseDelay);
		}
		else if(_particleSystem == null)
		{
			Invoke("Release", 1.0f);
		}

		// Only with a negative delay and a ParticleSystem is the stopped state polled; a delay of
		// exactly 0 with a ParticleSystem is never released here.
		if(_releaseDelay < 0.0f && _particleSystem != null)
		{
			_fixedUpdate = new FIXED_UPDATE_DLG(FixedUpdateCheck);
		}
		else
		{
			_fixedUpdate = new FIXED_UPDATE_DLG(FixedUpdateEmpty);
		}
	}

	private void FixedUpdate()
	{
		_fixedUpdate();
	}

	private void FixedUpdateEmpty()
	{
	}

	private void FixedUpdateCheck()
	{
		if(_particleSystem.isStopped == true)
		{
			Release();
		}
	}

	//폭발이 끝나면 파괴되는게 아닌 기존 Pooling 오브젝트에 추가
	private void Release()
	{
		// Detaches first so the pooled object does not stay under a parent that may be destroyed
		// or moved later.
		transform.SetParent(null);
		MyPool.Destroy(gameObject);
	}

	private void OnDisable()
	{
		// Disabling by the pool drops the pending timed Release, so a reused object does not get
		// released early by its previous life.
		CancelInvoke();
	}
}
