/*
 * Stops the attached AudioSource when the deadline from SetEndTime passes, checked each frame; -1
 * means no stop is pending.
 */
using UnityEngine;

public class TimedPlay : MonoBehaviour
{
	private AudioSource _audioSource;
	private float _endTime = -1;
	
	private void Awake()
    {
		_audioSource = GetComponent<AudioSource>();
	}

	public void SetEndTime(float playTime)
	{
		_endTime = Time.time + playTime;
	}
	
	private void Update()
	{
		if (_endTime > 0 && _endTime <= Time.time )
		{
			_audioSource.Stop();
			_endTime = -1;
		}
	}
}
