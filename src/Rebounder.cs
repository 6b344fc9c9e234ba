using UnityEngine;

/// <summary>
/// Recoil: kicks the target (the turret, else this object) back along local z, then eases it
/// back to its rest position.
/// </summary>
public class Rebounder : MonoBehaviour
{
	public Transform _target;
	public float _distance = 0.3f;
	public float _returnTime = 0.4f;

	private Vector3 _rest;
	private float _time = -1.0f;

	private void Awake()
	{
		if (_target == null)
			_target = transform;
		_rest = _target.localPosition;
	}

	public void StartRebound()
	{
		_time = 0.0f;
		_target.localPosition = _rest + new Vector3(0.0f, 0.0f, -_distance);
	}

	private void Update()
	{
		if (_time < 0.0f) return;
		_time += Time.deltaTime;
		float t = Mathf.Min(_time / _returnTime, 1.0f);
		_target.localPosition = Vector3.Lerp(_rest + new Vector3(0.0f, 0.0f, -_distance), _rest, t);
		if (t >= 1.0f)
			_time = -1.0f;
	}
}
