using System.Collections.Generic;
using UnityEngine;
using game;

/// <summary>
/// Unit sounds: one-shots on reused AudioSources, and looping sounds kept one per key.
/// Clips are "Sounds/<uid>_<type>" in Resources.
/// </summary>
public static class SoundManager
{
	public enum TYPE { FIRE, DIE, MOVE }

	// A one-shot is cut off after this many seconds.
	private const float MAX_PLAY_TIME = 3.0f;

	private static Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();
	private static List<AudioSource> _playing = new List<AudioSource>();
	private static Stack<AudioSource> _free = new Stack<AudioSource>();
	private static Dictionary<int, AudioSource> _singletons = new Dictionary<int, AudioSource>();

	/// <summary>
	/// Plays once on a free source, for playTime seconds at most.
	/// </summary>
	public static void Play(UID uid, TYPE type, float? playTime = null)
	{
		AudioSource source = GetFree();
		source.clip = GetClip(uid, type);
		source.loop = false;
		source.Play();
		source.GetComponent<TimedPlay>().SetEndTime(playTime ?? MAX_PLAY_TIME);
		_playing.Add(source);
	}

	/// <summary>
	/// Starts the looping sound of key, unless it already plays.
	/// </summary>
	public static void PlaySingleton(UID uid, TYPE type, int key)
	{
		AudioSource source;
		if (!_singletons.TryGetValue(key, out source) || source == null)
		{
			// A fresh source: a used one may still have a TimedPlay stop pending.
			source = NewSource();
			source.loop = true;
			_singletons[key] = source;
		}
		source.clip = GetClip(uid, type);
		if (!source.isPlaying)
			source.Play();
	}

	public static void StopSingleton(UID uid, TYPE type, int key)
	{
		AudioSource source;
		if (!_singletons.TryGetValue(key, out source)) return;
		_singletons.Remove(key);
		if (source == null) return;
		source.Stop();
		_free.Push(source);
	}

	/// <summary>
	/// Gives finished one-shots back for reuse.
	/// </summary>
	public static void Update()
	{
		for (int i = _playing.Count - 1; i >= 0; i--)
		{
			AudioSource source = _playing[i];
			if (source != null && source.isPlaying) continue;
			_playing.RemoveAt(i);
			if (source != null)
				_free.Push(source);
		}
	}

	private static AudioSource GetFree()
	{
		while (_free.Count > 0)
		{
			AudioSource source = _free.Pop();
			if (source != null)
				return source;
		}
		return NewSource();
	}

	private static AudioSource NewSource()
	{
		GameObject obj = new GameObject("Sound");
		// TimedPlay finds its AudioSource in Awake, so the source is added first.
		AudioSource added = obj.AddComponent<AudioSource>();
		obj.AddComponent<TimedPlay>();
		return added;
	}

	private static AudioClip GetClip(UID uid, TYPE type)
	{
		string path = "Sounds/" + uid + "_" + type;
		AudioClip clip;
		if (!_clips.TryGetValue(path, out clip))
		{
			clip = Resources.Load<AudioClip>(path);
			_clips.Add(path, clip);
		}
		return clip;
	}
}
