// Stand-in for the Unity engine's UI (UnityEngine.UI, Events, EventSystems, GUI): plain widgets and the host's taps.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase : ICloneable
	{
		protected List<Delegate> listeners = new List<Delegate>();
		protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
		protected void Remove(Delegate d) { listeners.RemoveAll(l => l.Equals(d)); }
		protected void Call(Action<Delegate> call)
		{
			foreach (var d in listeners.ToArray())
			{
				try { call(d); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
		public object Clone()
		{
			var c = (UnityEventBase)MemberwiseClone();
			c.listeners = new List<Delegate>(listeners);
			return c;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { Call(d => ((UnityAction)d)()); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { Call(d => ((UnityAction<T0>)d)(arg0)); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent {}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
	}

	public class Toggle : MonoBehaviour
	{
		public class ToggleEvent : UnityEvent<bool> {}
		public ToggleEvent onValueChanged = new ToggleEvent();
		ToggleGroup m_Group;
		bool m_IsOn;
		public ToggleGroup group
		{
			get { return m_Group; }
			set { m_Group?.toggles.Remove(this); m_Group = value; m_Group?.toggles.Add(this); }
		}
		// In a group, turning one on turns the others off first, and the one that is on can't be turned off.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				// This acts as Unity's ToggleGroup with allowSwitchOff left false; the stub gives
				// no way to allow switching off.
				if (m_IsOn == value || !value && m_Group != null && !m_Group.toggles.Exists(t => t != this && t.m_IsOn)) return;
				m_IsOn = value;
				if (value && m_Group != null)
					foreach (var t in m_Group.toggles.ToArray()) if (t != this) t.isOn = false;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		internal List<Toggle> toggles = new List<Toggle>();
	}

	public class Slider : MonoBehaviour
	{
		public class SliderEvent : UnityEvent<float> {}
		public SliderEvent onValueChanged = new SliderEvent();
		float m_MaxValue = 1f, m_Value;
		public float maxValue { get { return m_MaxValue; } set { if (m_MaxValue != value) { m_MaxValue = value; this.value = m_Value; } } }
		public float value
		{
			get { return m_Value; }
			set
			{
				// The range is fixed at 0 to maxValue here; Unity's Slider also has a settable
				// minValue and wholeNumbers.
				float v = Mathf.Clamp(value, 0f, m_MaxValue);
				if (m_Value == v) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class CanvasScaler : MonoBehaviour {}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

	public class PointerEventData
	{
		/// <summary>
		/// The argument is ignored and no pointer position or button is kept, unlike Unity's
		/// PointerEventData.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) {}
	}

	public class EventSystem : MonoBehaviour
	{
		static EventSystem s_Current;
		public static EventSystem current { get { return s_Current != null ? s_Current : null; } set { s_Current = value; } }
		void Awake() { current = this; }
		void OnEnable() { current = this; }

		static bool Usable(GameObject go) { return !(current != null && !current.enabled) && go != null && go.activeInHierarchy; }

		public static bool Tap(GameObject go)
		{
			if (!Usable(go)) return false;
			var b = go.GetComponent<Button>();
			if (b != null && b.enabled && b.interactable) { b.onClick.Invoke(); return true; }
			var t = go.GetComponent<Toggle>();
			if (t != null && t.enabled) { t.isOn = !t.isOn; return true; }
			return false;
		}

		public static bool PointerDown(GameObject go) { return Send<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData(current))); }
		public static bool PointerUp(GameObject go) { return Send<IPointerUpHandler>(go, h => h.OnPointerUp(new PointerEventData(current))); }

		static bool Send<T>(GameObject go, Action<T> call)
		{
			if (!Usable(go)) return false;
			bool sent = false;
			foreach (var h in go.GetComponents<T>())
			{
				if (h is Behaviour bh && !bh.enabled) continue;
				sent = true;
				try { call(h); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return sent;
		}
	}
}

namespace UnityEngine
{
	public static class GUI
	{
		static int frame = -1;
		static List<string> drawn = new List<string>();
		static readonly List<(string label, int frame)> taps = new List<(string, int)>();

		public static List<string> Labels { get { return frame == Time.frameCount ? new List<string>(drawn) : new List<string>(); } }

		public static bool Button(Rect position, string text)
		{
			if (frame != Time.frameCount)
			{
				frame = Time.frameCount;
				drawn = new List<string>();
				taps.RemoveAll(t => t.frame != frame - 1);
			}
			drawn.Add(text);
			int i = taps.FindIndex(t => t.label == text);
			if (i < 0) return false;
			taps.RemoveAt(i);
			return true;
		}

		// A loaded scene starts with no labels drawn and no taps pending.
		internal static void Clear()
		{
			frame = -1;
			taps.Clear();
		}

		// Taps a label drawn in the last OnGUI pass; the next pass's matching GUI.Button returns true.
		public static bool Tap(string label)
		{
			if (!Labels.Contains(label)) return false;
			taps.Add((label, frame));
			return true;
		}
	}
}
