// Stand-in for the Unity engine (UnityEngine): Time, Input, Screen, Debug, Application, SystemInfo, PlayerPrefs, JsonUtility, Resources, Analytics, CrashLog. Plain, for running the game's scripts here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine {
	public static class Time {
		internal static double t, ut;
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; private set; }
		internal static void Advance(float dt) {
			frameCount++;
			unscaledDeltaTime = dt;
			ut += dt;
			// Unlike Unity, where fixedDeltaTime is a settable fixed step (0.02 s by default),
			// this stub makes it equal to each frame's scaled step.
			deltaTime = fixedDeltaTime = dt * timeScale;
			t += deltaTime;
		}
		internal static void Reset() {
			t = ut = 0;
			deltaTime = fixedDeltaTime = unscaledDeltaTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	// Values are set by the host.
	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static DeviceOrientation deviceOrientation { get; set; }
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		internal static void Reset() { axes.Clear(); keys.Clear(); deviceOrientation = DeviceOrientation.Unknown; }
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 by 720 here, while Unity reports the real screen or window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	// Every line goes to Console.Out.
	public static class Debug {
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
		public static void LogException(Exception exception) {
			string s = exception.GetType().Name + ": " + exception.Message;
			Console.Out.WriteLine("Exception: " + s);
			if (CrashLog.CrashReporting.id != null) Console.Out.WriteLine("CrashReport[" + CrashLog.CrashReporting.id + "]: " + s);
		}
	}

	public static class Application {
		public static bool isEditor => false;
		/// <summary>
		/// Settable here, while Unity's Application.platform is read-only.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
		public static bool isWebPlayer => false;
		public static string persistentDataPath { get; set; } = Path.GetFullPath("saves");
		public static string version => "1.0";
		/// <summary>
		/// Only prints the address here; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL: " + url);
		public static void ExternalEval(string script) => Console.Out.WriteLine("ExternalEval: " + script);
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier =>
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
	}

	// Kept in <persistentDataPath>/playerprefs.json, written on every change; values tagged i: or s:.
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs;
		static string loadedFrom;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
		static Dictionary<string, string> P {
			get {
				if (loadedFrom != Application.persistentDataPath) {
					loadedFrom = Application.persistentDataPath;
					prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}
		static string Get(string key, string kind) => P.TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(2) : null;
		/// <summary>
		/// Each Set writes the file at once here, whereas Unity's setters keep values in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { P[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { var v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") => Get(key, "s:") ?? defaultValue;
		public static void SetInt(string key, int value) => Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "s:" + value);
		public static bool HasKey(string key) => P.ContainsKey(key);
		public static void Save() {
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(P));
		}
	}

	// Fields only (public ones, inherited too), as Unity's serializer.
	public static class JsonUtility {
		/// <summary>
		/// Private fields marked SerializeField are left out here, though Unity's JsonUtility
		/// writes them.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver {
				Modifiers = { ti => {
					if (ti.Kind == JsonTypeInfoKind.Object)
						for (int i = ti.Properties.Count - 1; i >= 0; i--) if (ti.Properties[i].AttributeProvider is PropertyInfo) ti.Properties.RemoveAt(i);
				} }
			}
		};
		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}

	public static class Resources {
		// A TextAsset from <output>/Resources/<path>.json (or .txt).
		public static T Load<T>(string path) where T : Object {
			foreach (var ext in new[] { ".json", ".txt" }) {
				string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				// Any T other than TextAsset gets null here, because the cast fails; Unity also
				// loads other asset types such as prefabs.
				if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) } as T;
			}
			return null;
		}
		// Live scene objects of type T, inactive ones included, prefabs not.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object {
			var l = new List<T>();
			foreach (var g in Engine.objects) {
				if (g is T x) l.Add(x);
				foreach (var c in g.comps) if (!c.destroyed && c is T t) l.Add(t);
			}
			return l.ToArray();
		}
	}

	public class TextAsset : Object {
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}
}

namespace UnityEngine.Analytics {
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

	public static class Analytics {
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			var parts = new List<string>();
			if (eventData != null) foreach (var kv in eventData) parts.Add(kv.Key + "=" + kv.Value);
			System.Console.Out.WriteLine("Analytics: " + customEventName + " {" + string.Join(", ", parts) + "}");
			// Always Ok and only printed here; Unity sends the event and can return the other
			// results.
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.CrashLog {
	// After Init, every logged exception is also printed as a crash report.
	public static class CrashReporting {
		internal static string id;
		public static void Init(string appId) => id = appId;
	}
}
