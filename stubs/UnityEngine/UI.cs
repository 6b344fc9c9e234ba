// Plain stand-in for Unity's UI module (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): widgets hold their state, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		List<UnityAction> _calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { _calls.Add(call); }
		public void RemoveAllListeners() { _calls.Clear(); }
		public void Invoke() { foreach (var c in _calls.ToArray()) c(); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
		public void RemoveAllListeners() { _calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (var c in _calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem();

		// No pointer is ever over UI here.
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		// Listeners are added at run time, so a clone starts with none, as in Unity.
		public UnityEvent onClick { get; set; } = new UnityEvent();
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}

		public Text captionText;
		[SerializeField] int m_Value;
		public List<OptionData> options { get; set; } = new List<OptionData>();
		public UnityEvent<int> onValueChanged { get; set; } = new UnityEvent<int>();

		// As Unity: a change is clamped to the options, shown in the caption and announced.
		public int value
		{
			get { return m_Value; }
			set
			{
				if (value == m_Value || options.Count == 0)
					return;
				m_Value = Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
				onValueChanged.Invoke(m_Value);
			}
		}

		public void RefreshShownValue()
		{
			if (captionText != null)
				captionText.text = options.Count > 0 ? options[m_Value].text : "";
		}

		public void AddOptions(List<string> options)
		{
			foreach (var o in options)
				this.options.Add(new OptionData(o));
			RefreshShownValue();
		}
	}
}
