// Stand-in for the Unity engine (UnityEngine): the frame loop and messaging (Engine, host hooks), scene loading. Plain, for running the game's scripts here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> prefabs = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building, inFrame;
		internal static string pendingScene;

		// Live scene objects (active or not, no prefabs) in creation order; a snapshot.
		public static IReadOnlyList<GameObject> Objects => objects.ToArray();

		// One frame: Starts, FixedUpdate, Update, coroutines, OnGUI, destroys, then a pending scene load.
		public static void Step(float dt = 1f / 30f) {
			inFrame = true;
			try {
				Time.Advance(dt);
				foreach (var c in Live()) if (Runs(c) && !c.started) { c.started = true; Send(c, "Start"); }
				// FixedUpdate goes out exactly once per Step, whatever dt is. Unity runs it on its
				// own fixed timestep, zero or several times in a frame.
				Phase("FixedUpdate");
				// No LateUpdate phase follows Update here, so LateUpdate methods never run in this
				// stub, whereas Unity calls them after every Update.
				Phase("Update");
				foreach (var co in coroutines.ToArray()) {
					if (co.done) continue;
					if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
					if (co.frame >= Time.frameCount || co.waitOn != null && !co.waitOn.done || Time.t + 1e-6 < co.resumeAt) continue;
					Advance(co);
				}
				coroutines.RemoveAll(co => co.done);
				// OnGUI is sent once per frame here with no event distinction, whereas Unity calls
				// it at least twice a frame, for layout and repaint events.
				Phase("OnGUI");
				Predicate<(Object obj, double at)> due = d => d.at <= Time.t + 1e-6;
				for (var l = destroys.FindAll(due); l.Count > 0; l = destroys.FindAll(due)) {
					destroys.RemoveAll(due);
					foreach (var d in l) DestroyNow(d.obj);
				}
			} finally { inFrame = false; }
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; Load(s); }
		}

		// Steps of 1/30 s until that much unscaled time has passed.
		public static void Run(float seconds) {
			double end = Time.ut + seconds - 1e-4;
			while (Time.ut < end) Step();
		}

		// The application quits: OnApplicationQuit to the live components.
		public static void Quit() {
			foreach (var c in Live()) if (c.awoken) Send(c, "OnApplicationQuit");
		}

		// Drops every object, coroutine and queue silently; time and input back to their start. For tests.
		public static void Reset() {
			foreach (var g in objects) Kill(g);
			foreach (var g in prefabs) Kill(g);
			objects.Clear(); prefabs.Clear(); coroutines.Clear(); destroys.Clear();
			pendingScene = null;
			building = inFrame = false;
			CrashLog.CrashReporting.id = null;
			Time.Reset();
			Input.Reset();
		}
		static void Kill(GameObject g) {
			g.destroyed = true;
			foreach (var c in g.comps) c.destroyed = true;
			foreach (var t in g.transform.children) Kill(t.go);
		}

		// Takes go (and its children) out of the scene: never messaged or found, cloned active by Instantiate.
		public static GameObject MakePrefab(GameObject go) {
			SetPrefab(go);
			prefabs.Add(go);
			return go;
		}
		internal static void SetPrefab(GameObject g) {
			g.prefab = true;
			objects.Remove(g);
			foreach (var t in g.transform.children) SetPrefab(t.go);
		}

		// A contact reported by the host: OnCollisionEnter to both, each about the other.
		public static void Collide(GameObject a, GameObject b) {
			SendAll(a, "OnCollisionEnter", new Collision(b));
			SendAll(b, "OnCollisionEnter", new Collision(a));
		}
		public static void Trigger(GameObject a, GameObject b) {
			var ca = a.GetComponent<Collider>() ?? a.AddComponent<Collider>();
			var cb = b.GetComponent<Collider>() ?? b.AddComponent<Collider>();
			SendAll(a, "OnTriggerEnter", cb);
			SendAll(b, "OnTriggerEnter", ca);
		}

		static List<Component> Live() {
			var l = new List<Component>();
			foreach (var g in objects.ToArray()) if (g.activeInHierarchy) l.AddRange(g.comps);
			return l;
		}
		static bool Runs(Component c) => !c.destroyed && c.awoken && c.go.activeInHierarchy && !(c is Behaviour b && !b.enabled);
		static void Phase(string msg) {
			foreach (var c in Live()) if (c.started && Runs(c)) Send(c, msg);
		}

		// Calls the named method (searched in the type, then its base types) with no argument or arg.
		internal static void Send(Component c, string msg, object arg = null) {
			var type = c.GetType();
			if (!methods.TryGetValue((type, msg), out var m)) {
				for (var k = type; k != null && m == null; k = k.BaseType)
					foreach (var x in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (x.Name == msg && x.GetParameters().Length <= 1) { m = x; break; }
				methods[(type, msg)] = m;
			}
			if (m == null) return;
			try {
				var r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			} catch (Exception e) { Debug.LogException(e); }
		}
		internal static void SendAll(GameObject g, string msg, object arg) {
			if (g.destroyed || g.prefab || !g.activeInHierarchy) return;
			foreach (var c in g.comps.ToArray()) if (!c.destroyed) Send(c, msg, arg);
		}

		internal static void AwakeEnable(Component c) {
			if (building || c.go.prefab || c.destroyed) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (!c.enabledSent && !c.destroyed && c.go.activeInHierarchy && !(c is Behaviour b && !b.enabled)) {
				c.enabledSent = true;
				Send(c, "OnEnable");
			}
		}
		internal static void Activate(GameObject g) {
			if (building || g.prefab || g.destroyed) return;
			foreach (var c in g.comps.ToArray()) { if (!g.activeInHierarchy) return; AwakeEnable(c); }
			foreach (var t in g.transform.children.ToArray()) if (t.go.activeSelf_) Activate(t.go);
		}
		static void Deactivate(GameObject g) {
			if (g.prefab || g.destroyed) return;
			foreach (var c in g.comps.ToArray()) {
				if (c.enabledSent) { c.enabledSent = false; Send(c, "OnDisable"); }
				if (c is MonoBehaviour m) StopCoroutines(m);
			}
			foreach (var t in g.transform.children.ToArray()) if (t.go.activeSelf_) Deactivate(t.go);
		}
		internal static void ActiveChanged(GameObject g, bool was) {
			bool now = g.activeInHierarchy;
			if (now && !was) Activate(g);
			else if (was && !now) Deactivate(g);
		}
		internal static void EnabledChanged(Behaviour b) {
			if (b.go is null || !b.go.activeInHierarchy) return;
			if (b.enabled) AwakeEnable(b);
			else if (b.enabledSent) { b.enabledSent = false; Send(b, "OnDisable"); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}
		static void Advance(Coroutine co) {
			co.waitOn = null;
			co.resumeAt = 0;
			co.frame = Time.frameCount;
			try {
				if (!co.routine.MoveNext()) {
					co.done = true;
					foreach (var p in coroutines.ToArray()) if (p.waitOn == co && !p.done) Advance(p);
					return;
				}
			} catch (Exception e) { co.done = true; Debug.LogException(e); return; }
			switch (co.routine.Current) {
				case WaitForSeconds w: co.resumeAt = Time.t + w.seconds; break;
				case Coroutine c: co.waitOn = c; break;
				case IEnumerator e: co.waitOn = StartCoroutine(co.owner, e); break;
			}
		}
		internal static void StopCoroutines(MonoBehaviour m) {
			foreach (var co in coroutines) if (ReferenceEquals(co.owner, m)) co.done = true;
		}

		internal static void QueueDestroy(Object o, float delay) {
			if (o is not null) destroys.Add((o, delay > 0 ? Time.t + delay : double.MinValue));
		}
		// OnDisable then OnDestroy; a GameObject takes its whole hierarchy out of the scene.
		internal static void DestroyNow(Object o) {
			if (o is null || o.destroyed) return;
			if (o is GameObject g) {
				var gos = new List<GameObject>();
				var all = new List<Component>();
				Collect(g, gos, all);
				foreach (var c in all) if (c.enabledSent) { c.enabledSent = false; Send(c, "OnDisable"); }
				foreach (var c in all) if (c.awoken) Send(c, "OnDestroy");
				foreach (var x in gos) { x.destroyed = true; objects.Remove(x); }
				foreach (var c in all) { c.destroyed = true; if (c is MonoBehaviour m) StopCoroutines(m); }
				g.transform._parent?.children.Remove(g.transform);
			} else if (o is Component c) {
				// Destroying a Transform is silently ignored in this stub; Unity refuses it too
				// but logs an error.
				if (c is Transform) return;
				if (c.enabledSent) { c.enabledSent = false; Send(c, "OnDisable"); }
				if (c.awoken) Send(c, "OnDestroy");
				c.destroyed = true;
				c.go.comps.Remove(c);
				if (c is MonoBehaviour m) StopCoroutines(m);
			} else o.destroyed = true;
		}
		static void Collect(GameObject g, List<GameObject> gos, List<Component> all) {
			gos.Add(g);
			all.AddRange(g.comps);
			foreach (var t in g.transform.children) Collect(t.go, gos, all);
		}

		// Destroys what is not DontDestroyOnLoad, runs the builder with messages deferred, then Awake+OnEnable.
		internal static void Load(string name) {
			GUI.Clear();
			for (int pass = 0; pass < 3; pass++)
				foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform._parent is null && !g.ddol) DestroyNow(g);
			building = true;
			try { SceneManagement.SceneManager.builders[name](); } finally { building = false; }
			foreach (var g in objects.ToArray())
				foreach (var c in g.comps.ToArray()) if (!g.destroyed && g.activeInHierarchy) AwakeEnable(c);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		public static void Register(string name, Action builder) => builders[name] = builder;
		// Outside a frame at once, inside a frame at its end.
		public static void LoadScene(string sceneName) {
			// An unregistered scene throws here, while Unity only logs an error and loads nothing.
			if (!builders.ContainsKey(sceneName))
				throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			// Called outside a frame, the scene loads at once, before this returns, whereas Unity
			// always defers the load to the next frame.
			if (Engine.inFrame) Engine.pendingScene = sceneName;
			else Engine.Load(sceneName);
		}
	}
}
