/*
 * Wraps a pooled smoke particle system attached to another object. Create parents it with a fixed
 * local offset and tilt, Play and Stop drive the particles, and Show and Hide move it up and down
 * rather than deactivating it.
 */
using UnityEngine;

public class BrownSmoke : MonoBehaviour
{
	ParticleSystem _brownSmokeParticle;

	public static GameObject Create(GameObject obj)
	{
		GameObject brownSmoke = MyPool.Instantiate(Res.GetPrefab(Str.BrownSmoke));
		brownSmoke.transform.SetParent(obj.transform);
		brownSmoke.transform.localPosition = new Vector3(0.0f, 0.0f, -0.5f);
		brownSmoke.transform.localRotation = Quaternion.Euler(200.0f, 0.0f, 0.0f);

		return brownSmoke;
	}
	void Awake () 
	{
		_brownSmokeParticle = GetComponent<ParticleSystem>();

	}

	public void Play()
	{
		_brownSmokeParticle.Play();
	}

	public void Stop()
	{
		_brownSmokeParticle.Stop();
	}

	//폭발이 끝나면 파괴되는게 아닌 기존 Pooling 오브젝트에 추가
	public void Release()
	{
		transform.SetParent(null);
		MyPool.Destroy(gameObject);
	}

	private void OnDisable()
	{
		CancelInvoke();
	}

	public void Show()
	{
		transform.localPosition = new Vector3(transform.localPosition.x, 0.0f, transform.localPosition.z);
	}

	public void Hide()
	{
		// Hide only drops local y to -1000, so the particles keep their state, and Show sets y
		// back to 0.
		transform.localPosition = new Vector3(transform.localPosition.x, -1000.0f, transform.localPosition.z);
	}
}
