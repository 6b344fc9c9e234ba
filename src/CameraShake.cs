/*
 * Shakes the camera sideways on a sine wave that dies down. Each Shake variant sets a start time,
 * a cycle count and an amplitude, and FixedUpdate uses them up, keeping z and pinning x and y to
 * zero when idle. Calling any variant during a shake restarts it.
 */
using UnityEngine;

public class CameraShake : SceneSingleton<CameraShake>
{
	private Vector3 _temp = default(Vector3);
	const float _startingShakeDistance = 0.8f;
	const float _decreasePercentage = 0.5f;
	const float _shakeSpeed = 50.0f;
	const int _numberOfShakes = 10;

	const float _startingShakeDistanceSmall = 0.6f;
	const int _numberOfShakesSmall = 6;

	const float _startingShakeDistanceTiny = 0.1f;
	const int _numberOfShakesTiny = 2;

	private Transform _transform;
	private float _hitTime;
	private int _shake;
	private float _shakeDistance;

	void Start()
	{
		_transform = transform;
	}
	
	void FixedUpdate()
	{
		if (_shake > 0)
		{
			// The angle grows by 50 radians per second, so one full cycle takes about 0.126 s.
			float angle = (Time.fixedTime-_hitTime)*_shakeSpeed;
			_temp.Set (Mathf.Sin(angle)*_shakeDistance, 0, _transform.localPosition.z);
			transform.localPosition = _temp;
			if (angle > (Mathf.PI*2.0f))
			{
				_hitTime = Time.fixedTime;
				// Each finished cycle halves the amplitude, so Shake runs 0.8, 0.4, 0.2 and so on
				// for 10 cycles, and ShakeTiny runs 0.1 then 0.05.
				_shakeDistance *= _decreasePercentage;
				_shake--;
			}
		}
		else
		{
			_temp.Set (0, 0, _transform.localPosition.z);
			transform.localPosition = _temp;
		}
	}

	public void Shake()
	{
		_hitTime = Time.fixedTime;
		_shake = _numberOfShakes;
		_shakeDistance = _startingShakeDistance;
	}

	public void ShakeSmall()
	{
		_hitTime = Time.fixedTime;
		_shake = _numberOfShakesSmall;
		_shakeDistance = _startingShakeDistanceSmall;
	}

	public void ShakeTiny()
	{
		_hitTime = Time.fixedTime;
		_shake = _numberOfShakesTiny;
		_shakeDistance = _startingShakeDistanceTiny;
	}
}
