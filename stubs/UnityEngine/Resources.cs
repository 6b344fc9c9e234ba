// Plain stand-in for UnityEngine.Resources (Unity cannot run here): host's prefabs, Assets/Resources files, blank art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

		// Host only: an asset object (no messages) loaded under path.
		public static GameObject NewPrefab(string path)
		{
			var g = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { _asset = true };
			Engine._all.Remove(g);
			_prefabs[path] = g;
			return g;
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			// Any path gives a new blank Sprite or AudioClip here; Unity gives null when no such
			// asset exists.
			if (type == typeof(Sprite))
				return new Sprite { name = name };
			if (type == typeof(AudioClip))
				return new AudioClip { name = name };
			GameObject g;
			if (_prefabs.TryGetValue(path, out g) && type.IsInstanceOfType(g))
				return g;
			if (!type.IsAssignableFrom(typeof(TextAsset)))
				return null;
			foreach (string ext in new[] { ".bytes", ".txt" })
			{
				string file = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources", path + ext);
				if (File.Exists(file))
					return new TextAsset(File.ReadAllBytes(file)) { name = name };
			}
			return null;
		}
	}

	public class TextAsset : Object
	{
		byte[] _bytes;

		internal TextAsset(byte[] bytes) => _bytes = bytes;

		public byte[] bytes => _bytes;
		public string text => new StreamReader(new MemoryStream(_bytes)).ReadToEnd();
	}

	// Blank: art and sound are missing here.
	public class Sprite : Object
	{
		internal Sprite() { }
	}

	public class AudioClip : Object
	{
		internal AudioClip() { }
	}
}
