// Plain stand-in for Unity's player loop and Time (Unity cannot run here): the host steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> _all = new List<GameObject>();
		internal static List<Object> _deferred = new List<Object>();
		internal static List<(Object o, float t)> _timed = new List<(Object, float)>();
		internal static List<(MonoBehaviour m, string n, float t)> _invokes = new List<(MonoBehaviour, string, float)>();
		internal static bool _stepping;
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		// Host only: one frame.
		public static void Step(float deltaTime)
		{
			_stepping = true;
			Input.NextFrame();
			if (SceneManager._pending != null)
			{
				KillRoots(false);
				SceneManager.Loaded();
			}
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (Component c in Live().Where(c => c._on && !c._started))
			{
				c._started = true;
				Call(c, "Start");
			}
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				// Unlike Unity, where Time.time and Time.deltaTime read fixedTime and
				// fixedDeltaTime inside FixedUpdate, here both keep the frame's values during
				// these calls.
				Send("FixedUpdate");
			}
			Send("Update");
			foreach (var i in _invokes.Where(i => i.t <= Time.time).OrderBy(i => i.t).ToList())
				if (_invokes.Remove(i) && !i.m._dead)
					Call(i.m, i.n);
			Send("OnGUI");
			_deferred.AddRange(_timed.Where(d => d.t <= Time.time).Select(d => d.o));
			_timed.RemoveAll(d => d.t <= Time.time);
			for (int i = 0; i < _deferred.Count; i++)
				Kill(_deferred[i]);
			_deferred.Clear();
			_stepping = false;
		}

		// Host only: destroys every scene object, kept ones too, and clears the state.
		public static void Reset()
		{
			KillRoots(true);
			_deferred.Clear();
			_timed.Clear();
			_invokes.Clear();
			_stepping = false;
			Time.time = Time.deltaTime = Time.fixedTime = 0f;
			Time.fixedDeltaTime = 0.02f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			SceneManager.Reset();
			PlayerPrefs.DeleteAll();
			Input.Reset();
			UnityEngine.Analytics.Analytics.Sent.Clear();
			Random.InitState(0);
		}

		static void KillRoots(bool kept)
		{
			foreach (GameObject g in _all.ToArray())
				if (g.transform._parent == null && g.InScene && (kept || !g._keep))
					Kill(g);
		}

		internal static List<Component> Live() => _all.Where(g => g.Live).SelectMany(g => g._comps).ToList();

		static void Send(string message)
		{
			foreach (Component c in Live())
				if (c._on && c._started)
					Call(c, message);
		}

		// The first method of that name from the most derived type up.
		internal static bool Call(Component c, string name, object arg = null)
		{
			if (!_methods.TryGetValue((c.GetType(), name), out MethodInfo m))
			{
				for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(Declared).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				_methods[(c.GetType(), name)] = m;
			}
			if (m == null)
				return false;
			// As Unity: logged, the frame goes on.
			try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		// Awake, OnEnable, OnDisable as the state now calls for.
		internal static void Refresh(Component c)
		{
			bool live = !c._dead && c.gameObject.Live;
			if (live && !c._awoken)
			{
				c._awoken = true;
				Call(c, "Awake");
				live = !c._dead && c.gameObject.Live;
			}
			bool on = live && c.On;
			if (on != c._on)
			{
				c._on = on;
				Call(c, on ? "OnEnable" : "OnDisable");
			}
		}

		internal static void RefreshTree(GameObject g)
		{
			foreach (Component c in g.Tree().SelectMany(o => o._comps).ToList())
				Refresh(c);
		}

		internal static void Kill(Object o)
		{
			if (o._dead)
				return;
			if (o is GameObject g)
			{
				foreach (Object k in g.transform._children.Select(t => t.gameObject).Concat<Object>(g._comps).ToList())
					Kill(k);
				_all.Remove(g);
				g.transform._parent?._children.Remove(g.transform);
			}
			o._dead = true;
			if (o is Component c)
			{
				c.gameObject._comps.Remove(c);
				_invokes.RemoveAll(i => i.m == c);
				Refresh(c);
				if (c._awoken)
					Call(c, "OnDestroy");
			}
		}

		// A deep copy; references inside it point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<object, object>();
			GameObject root = Copy(original as GameObject ?? ((Component)original).gameObject, map);
			Transform rt = root.transform;
			if (position.HasValue)
			{
				rt.position = position.Value;
				rt.rotation = rotation.Value;
			}
			foreach (var kv in map)
				if (kv.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)kv.Value, map);
			RefreshTree(root);
			return (Object)map[original];
		}

		static GameObject Copy(GameObject g, Dictionary<object, object> map)
		{
			// The copy keeps the original's name unchanged, while Unity adds "(Clone)" to the name
			// of the instantiated root.
			var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, _active = g._active };
			map[g] = n;
			map[g.transform] = n.transform;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localRotation = g.transform.localRotation;
			n.transform.localScale = g.transform.localScale;
			foreach (Component c in g._comps)
				if (!(c is Transform))
				{
					var k = (Component)Activator.CreateInstance(c.GetType(), true);
					k.gameObject = n;
					n._comps.Add(k);
					map[c] = k;
				}
			foreach (Transform t in g.transform._children)
			{
				Transform k = Copy(t.gameObject, map).transform;
				k._parent = n.transform;
				n.transform._children.Add(k);
			}
			return n;
		}

		// Public and [SerializeField] fields, and the stand-in's own state.
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to)._enabled = b._enabled;
			for (Type t = from.GetType(); !t.IsAssignableFrom(typeof(MonoBehaviour)); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Declared))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType)
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Assembly == typeof(Object).Assembly))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static bool Serializable(Type t)
		{
			return t.IsValueType || t.IsArray || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) : t.IsDefined(typeof(SerializableAttribute), false));
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object n;
			if (v is Object)
				return map.TryGetValue(v, out n) ? n : v;
			var list = v as IList;
			// A field holding a [Serializable] class instance comes back as the same reference, so
			// the clone shares it with the original, whereas Unity gives the copy its own deep
			// copy; only lists and arrays are rebuilt here.
			if (list == null)
				return v;
			var copy = v is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType());
			for (int i = 0; i < list.Count; i++)
				if (v is Array)
					copy[i] = Remap(list[i], map);
				else
					copy.Add(Remap(list[i], map));
			return copy;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}
}
