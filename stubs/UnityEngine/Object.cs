// Plain stand-in for UnityEngine's object model (Unity cannot run here): GameObjects, components, Debug.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool _dead;

		public virtual string name { get; set; }

		// As Unity: a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a._dead, bn = (object)b == null || b._dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

		// Deferred to the end of a running Step; outside a Step at once.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj == null)
				return;
			if (t > 0f)
				Engine._timed.Add((obj, Time.time + t));
			else if (Engine._stepping)
				Engine._deferred.Add(obj);
			else
				Engine.Kill(obj);
		}

		/// <summary>
		/// Marks the root of the given object's hierarchy as kept, where Unity applies
		/// DontDestroyOnLoad only to root objects and their components and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => (target is GameObject g ? g.transform : ((Component)target).transform).Root.gameObject._keep = true;

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) => Engine.Live().Find(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal List<Component> _comps = new List<Component>();
		internal bool _active = true, _asset, _keep;
		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			_comps.Add(transform);
			Engine._all.Add(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		internal bool InScene => !transform.Root.gameObject._asset;

		internal IEnumerable<GameObject> Tree() => transform._children.ToArray().SelectMany(t => t.gameObject.Tree()).Prepend(this);

		internal bool Live => !_dead && activeInHierarchy && InScene;

		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			_active = value;
			Engine.RefreshTree(this);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			_comps.Add(c);
			Engine.Refresh(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => _comps.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => _comps.Find(type.IsInstanceOfType);

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g._comps.OfType<T>()).ToArray();

		// To every component with a method of that name.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (_comps.ToArray().Count(c => Engine.Call(c, methodName, value)) == 0 && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Name or path ("a/b"); a leading "/" looks at roots only.
		public static GameObject Find(string name)
		{
			string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
			return Engine._all.Where(g => g.Live && g.name == p[0] && (name[0] != '/' || g.transform._parent == null))
				.Select(g => p.Length > 1 ? g.transform.Find(p[1]) : g.transform)
				.FirstOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine._all.FindAll(g => g.Live && g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal bool _awoken, _on, _started;
		internal virtual bool On => true;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public bool CompareTag(string tag) => gameObject.tag == tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		internal override bool On => _enabled;

		public bool enabled { get { return _enabled; } set { _enabled = value; Engine.Refresh(this); } }
	}

	public class MonoBehaviour : Behaviour
	{
		// Fires even while disabled; gone once destroyed.
		public void Invoke(string methodName, float time) => Engine._invokes.Add((this, methodName, Time.time + time));
		public void CancelInvoke() => Engine._invokes.RemoveAll(i => ReferenceEquals(i.m, this));
		public void CancelInvoke(string methodName) => Engine._invokes.RemoveAll(i => ReferenceEquals(i.m, this) && i.n == methodName);
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to the console with a "Warning: " or "Error: " prefix and no stack trace or
		/// context object, unlike Unity's log.
		/// </summary>
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}
}
