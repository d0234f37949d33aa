// Stand-in for the Unity engine: the frame loop that the host (example program, tests) drives. Not Unity's code; just enough for the scripts to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class EngineHost {
		internal const double Eps = 1e-5;
		internal static readonly List<GameObject> objects = new List<GameObject>(), prefabs = new List<GameObject>();
		internal static readonly List<Pending> destroys = new List<Pending>(), invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool started;
		internal static double now;
		internal static long frame;
		static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string), Msg> methods = new Dictionary<(Type, string), Msg>();
		static readonly Dictionary<Type, Msg[]> msgTable = new Dictionary<Type, Msg[]>();
		static readonly string[] names = { "Awake", "Start", "FixedUpdate", "Update", "LateUpdate", "OnTriggerEnter", "OnTriggerExit", "OnCollisionEnter" };
		internal const int AWAKE = 0, START = 1, FIXED = 2, UPDATE = 3, LATE = 4, TRIGGER_ENTER = 5, TRIGGER_EXIT = 6, COLLISION_ENTER = 7;

		internal sealed class Pending {
			internal Object obj;
			internal double due;
			internal string name;
		}

		internal sealed class Msg {
			internal MethodInfo mi;
			internal bool arg;
		}

		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) Kill(g);
			foreach (GameObject g in prefabs) Kill(g);
			objects.Clear();
			prefabs.Clear();
			destroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			Physics.pairs.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Application.lastOpenedURL = null;
			Application.lastLoadedLevel = -1;
			started = false;
			now = frame = 0;
			Time.time = Time.fixedTime = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0.02f;
		}

		public static GameObject Prefab(string name) {
			var g = new GameObject(name) { prefab = true };
			objects.RemoveAt(objects.Count - 1);
			prefabs.Add(g);
			return g;
		}

		public static void Steps(int n) {
			for (int i = 0; i < n; i++) Step();
		}

		public static void RunSeconds(float seconds) { Steps((int)Math.Round(seconds / 0.02)); }

		// One frame: Awake, Start, FixedUpdate and physics (not while timeScale is 0), Update, LateUpdate,
		// due Invokes, coroutines, then pending destroys.
		public static void Step() {
			started = true;
			frame++;
			// Each step adds a fixed 0.02 scaled seconds, while Unity's deltaTime follows real
			// frame time. FixedUpdate and physics therefore run exactly once per step here, where
			// Unity may run them zero or several times in a frame.
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			// Time.time and Time.fixedTime are always equal in this stub. In Unity, fixedTime can
			// trail time during Update.
			Time.time = Time.fixedTime = (float)now;
			live.Clear();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (c is MonoBehaviour mb) live.Add(mb);
			foreach (MonoBehaviour mb in live)
				if (mb.go.activeInHierarchy) Awake(mb);
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Live(mb)) {
					mb.started = true;
					Send(mb, START);
				}
			if (Time.timeScale > 0) {
				Run(FIXED);
				Physics.Step();
			}
			Run(UPDATE);
			Run(LATE);
			RunDue(invokes, true);
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.mb.destroyed || !c.mb.go.activeInHierarchy) c.done = true;
				else if (Ready(c)) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			RunDue(destroys, false);
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

		static void Run(int msg) {
			foreach (MonoBehaviour mb in live)
				if (mb.started && Live(mb)) Send(mb, msg);
		}

		static void RunDue(List<Pending> list, bool invoke) {
			for (int i = 0; i < list.Count;) {
				Pending p = list[i];
				if (p.obj.destroyed || p.due <= now + Eps) {
					list.RemoveAt(i);
					if (p.obj.destroyed) continue;
					if (invoke) Call((MonoBehaviour)p.obj, p.name);
					else DestroyNow(p.obj);
				} else {
					i++;
				}
			}
		}

		internal static bool Advance(Coroutine c) {
			try {
				if (c.it.MoveNext()) {
					c.wait = c.it.Current;
					c.step = frame;
					if (c.wait is WaitForSeconds w) c.due = now + w.seconds;
					return true;
				}
			} catch (Exception e) {
				Debug.LogError(e);
			}
			c.done = true;
			return false;
		}

		static bool Ready(Coroutine c) {
			object w = c.wait;
			if (frame <= c.step) return false;
			if (w is WaitForSeconds) return now >= c.due - Eps;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			return !(w is Coroutine k) || k.done;
		}

		internal static void Awake(MonoBehaviour mb) {
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Send(mb, AWAKE);
		}

		// Awake for the scripts of an object and its children that are now active and never woke.
		internal static void Wake(GameObject g) {
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour mb) Awake(mb);
			foreach (Transform t in g.transform.children.ToArray()) Wake(t.go);
		}

		internal static void DestroyNow(Object o) {
			if (o is GameObject g) {
				Transform p = g.transform.parentT;
				if (p != null) p.children.Remove(g.transform);
				Kill(g);
			} else if (o is Component c) {
				if (c is Transform) return;
				c.go.comps.Remove(c);
			}
			o.destroyed = true;
		}

		static void Kill(GameObject g) {
			if (g.destroyed) return;
			foreach (Transform t in g.transform.children) Kill(t.go);
			foreach (Component c in g.comps) c.destroyed = true;
			g.destroyed = true;
			if (!g.prefab) objects.Remove(g);
		}

		// The method of that name (private too, or in a base class) with no parameter or one.
		static Msg Lookup(Type type, string name) {
			if (methods.TryGetValue((type, name), out Msg m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int n = mi.GetParameters().Length;
					if (mi.Name == name && n <= 1) {
						m = new Msg { mi = mi, arg = n == 1 };
						break;
					}
				}
			return methods[(type, name)] = m;
		}

		internal static void Send(MonoBehaviour mb, int msg, object arg = null) {
			if (mb.msgs == null && !msgTable.TryGetValue(mb.GetType(), out mb.msgs))
				msgTable[mb.GetType()] = mb.msgs = Array.ConvertAll(names, n => Lookup(mb.GetType(), n));
			Msg m = mb.msgs[msg];
			if (m != null && Call(mb, m, arg) is IEnumerator e) mb.StartCoroutine(e);
		}

		internal static object Call(MonoBehaviour mb, string name, object arg = null) {
			Msg m = Lookup(mb.GetType(), name);
			return m == null ? null : Call(mb, m, arg);
		}

		// An exception in a script is written out and the frame goes on, as in the engine.
		static object Call(MonoBehaviour mb, Msg m, object arg) {
			try {
				return m.mi.Invoke(mb, m.arg ? new[] { arg } : null);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}
}
