/*
 * Keeps one background-music player alive across scene loads. It stops the music when the Game
 * scene loads and resumes it on any other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BGM : MonoBehaviour {
	private AudioSource _audio;
	
	// Use this for initialization
	void Awake () {
		_audio = GetComponent<AudioSource>();
		
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("BGM");
		// Another BGM-tagged object already exists, so this copy removes itself before it can
		// register for scene loads.
		if (objs.Length > 1) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad (this.gameObject);

		SceneManager.sceneLoaded += OnSceneLoad;
	}

	private void OnSceneLoad(Scene scene, LoadSceneMode mode) {
		if (scene.name == "Game") {
			_audio.Stop();
		} else {
			if (!_audio.isPlaying) {
				_audio.Play();
			}
		}
	}
}
