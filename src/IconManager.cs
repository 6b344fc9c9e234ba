/*
 * Plays the particle system on the assigned explosion object each time the A key goes down.
 */
using UnityEngine;

public class IconManager : MonoBehaviour {
	
	public GameObject _explosion;

	private ParticleSystem _particle;

	void Start()
	{			
		_particle = _explosion.GetComponent<ParticleSystem>();
	}

	void Update () 
	{
	
		if( Input.GetKeyDown( "a" ))
		{
			_particle.Play();
		}
	}
}
