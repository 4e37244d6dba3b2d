// Stand-in for the Unity engine (UnityEngine): Object, with Instantiate, Destroy and FindObjectOfType. Plain, for running the game's scripts here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name;
		public virtual string name { get => _name; set => _name = value; }

		// Unity's rule: a destroyed object compares equal to null and is false.
		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is null ? destroyed : o is Object x && this == x;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, false, default, default);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, true, position, rotation);

		public static void Destroy(Object obj, float t = 0f) => Engine.QueueDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target) {
			var g = target as GameObject ?? (target as Component)?.gameObject;
			if (g is not null) g.transform.root.gameObject.ddol = true;
		}
		public static T FindObjectOfType<T>() where T : Object {
			foreach (var g in Engine.objects)
				if (g.activeInHierarchy) foreach (var c in g.comps) if (!c.destroyed && c is T t) return t;
			return null;
		}

		// Copies the hierarchy, MemberwiseClones each component, then points references into the copy.
		static Object Clone(Object original, bool posed, Vector3 pos, Quaternion rot) {
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is not GameObject && original is not Component) {
				// A shallow copy here, so arrays and other references stay shared with the
				// original; Unity builds the copy from the serialized fields.
				var o = (Object)original.MemberwiseClone();
				o.name = original.name + "(Clone)";
				return o;
			}
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			var root = CopyTree(src, map, made);
			root.name = src.name + "(Clone)";
			foreach (var v in map.Values) if (v is Component c && c is not Transform) Remap(c, map);
			var t = root.transform;
			if (posed) { t.localPosition = pos; t.localRotation = rot; }
			else { t.localPosition = src.transform.position; t.localRotation = src.transform.rotation; }
			Engine.objects.AddRange(made);
			if (root.activeInHierarchy) Engine.Activate(root);
			return original is GameObject ? root : map[original];
		}

		static GameObject CopyTree(GameObject g, Dictionary<Object, Object> map, List<GameObject> made) {
			var n = new GameObject(g.name, false) { tag = g.tag };
			n.activeSelf_ = g.activeSelf_;
			made.Add(n);
			map[g] = n;
			map[g.transform] = n.transform;
			n.transform.localPosition = g.transform.localPosition;
			n.transform.localRotation = g.transform.localRotation;
			n.transform.localScale = g.transform.localScale;
			foreach (var c in g.comps) {
				if (c is Transform || c.destroyed) continue;
				// Every field, private and non-serialized ones included, carries over from the
				// original here; Unity copies only serialized fields and leaves the rest at their
				// initial values.
				var k = (Component)c.MemberwiseClone();
				k.go = n;
				k.awoken = k.enabledSent = k.started = false;
				n.comps.Add(k);
				map[c] = k;
			}
			foreach (var ch in g.transform.children) {
				var m = CopyTree(ch.gameObject, map, made);
				m.transform._parent = n.transform;
				n.transform.children.Add(m.transform);
			}
			return n;
		}

		static void Remap(object obj, Dictionary<Object, Object> map) {
			for (var type = obj.GetType(); type != typeof(Object); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					var v = f.GetValue(obj);
					if (v is Object o) { if (map.TryGetValue(o, out var n)) f.SetValue(obj, n); }
					else if (v is Array a) {
						a = (Array)a.Clone();
						if (a.Rank == 1) for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object e && map.TryGetValue(e, out var n)) a.SetValue(n, i);
						f.SetValue(obj, a);
					} else if (v is IList l && v.GetType().IsGenericType) {
						var l2 = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in l) l2.Add(e is Object x && map.TryGetValue(x, out var n) ? n : e);
						f.SetValue(obj, l2);
					} else if (v is ICloneable c && v is not string && v is not Delegate) f.SetValue(obj, c.Clone());
				}
		}
	}
}
