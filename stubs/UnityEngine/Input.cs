// Plain stand-in for Unity's Input, Screen, immediate-mode GUI and PlayerPrefs: the host sets touches, mouse, keys and screen size; prefs live in memory.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] _touches = new Touch[0];
		static bool _next, _pressed, _wasPressed;
		static HashSet<string> _nextKeys = new HashSet<string>(), _keys = new HashSet<string>(), _lastKeys = new HashSet<string>();

		public static Vector3 mousePosition;
		public static int touchCount { get { return _touches.Length; } }
		public static Touch GetTouch(int index) { return _touches[index]; }

		public static bool GetMouseButton(int button) { return button == 0 && _pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _pressed && !_wasPressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !_pressed && _wasPressed; }

		public static bool GetKeyDown(string name) { return _keys.Contains(name) && !_lastKeys.Contains(name); }

		// Host only: the touches of the frames to come.
		public static void SetTouches(params Touch[] touches) { _touches = touches; }

		// Host only: the left button held from the next frame on.
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			_next = pressed;
		}

		// Host only: the keys held from the next frame on, by name.
		public static void SetKeys(params string[] names) { _nextKeys = new HashSet<string>(names); }

		// Each frame: Down and Up compare what the host set with the frame before.
		internal static void NextFrame()
		{
			_wasPressed = _pressed;
			_pressed = _next;
			_lastKeys = _keys;
			_keys = _nextKeys;
		}

		public static void Reset()
		{
			_touches = new Touch[0];
			_next = _pressed = _wasPressed = false;
			_nextKeys = _keys = _lastKeys = new HashSet<string>();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		// Nothing is drawn here.
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> _prefs = new Dictionary<string, object>();

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return _prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { _prefs[key] = value; }
		public static void SetString(string key, string value) { _prefs[key] = value; }
		public static void DeleteAll() { _prefs.Clear(); }
	}
}
