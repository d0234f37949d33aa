// Stand-in for the Unity engine: transforms. Not Unity's code; just enough for the scripts to run.
using System.Collections.Generic;

namespace UnityEngine {

	public enum Space { World, Self }

	public class Transform : Component {
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		internal Transform() { }

		/// <summary>
		/// This stub only reads the parent; Unity's parent can also be assigned.
		/// </summary>
		public Transform parent { get { return parentT; } }

		public void SetParent(Transform p, bool worldPositionStays = true) {
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScale = Div(scale, p == null ? Vector3.one : p.lossyScale);
			}
			Place(go, p != null && p.go.prefab);
		}

		// Under a prefab an object is out of the scene; elsewhere it is in it.
		static void Place(GameObject g, bool prefab) {
			if (g.prefab != prefab) {
				g.prefab = prefab;
				if (prefab) EngineHost.objects.Remove(g);
				else EngineHost.objects.Add(g);
			}
			foreach (Transform c in g.transform.children) Place(c.go, prefab);
		}

		static Vector3 Div(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition) + parentT.position; }
			set { localPosition = parentT == null ? value : Div(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale); }
		}

		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		/// <summary>
		/// This stub only reads eulerAngles; assigning Unity's eulerAngles sets the rotation.
		/// </summary>
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		// "A/B/C" below this transform, inactive children too.
		public Transform Find(string path) {
			Transform t = this;
			foreach (string n in path.Split('/')) {
				t = t.children.Find(c => c.name == n);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) {
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}
	}
}
