// Stand-in for the Unity engine: colliders, bodies, overlap messages and SphereCast; no physics solver. Not Unity's code; just enough for the scripts to run.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal Vector3 min, max;
		internal long seen;

		// World box: axis-aligned, rotation ignored.
		internal void Bounds() {
			Vector3 s = transform.lossyScale, c = transform.position + Vector3.Scale(center, s), e = Vector3.Scale(size, s) / 2;
			e = new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
			min = c - e;
			max = c + e;
		}
	}

	// Holds velocity and the rest; a body that is not kinematic moves by its velocity each step. Gravity is not simulated.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		internal sealed class Pair {
			internal BoxCollider a, b;
			internal bool trigger;
		}

		internal static Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();
		static Dictionary<long, Pair> next = new Dictionary<long, Pair>();
		static readonly List<BoxCollider> boxes = new List<BoxCollider>();
		static readonly List<Pair> entered = new List<Pair>(), left = new List<Pair>();

		static void Collect() {
			boxes.Clear();
			foreach (GameObject g in EngineHost.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (c is BoxCollider b && b.enabled) {
							b.Bounds();
							boxes.Add(b);
						}
		}

		// Moves the bodies, then finds the boxes that started or stopped overlapping (sweep along z).
		internal static void Step() {
			foreach (GameObject g in EngineHost.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.comps)
						if (c is Rigidbody r && !r.isKinematic) g.transform.position += r.velocity * Time.deltaTime;
			Collect();
			boxes.Sort((p, q) => p.min.z.CompareTo(q.min.z));
			next.Clear();
			entered.Clear();
			left.Clear();
			for (int i = 0; i < boxes.Count; i++) {
				BoxCollider a = boxes[i];
				a.seen = EngineHost.frame;
				for (int j = i + 1; j < boxes.Count && boxes[j].min.z < a.max.z; j++) {
					BoxCollider b = boxes[j];
					if (b.go == a.go || b.min.x >= a.max.x || a.min.x >= b.max.x || b.min.y >= a.max.y || a.min.y >= b.max.y) continue;
					long key = a.id < b.id ? (long)a.id << 32 | (uint)b.id : (long)b.id << 32 | (uint)a.id;
					if (!pairs.TryGetValue(key, out Pair p)) entered.Add(p = new Pair { a = a, b = b, trigger = a.isTrigger || b.isTrigger });
					next[key] = p;
				}
			}
			foreach (KeyValuePair<long, Pair> kv in pairs)
				if (!next.ContainsKey(kv.Key) && kv.Value.a.seen == EngineHost.frame && kv.Value.b.seen == EngineHost.frame) left.Add(kv.Value);
			(pairs, next) = (next, pairs);
			foreach (Pair p in left)
				if (p.trigger) {
					Tell(p.a, EngineHost.TRIGGER_EXIT, p.b);
					Tell(p.b, EngineHost.TRIGGER_EXIT, p.a);
				}
			foreach (Pair p in entered)
				if (p.trigger) {
					Tell(p.a, EngineHost.TRIGGER_ENTER, p.b);
					Tell(p.b, EngineHost.TRIGGER_ENTER, p.a);
				} else {
					Tell(p.a, EngineHost.COLLISION_ENTER, new Collision { collider = p.b });
					Tell(p.b, EngineHost.COLLISION_ENTER, new Collision { collider = p.a });
				}
		}

		// Messages go to the scripts on the collider's own object.
		static void Tell(Collider self, int msg, object arg) {
			if (self.destroyed) return;
			foreach (Component c in self.go.comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) EngineHost.Send(mb, msg, arg);
		}

		// The nearest box that the sphere meets along the ray (each box grown by the radius); boxes the sphere
		// already touches at the origin are left out.
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default(RaycastHit);
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			Collect();
			foreach (BoxCollider b in boxes) {
				float near = float.MinValue, far = maxDistance;
				if (Slab(origin.x, d.x, b.min.x - radius, b.max.x + radius, ref near, ref far)
					&& Slab(origin.y, d.y, b.min.y - radius, b.max.y + radius, ref near, ref far)
					&& Slab(origin.z, d.z, b.min.z - radius, b.max.z + radius, ref near, ref far)
					&& near >= 0 && near <= far && near < best) {
					best = near;
					Vector3 c = origin + d * near;
					hitInfo = new RaycastHit { collider = b, distance = near, point = new Vector3(Mathf.Clamp(c.x, b.min.x, b.max.x), Mathf.Clamp(c.y, b.min.y, b.max.y), Mathf.Clamp(c.z, b.min.z, b.max.z)) };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far) {
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float t0 = (lo - o) / d, t1 = (hi - o) / d;
			near = Math.Max(near, Math.Min(t0, t1));
			far = Math.Min(far, Math.Max(t0, t1));
			return near <= far;
		}
	}
}
