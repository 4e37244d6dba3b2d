// Stand-in for the Unity engine (UnityEngine): GameObject, Component, Behaviour, MonoBehaviour, coroutine types, RequireComponent. Plain, for running the game's scripts here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelf_ = true, prefab, ddol;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) : this(name, true) {}
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			if (inScene) Engine.objects.Add(this);
		}

		public bool activeSelf => activeSelf_;
		public bool activeInHierarchy => activeSelf_ && (transform._parent is null || transform._parent.go.activeInHierarchy);
		[Obsolete("GameObject.active is obsolete. Use GameObject.SetActive(), GameObject.activeSelf or GameObject.activeInHierarchy.")]
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) {
			if (value == activeSelf_) return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) {
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			comps.Add(c);
			if (activeInHierarchy) Engine.AwakeEnable(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (var c in comps) if (!c.destroyed && c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) {
			foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() {
			var l = new List<T>();
			foreach (var c in comps) if (!c.destroyed && c is T t) l.Add(t);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) {
			if (includeInactive || activeInHierarchy) {
				var c = GetComponent<T>();
				if (c != null) return c;
			}
			foreach (var ch in transform.children) {
				var c = ch.go.GetComponentInChildren<T>(includeInactive);
				if (c != null) return c;
			}
			return default;
		}
		public T GetComponentInParent<T>() {
			// Inactive parents are searched here too, whereas Unity's default skips components on
			// inactive objects.
			for (var t = transform; t is not null; t = t._parent) {
				var c = t.go.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}
		public bool CompareTag(string tag) => this.tag == tag;

		public static GameObject FindGameObjectWithTag(string tag) {
			// An undefined tag just finds nothing in this stub, unlike Unity, which throws a
			// UnityException for a tag missing from the tag list; the tag setter here likewise
			// takes any string.
			foreach (var g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			var l = new List<GameObject>();
			foreach (var g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) l.Add(g);
			return l.ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, enabledSent, started;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public bool CompareTag(string tag) => go.tag == tag;
	}

	public class Behaviour : Component {
		bool _enabled = true;
		public bool enabled {
			get => _enabled;
			set { if (_enabled != value) { _enabled = value; Engine.EnabledChanged(this); } }
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal Coroutine waitOn;
		internal double resumeAt;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
