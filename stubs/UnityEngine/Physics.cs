// Stand-in for the Unity engine: colliders, rigidbodies, the character controller, ray and line
// casts, and trigger messages. Spheres, boxes (oriented) and upright capsules only.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public abstract class Collider : Component {
		public bool isTrigger;
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }

		internal bool Live { get { return this && _enabled && gameObject.active && !gameObject.asset; } }

		// The point of the collider nearest to p (p itself when inside).
		internal abstract Vector3 Closest(Vector3 p);
		// A core segment and a radius for spheres and capsules; boxes have none.
		internal virtual bool Core(out Vector3 a, out Vector3 b, out float radius) { a = b = Vector3.zero; radius = 0; return false; }
		internal abstract bool Ray(Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal);
	}

	public class SphereCollider : Collider {
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
		internal override bool Core(out Vector3 a, out Vector3 b, out float r) {
			a = b = transform.TransformPoint(center);
			r = WorldRadius;
			return true;
		}
		internal override Vector3 Closest(Vector3 p) {
			Core(out Vector3 c, out _, out float r);
			Vector3 d = p - c;
			return d.magnitude <= r ? p : c + d.normalized * r;
		}
		internal override bool Ray(Vector3 o, Vector3 d, float max, out float t, out Vector3 n) {
			Core(out Vector3 c, out _, out float r);
			return Shapes.RaySphere(o, d, c, r, max, out t, out n);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 Closest(Vector3 p) {
			Vector3 local = transform.InverseTransformPoint(p) - center, h = size * 0.5f;
			Vector3 q = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
			return transform.TransformPoint(q + center);
		}
		internal override bool Ray(Vector3 o, Vector3 d, float max, out float t, out Vector3 n) {
			t = 0;
			n = Vector3.zero;
			Vector3 scale = transform.lossyScale, h = size * 0.5f;
			Vector3 lo = transform.InverseTransformPoint(o) - center;
			Vector3 ld = transform.InverseTransformPoint(o + d) - center - lo;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++) {
				if (Mathf.Abs(ld[i]) < 1e-9f) {
					if (lo[i] < -h[i] || lo[i] > h[i]) return false;
					continue;
				}
				float t1 = (-h[i] - lo[i]) / ld[i], t2 = (h[i] - lo[i]) / ld[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = i; }
				far = Mathf.Min(far, t2);
				if (near > far) return false;
			}
			if (far < 0 || near < 0) return false;
			t = near;
			if (t > max) return false;
			Vector3 ln = Vector3.zero;
			if (axis >= 0) ln[axis] = ld[axis] > 0 ? -1 : 1;
			n = transform.TransformDirection(ln).normalized;
			return true;
		}
	}

	// An upright capsule that Move slides out of other solid colliders.
	public class CharacterController : Collider {
		public float radius = 0.5f;
		public float height = 2f;
		public Vector3 center = Vector3.zero;
		public Vector3 velocity { get; private set; }

		internal override bool Core(out Vector3 a, out Vector3 b, out float r) {
			Vector3 c = transform.position + center;
			r = radius;
			float half = Mathf.Max(height * 0.5f - radius, 0);
			a = c - Vector3.up * half;
			b = c + Vector3.up * half;
			return true;
		}
		internal override Vector3 Closest(Vector3 p) {
			Core(out Vector3 a, out Vector3 b, out float r);
			Vector3 c = Shapes.OnSegment(a, b, p), d = p - c;
			return d.magnitude <= r ? p : c + d.normalized * r;
		}
		internal override bool Ray(Vector3 o, Vector3 d, float max, out float t, out Vector3 n) {
			Core(out Vector3 a, out Vector3 b, out float r);
			return Shapes.RayCapsule(o, d, a, b, r, max, out t, out n);
		}

		// Moves in steps of at most half the radius, sliding out of solid colliders after each,
		// so a fast move does not pass through them.
		public void Move(Vector3 motion) {
			// Unlike Unity's Move, which returns CollisionFlags and obeys slope and step limits,
			// this returns nothing and only pushes the capsule out of overlaps.
			Vector3 start = transform.position;
			List<Collider> solids = Physics.Colliders().FindAll(c => c != this && !c.isTrigger && !c.transform.IsChildOf(transform));
			int steps = Math.Max(1, (int)Math.Ceiling(motion.magnitude / (radius * 0.5f)));
			for (int step = 0; step < steps; step++) {
				transform.position += motion / steps;
				for (int pass = 0; pass < 3; pass++) {
					bool moved = false;
					foreach (Collider other in solids) {
						if (!Shapes.Penetration(this, other, out Vector3 push)) continue;
						transform.position += push;
						moved = true;
					}
					if (!moved) break;
				}
			}
			velocity = (transform.position - start) / Time.deltaTime;
		}
	}

	/// <summary>
	/// Unlike Unity's, these rigidbodies have no mass or drag: Step only adds gravity and moves
	/// them by their velocity, and they never collide with or get pushed out of colliders.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	/// <summary>
	/// In Unity, LayerMask is a struct that can be a field and converts to and from an int; here it
	/// is a static class holding only the layer names and NameToLayer.
	/// </summary>
	public static class LayerMask {
		// The project's layer names; the host fills the user layers (8 and up).
		public static readonly string[] names = new string[32];
		static LayerMask() {
			names[0] = "Default";
			names[1] = "TransparentFX";
			names[2] = "Ignore Raycast";
			names[4] = "Water";
		}
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public static class Physics {
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static List<(Collider, Collider)> touchingOrder = new List<(Collider, Collider)>();

		internal static List<Collider> Colliders() {
			List<Collider> list = new List<Collider>();
			foreach (Object o in Engine.FindAll(typeof(Collider))) {
				Collider c = (Collider)o;
				if (c.Live) list.Add(c);
			}
			return list;
		}

		internal static void Reset() {
			touching.Clear();
			touchingOrder.Clear();
		}

		// After FixedUpdate: rigidbodies move by their velocity, then trigger messages go out.
		internal static void Step() {
			foreach (Object o in Engine.FindAll(typeof(Rigidbody))) {
				Rigidbody r = (Rigidbody)o;
				if (r.isKinematic) continue;
				if (r.useGravity) r.velocity += gravity * Time.deltaTime;
				r.transform.position += r.velocity * Time.deltaTime;
			}
			// Pairs go out in the colliders' scene order, so runs repeat.
			List<Collider> all = Colliders();
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// Pairs of two solid colliders are skipped, so the OnCollisionEnter, Stay and
					// Exit messages that Unity sends for touching solid rigidbodies never arrive
					// here.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.gameObject == b.gameObject || !Moves(a) && !Moves(b)) continue;
					if (Shapes.Penetration(a, b, out _)) now.Add((a, b));
				}
			}
			HashSet<(Collider, Collider)> current = new HashSet<(Collider, Collider)>(now);
			foreach (var pair in now) Send(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in touchingOrder) if (!current.Contains(pair) && pair.Item1 && pair.Item2) Send(pair, "OnTriggerExit");
			touching = current;
			touchingOrder = now;
		}

		static bool Moves(Collider c) { return c is CharacterController || c.rigidbody; }

		static void Send((Collider a, Collider b) pair, string message) {
			if (pair.a && pair.b) pair.a.gameObject.SendMessage(message, pair.b, SendMessageOptions.DontRequireReceiver);
			if (pair.a && pair.b) pair.b.gameObject.SendMessage(message, pair.a, SendMessageOptions.DontRequireReceiver);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float best = distance;
			bool found = false;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (!c.Ray(origin, direction, best, out float t, out Vector3 n)) continue;
				best = t;
				found = true;
				hitInfo = new RaycastHit { point = origin + direction * t, normal = n, distance = t, collider = c };
			}
			return found;
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
		}
	}

	static class Shapes {
		internal static Vector3 OnSegment(Vector3 a, Vector3 b, Vector3 p) {
			Vector3 ab = b - a;
			float len = Vector3.Dot(ab, ab);
			if (len < 1e-12f) return a;
			return a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / len);
		}

		static void SegmentsClosest(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2) {
			c1 = p1;
			c2 = OnSegment(p2, q2, c1);
			for (int i = 0; i < 4; i++) {
				c1 = OnSegment(p1, q1, c2);
				c2 = OnSegment(p2, q2, c1);
			}
		}

		// Whether a and b overlap, and the push that moves a out of b.
		internal static bool Penetration(Collider a, Collider b, out Vector3 push) {
			push = Vector3.zero;
			bool aRound = a.Core(out Vector3 a1, out Vector3 a2, out float ar);
			bool bRound = b.Core(out Vector3 b1, out Vector3 b2, out float br);
			if (aRound && bRound) {
				SegmentsClosest(a1, a2, b1, b2, out Vector3 ca, out Vector3 cb);
				Vector3 d = ca - cb;
				float dist = d.magnitude;
				if (dist >= ar + br) return false;
				push = (dist > 1e-6f ? d / dist : Vector3.up) * (ar + br - dist);
				return true;
			}
			if (aRound || bRound) {
				bool flip = !aRound;
				Vector3 s1 = flip ? b1 : a1, s2 = flip ? b2 : a2;
				float r = flip ? br : ar;
				Collider box = flip ? a : b;
				Vector3 onSeg = OnSegment(s1, s2, box.transform.position), onBox = onSeg;
				for (int i = 0; i < 4; i++) {
					onBox = box.Closest(onSeg);
					onSeg = OnSegment(s1, s2, onBox);
				}
				Vector3 d = onSeg - onBox;
				float dist = d.magnitude;
				if (dist >= r) return false;
				if (dist > 1e-6f) push = d / dist * (r - dist);
				else push = OutOfBox((BoxCollider)box, onSeg) + OutOfBoxNormal((BoxCollider)box, onSeg) * r;
				if (flip) push = -push;
				return true;
			}
			Vector3 pa = a.Closest(b.transform.position), pb = b.Closest(a.transform.position);
			if (b.Closest(pa) == pa || a.Closest(pb) == pb) {
				push = (a.transform.position - b.transform.position).normalized * 0.01f;
				return true;
			}
			return false;
		}

		// From a point inside a box to its nearest face, and that face's outward normal.
		static int NearestFace(BoxCollider box, Vector3 p, out Vector3 local, out Vector3 half) {
			local = box.transform.InverseTransformPoint(p) - box.center;
			half = box.size * 0.5f;
			int axis = 0;
			float least = Mathf.Infinity;
			for (int i = 0; i < 3; i++) {
				float gap = half[i] - Mathf.Abs(local[i]);
				if (gap < least) { least = gap; axis = i; }
			}
			return axis;
		}

		static Vector3 OutOfBox(BoxCollider box, Vector3 p) {
			int axis = NearestFace(box, p, out Vector3 local, out Vector3 half);
			Vector3 face = local;
			face[axis] = local[axis] >= 0 ? half[axis] : -half[axis];
			return box.transform.TransformPoint(face + box.center) - p;
		}

		static Vector3 OutOfBoxNormal(BoxCollider box, Vector3 p) {
			int axis = NearestFace(box, p, out Vector3 local, out _);
			Vector3 n = Vector3.zero;
			n[axis] = local[axis] >= 0 ? 1 : -1;
			return box.transform.TransformDirection(n).normalized;
		}

		internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, float max, out float t, out Vector3 n) {
			t = 0;
			n = Vector3.zero;
			Vector3 m = o - c;
			float b = Vector3.Dot(m, d), k = Vector3.Dot(m, m) - r * r;
			// A ray that starts inside a collider does not hit it, as in the engine.
			if (k <= 0 || b > 0) return false;
			float disc = b * b - k;
			if (disc < 0) return false;
			t = Mathf.Max(-b - Mathf.Sqrt(disc), 0);
			if (t > max) return false;
			n = (o + d * t - c).normalized;
			return true;
		}

		internal static bool RayCapsule(Vector3 o, Vector3 d, Vector3 a, Vector3 b, float r, float max, out float t, out Vector3 n) {
			// Closest approach of the ray to the core segment, then a sphere test there.
			float span = Mathf.Min(max, 1e6f);
			SegmentsClosest(o, o + d * span, a, b, out _, out Vector3 onCore);
			return RaySphere(o, d, onCore, r, max, out t, out n);
		}
	}
}
