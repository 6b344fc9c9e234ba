/*
 * Shows a ground crater decal that stays for a fixed time, then fades out and goes back to the
 * pool. Create takes a pooled instance, drops it to ground height and calls Init, which resets the
 * scale, color and timer. FixedUpdate then runs a delegate that switches from the waiting step to
 * the fading step.
 */
using UnityEngine;

public class BombCraterController : MonoBehaviour
{
	delegate void UPDATE_DLG();

	float _lifeTime;
	float _startTime;
	Vector3 _originalScale;

	const float LIFE_TIME   = 300.0f;
	const float FADE_OUT_TIME = 3.0f;

	SpriteRenderer _spriteRenderer;
	Color _orgColor;
	Color _transparentColor;

	UPDATE_DLG _update;

	void Awake()
	{
		var tr = transform.Find("SpriteRenderer");
		_spriteRenderer = tr.gameObject.GetComponent<SpriteRenderer>();
		// Opaque and fully transparent copies of the sprite's own RGB are the two ends of the fade
		// lerp.
		_orgColor = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 1.0f);
		_transparentColor = new Color(_spriteRenderer.color.r, _spriteRenderer.color.g, _spriteRenderer.color.b, 0.0f);
		Vector3 ang = tr.rotation.eulerAngles;
		tr.rotation = Quaternion.Euler(ang.x, Random.Range(0.0f, 360.0f), ang.z); 
	}

	public void Init(float scale = 1.0f)
	{
		_lifeTime = LIFE_TIME;
		_startTime = Time.time;
		_update = new UPDATE_DLG(UpdateLifeTime);
		// The size is a random value between 0.8 and 1.5 times scale, so the default 1.0 gives 0.8
		// to 1.5.
		float value = GetRandVal(scale);
		_originalScale = new Vector3(value, value, value);
		transform.localScale = _originalScale;
		_spriteRenderer.color = _orgColor;
	}

	void FixedUpdate() 
	{
		_update();
	}

	void UpdateLifeTime()
	{
		if((Time.time - _startTime) < _lifeTime)
		{
			return;
		}

		_update = new UPDATE_DLG(UpdateFadeOut);
		_startTime = Time.time;
	}

	void UpdateFadeOut()
	{
		if((Time.time - _startTime) > FADE_OUT_TIME)
		{
			MyPool.Destroy(gameObject);
			return;
		}

		// At 1.5 s into the fade the factor is 0.5, so alpha is 0.5; after 3 s the object is
		// pooled instead.
		_spriteRenderer.color = Color.Lerp(_orgColor, _transparentColor , (Time.time - _startTime) / FADE_OUT_TIME);
	}

	private float GetRandVal(float scale)
	{
		return Random.Range(scale * 0.8f, scale * 1.5f);
	}

	static public void Create(Vector3 pos)
	{
		GameObject craterObj = MyPool.Instantiate(Res.GetPrefab(Str.BombCrater), new Vector3(pos.x, 0, pos.z), Quaternion.identity);
		BombCraterController crater = craterObj.GetComponent<BombCraterController>();
		crater.Init();
	}
}
