// Stand-in for the Unity engine: game objects. Not Unity's code; just enough for the scripts to run.
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {
		internal readonly List<Component> comps = new List<Component>();
		internal bool prefab;
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			EngineHost.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parentT == null || transform.parentT.go.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			if (!value) {
				foreach (Coroutine c in EngineHost.coroutines)
					if (!c.mb.go.activeInHierarchy) c.done = true;
			} else if (EngineHost.started && !prefab) {
				EngineHost.Wake(this);
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour mb && EngineHost.started && !prefab && activeInHierarchy) EngineHost.Awake(mb);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in comps)
				if (c is T t) return t;
			return default(T);
		}

		// Calls the named method, private too, on every script of the object.
		public void SendMessage(string methodName, object value = null) {
			// When no script has the method, this stub does nothing, while Unity's default
			// SendMessage logs an error for a message without a receiver.
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) EngineHost.Call(mb, methodName, value);
		}

		public static GameObject Find(string name) {
			foreach (GameObject g in EngineHost.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return EngineHost.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
