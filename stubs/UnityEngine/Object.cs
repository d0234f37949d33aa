// Stand-in for the Unity engine: objects, components, Destroy and Instantiate. Not Unity's code; just enough for the scripts to run.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		static int ids;
		internal int id = ++ids;
		internal bool destroyed;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		// A destroyed object equals null and tests false.
		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : (object)a == b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return id; }
		/// <summary>
		/// This stub returns only the name; Unity's ToString adds the type in parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		// Removed at the end of the step, or once t scaled seconds have passed.
		public static void Destroy(Object obj, float t = 0) {
			if (obj) EngineHost.destroys.Add(new EngineHost.Pending { obj = obj, due = EngineHost.now + t });
		}

		public static void DestroyObject(Object obj, float t = 0) { Destroy(obj, t); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject src = original as GameObject ?? ((Component)(Object)original).go;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			// Here, fields that hold neither arrays nor objects inside the copied hierarchy stay
			// shared with the original, so a cloned script's List is the same list; Unity gives
			// the clone its own copy of a serialized list.
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					for (Type t = c.GetType(); t.Namespace != "UnityEngine"; t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(c, Remap(f.GetValue(c), map));
			if (EngineHost.started) EngineHost.Wake(root);
			return (T)map[original];
		}

		// Field values that point inside the copied hierarchy point at the copy's counterparts; arrays are copied.
		static object Remap(object v, Dictionary<Object, Object> map) {
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : v;
			if (!(v is Array a)) return v;
			a = (Array)a.Clone();
			if (typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
			return a;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject(src.name) { tag = src.tag };
			g.activeSelf = src.activeSelf;
			Transform t = g.transform, st = src.transform;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) {
				t.parentT = parent;
				parent.children.Add(t);
			}
			map[src] = g;
			map[st] = t;
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				var k = (Component)c.MemberwiseClone();
				k.id = ++ids;
				k.go = g;
				if (k is MonoBehaviour mb) mb.awoken = mb.started = false;
				g.comps.Add(k);
				map[c] = k;
			}
			foreach (Transform ch in st.children) CloneTree(ch.go, t, map);
			return g;
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}
}
