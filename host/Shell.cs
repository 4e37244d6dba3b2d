// The host's commands: boots a scene, then turns each typed line into taps, contacts, inspector edits or time.
// After every command except wait, show and quit it runs one Engine.Step(), so Start and frame effects happen;
// quit sends OnApplicationQuit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Execute splits a line into words and passes it to Run, which resolves object names through Find
/// and Need and dispatches to Tap, Call, Set, Show or the engine and input stubs. Call, Set and add
/// reach scripts by reflection: TypeOf finds a component type by its simple name, Comp gets it from
/// a named object, and Conv turns command words into argument values. A HostError is a usage
/// mistake printed as it stands, while any other exception is printed with an "error:" prefix. Call
/// logs a script's own exception through Debug.LogException instead of printing it.
/// </summary>
public static class Shell
{
	class HostError : Exception { public HostError(string m) : base(m) {} }

	/// <summary>
	/// Public and non-public instance members, so call and set also reach private methods and
	/// fields; static members are not found.
	/// </summary>
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Scenes.Register runs once per process, even when Boot runs again.
	/// </summary>
	static bool registered;

	public static void Boot(string scene, string saveDir)
	{
		Engine.Reset();
		// Set before the scene loads, so Awake already sees them; on Android,
		// PlatformValue.getPlatformValue gives googlePlay.
		Application.persistentDataPath = Path.GetFullPath(saveDir);
		Application.platform = RuntimePlatform.Android;
		if (!registered) { Scenes.Register(); registered = true; }
		SceneManager.LoadScene(scene);
		Engine.Step();
	}

	// Runs one command line and prints its answer; false for quit.
	public static bool Execute(string line)
	{
		line = line.Trim();
		// A null separator splits on any whitespace, and empty entries are dropped.
		var w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		// rest keeps the spacing and case after the command word, so names with spaces work for
		// tap, press and show.
		string cmd = w[0].ToLowerInvariant(), rest = line.Substring(w[0].Length).Trim();
		if (cmd == "quit") { Engine.Quit(); return false; }
		try
		{
			Run(cmd, w, rest);
			// A command that throws advances no frame.
			if (cmd != "wait" && cmd != "show") Engine.Step();
		}
		catch (HostError e) { Console.WriteLine(e.Message); }
		catch (Exception e)
		{
			// Reflection wraps what a property setter throws, so the script's own exception is
			// shown.
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
		}
		return true;
	}

	static void Run(string cmd, string[] w, string rest)
	{
		switch (cmd)
		{
			// For example, "wait 0.25" is long enough for a playTween with the default delay to
			// finish.
			case "wait": Engine.Run(float.Parse(Arg(w, 1), Inv)); break;
			case "tap": Tap(rest); break;
			case "press":
			case "release":
				var go = Need(rest);
				if (!(cmd == "press" ? EventSystem.PointerDown(go) : EventSystem.PointerUp(go)))
					Console.WriteLine(InputOff ? "dropped: input is off" : rest + " takes no pointer events");
				break;
			case "axis": Input.SetAxis(Arg(w, 1), float.Parse(Arg(w, 2), Inv)); break;
			case "key":
				if (Arg(w, 2) != "down" && Arg(w, 2) != "up") throw new HostError("usage: key KEY down|up");
				Input.SetKey(Enum.Parse<KeyCode>(Arg(w, 1), true), Arg(w, 2) == "down");
				break;
			case "collide": Engine.Collide(Need(Arg(w, 1)), Need(Arg(w, 2))); break;
			case "trigger": Engine.Trigger(Need(Arg(w, 1)), Need(Arg(w, 2))); break;
			case "call": Call(w); break;
			case "add": Scenes.Add(Need(Arg(w, 1)), TypeOf(Arg(w, 2))); break;
			case "set": Set(w); break;
			case "show": Show(rest); break;
			case "load": SceneManager.LoadScene(Arg(w, 1)); break;
			case "orientation": Input.deviceOrientation = Enum.Parse<DeviceOrientation>(Arg(w, 1), true); break;
			default: throw new HostError("unknown command " + cmd + " (wait tap press release axis key collide trigger call add set show load orientation quit)");
		}
	}

	// First active scene object with that name, else with that tag; NAME#N picks the N-th.
	public static GameObject Find(string name)
	{
		int n = 1, h = name.LastIndexOf('#');
		// TryParse leaves n at 0 when it fails, hence the reset; in that case the whole text, '#'
		// included, is searched. h > 0 keeps a leading '#' in the name.
		if (h > 0 && int.TryParse(name.Substring(h + 1), out n)) name = name.Substring(0, h);
		else n = 1;
		var live = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
		var hits = live.Where(g => g.name == name).ToList();
		// Tags are tried only if no name matches: "AI#2" is the second active object tagged AI.
		if (hits.Count == 0) hits = live.Where(g => g.tag == name).ToList();
		return n >= 1 && n <= hits.Count ? hits[n - 1] : null;
	}

	static GameObject Need(string name)
	{
		var go = Find(name);
		if (go == null) throw new HostError("no active object named " + name);
		return go;
	}

	static string Arg(string[] w, int i)
	{
		if (i >= w.Length) throw new HostError("missing argument " + i + " for " + w[0]);
		return w[i];
	}

	/// <summary>
	/// With no EventSystem at all, input counts as on.
	/// </summary>
	static bool InputOff => EventSystem.current != null && !EventSystem.current.enabled;

	// A Button or Toggle through the event system, else a label drawn by OnGUI.
	static void Tap(string name)
	{
		var go = Find(name);
		if (go == null)
		{
			// The GUI fallback is tried only when no active object matches; a match without a
			// Button or Toggle is an error.
			if (!GUI.Tap(name)) throw new HostError("no active object named " + name);
			return;
		}
		if (go.GetComponent<Button>() == null && go.GetComponent<Toggle>() == null) throw new HostError(name + " has no Button or Toggle");
		if (!EventSystem.Tap(go)) Console.WriteLine(InputOff ? "dropped: input is off" : name + " is not interactable");
	}

	static Type TypeOf(string name)
	{
		// The first match by simple name wins, whatever its namespace; interfaces are allowed, so
		// AdProviderInterface works with GetComponent.
		var t = typeof(GameHud).Assembly.GetTypes().FirstOrDefault(x => x.Name == name && (x.IsInterface || typeof(Component).IsAssignableFrom(x)));
		if (t == null) throw new HostError("no component type " + name);
		return t;
	}

	static object Comp(string objName, string typeName)
	{
		var go = Need(objName);
		var c = go.GetComponent(TypeOf(typeName));
		if (c == null) throw new HostError(objName + " has no " + typeName);
		return c;
	}

	// An array from a comma-separated list, each item converted as a single value is.
	static object Conv(string s, Type t)
	{
		if (t.IsArray)
		{
			// Items are not quoted, so a string element cannot contain a comma.
			var items = s.Split(',');
			var a = Array.CreateInstance(t.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++) a.SetValue(Conv(items[i].Trim(), t.GetElementType()), i);
			return a;
		}
		if (t == typeof(GameObject)) return Need(s);
		// A component is found on the named object by the field's type name.
		if (typeof(Component).IsAssignableFrom(t)) return Comp(s, t.Name);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return Convert.ChangeType(s, t, Inv);
	}

	// call NAME COMPONENT METHOD [ARGS]: what a wired UnityEvent would call; a throw is logged as Unity does.
	static void Call(string[] w)
	{
		var c = Comp(Arg(w, 1), Arg(w, 2));
		// One word per argument, so a string argument cannot contain spaces.
		string[] args = w.Skip(4).ToArray();
		// Among overloads, the first that fits in reflection order wins; "showInterstitial 2 menu"
		// converts "2" to int and "menu" to string.
		var m = c.GetType().GetMethods(All).FirstOrDefault(x => x.Name == Arg(w, 3) && x.GetParameters().Length >= args.Length
			&& x.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue));
		if (m == null) throw new HostError(w[2] + " has no method " + w[3] + " taking " + args.Length + " argument(s)");
		var ps = m.GetParameters();
		var values = ps.Select((p, i) => i < args.Length ? Conv(args[i], p.ParameterType) : p.DefaultValue).ToArray();
		object r;
		try { r = m.Invoke(c, values); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
		// A null result prints an empty line.
		if (m.ReturnType != typeof(void)) Console.WriteLine(r);
	}

	// set NAME COMPONENT FIELD VALUE: a field or property, as the inspector would.
	static void Set(string[] w)
	{
		var c = Comp(Arg(w, 1), Arg(w, 2));
		// Words are rejoined with single spaces, so runs of spaces collapse.
		string n = Arg(w, 3), v = string.Join(" ", w.Skip(4));
		var f = c.GetType().GetField(n, All);
		// A property is used only when no field has that name; its setter runs, so setting
		// UIDynamicTable.number rebuilds the list.
		var p = f == null ? c.GetType().GetProperty(n, All) : null;
		if (f != null) f.SetValue(c, Conv(v, f.FieldType));
		else if (p != null && p.CanWrite) p.SetValue(c, Conv(v, p.PropertyType));
		else throw new HostError(w[2] + " has no settable " + n);
	}

	// The active hierarchy (or NAME's subtree), one line an object, with text, toggle and slider values.
	static void Show(string name)
	{
		if (name.Length > 0) { Print(Need(name), 0); return; }
		foreach (var go in Engine.Objects)
			if (go.transform.parent == null && go.activeSelf) Print(go, 0);
		var labels = GUI.Labels;
		if (labels.Count > 0) Console.WriteLine("GUI: " + string.Join(" | ", labels));
	}

	static void Print(GameObject go, int depth)
	{
		string s = new string(' ', 2 * depth) + go.name;
		var t = go.GetComponent<Text>();
		if (t != null) s += " [" + t.text.Replace("\n", " / ") + "]";
		var tg = go.GetComponent<Toggle>();
		if (tg != null) s += tg.isOn ? " [on]" : " [off]";
		var sl = go.GetComponent<Slider>();
		// For example, 0.333 prints as 0.33 and 0.5 as 0.5.
		if (sl != null) s += " [" + sl.value.ToString("0.##", Inv) + "]";
		Console.WriteLine(s);
		foreach (Transform c in go.transform)
			if (c.gameObject.activeSelf) Print(c.gameObject, depth + 1);
	}
}
