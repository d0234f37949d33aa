// Stand-in for the Unity engine: time, input, logging, saved preferences, application, web requests, renderer. Not Unity's code; just enough for the scripts to run.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	// What the scripts read; the host sets it.
	public static class Input {
		static readonly HashSet<int> buttons = new HashSet<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		/// <summary>
		/// An axis never set reads 0 in this stub, while Unity throws for an axis name that is not
		/// set up in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

		public static void SetMouseButton(int button, bool down) {
			if (down) buttons.Add(button);
			else buttons.Remove(button);
		}

		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void Clear() {
			buttons.Clear();
			axes.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	// Kept in memory.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T def) { return prefs.TryGetValue(key, out object v) && v is T t ? t : def; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum RuntimePlatform { Android, LinuxPlayer }

	// Records what was asked: the last address opened and the last level loaded.
	public static class Application {
		public static string lastOpenedURL;
		public static int lastLoadedLevel = -1;
		/// <summary>
		/// This always reports LinuxPlayer, so Android-only branches never run here; Unity reports
		/// the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static void OpenURL(string url) { lastOpenedURL = url; }

		public static AsyncOperation LoadLevelAsync(int index) {
			lastLoadedLevel = index;
			return new AsyncOperation();
		}
	}

	public class AsyncOperation : YieldInstruction {
		/// <summary>
		/// This is done at once and no level is loaded, while Unity's operation is done only after
		/// the level has loaded.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	// A real HTTP GET, started at construction and run in the background.
	public class WWW {
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		volatile bool done;
		string body, err;

		public WWW(string url) {
			Task.Run(async () => {
				try {
					HttpResponseMessage r = await http.GetAsync(url);
					body = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				} catch (Exception e) {
					err = e.Message;
				}
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		public string text { get { return done ? body ?? "" : ""; } }
		public string error { get { return done ? err : null; } }
		public float progress { get { return done ? 1 : 0; } }
	}

	public class Renderer : Component {
		Material mat;
		/// <summary>
		/// The first read creates a blank Material, while Unity copies the renderer's shared
		/// material.
		/// </summary>
		public Material material { get { return mat ?? (mat = new Material()); } }
	}

	public class Material : Object {
		public Vector2 mainTextureScale = new Vector2(1, 1), mainTextureOffset;
	}

	public class AnimationCurve { }
}
