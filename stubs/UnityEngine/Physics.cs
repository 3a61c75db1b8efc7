// Stand-in for the Unity engine (UnityEngine): physics on a flat world whose floor is y = 0. Colliders are
// spheres or upright capsules; each step sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to the scripts
// of both objects of a trigger overlap (Exit also when one side is disabled or destroyed). Raycasts hit the
// enabled colliders nearest first, honouring the layer mask; a collider the ray starts inside is not hit.
// Bodies do not collide with each other: nothing blocks movement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public Vector3 center;

		/// <summary>The world-space shape: a vertical segment from bottom to top, swept by radius.</summary>
		internal virtual void Shape(out Vector3 bottom, out Vector3 top, out float radius)
		{
			bottom = top = transform.TransformPoint(center);
			radius = 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override void Shape(out Vector3 bottom, out Vector3 top, out float r)
		{
			bottom = top = transform.TransformPoint(center);
			r = radius;
		}
	}

	/// <summary>An upright capsule; in this stand-in its centre defaults to (0, 1, 0) so a body stands on the floor.</summary>
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		public CapsuleCollider() { center = new Vector3(0, 1, 0); }
		internal override void Shape(out Vector3 bottom, out Vector3 top, out float r)
		{
			Vector3 c = transform.TransformPoint(center);
			float half = Math.Max(0f, height / 2f - radius);
			bottom = c - Vector3.up * half;
			top = c + Vector3.up * half;
			r = radius;
		}
	}

	/// <summary>Moves by the given motion and stays on the floor; velocity is the last move's speed.</summary>
	public class CharacterController : CapsuleCollider
	{
		public Vector3 velocity { get; private set; }
		public void Move(Vector3 motion)
		{
			Vector3 from = transform.position, to = from + motion;
			if (to.y < 0f) to.y = 0f;
			transform.position = to;
			velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, detectCollisions = true;
		public float mass = 1f;
		public Vector3 centerOfMass, velocity;
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		/// <summary>Pushes the body away from the explosion, weaker with distance, nothing beyond the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
		{
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (isKinematic || dist > explosionRadius) return;
			Vector3 dir = (d.normalized + Vector3.up * upwardsModifier).normalized;
			velocity += dir * (explosionForce * (1f - dist / Math.Max(explosionRadius, 1e-3f)) / mass);
		}
	}

	public class CharacterJoint : Component
	{
		public bool enableProjection;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		struct Pair : IEquatable<Pair>
		{
			public Collider a, b;
			public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b); }
			public override int GetHashCode() { return HashCode.Combine(a.id, b.id); }
		}

		static HashSet<Pair> touching = new HashSet<Pair>();

		internal static void Reset() { touching.Clear(); }

		static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
			return list;
		}

		static bool Related(GameObject x, GameObject y)
		{
			for (Transform t = x.transform; t != null; t = t.parent) if (t == y.transform) return true;
			for (Transform t = y.transform; t != null; t = t.parent) if (t == x.transform) return true;
			return false;
		}

		static float Gap(Collider p, Collider q)
		{
			Vector3 pb, pt, qb, qt; float pr, qr;
			p.Shape(out pb, out pt, out pr);
			q.Shape(out qb, out qt, out qr);
			float h = new Vector2(pb.x - qb.x, pb.z - qb.z).magnitude;
			float v = Math.Max(0f, Math.Max(qb.y - pt.y, pb.y - qt.y));
			return (float)Math.Sqrt(h * h + v * v) - pr - qr;
		}

		internal static void Step()
		{
			foreach (GameObject go in Engine.LiveObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is UnityEngine.AI.NavMeshAgent agent && agent.isActiveAndEnabled) agent.Tick(Time.deltaTime);

			List<Collider> cols = Live();
			HashSet<Pair> now = new HashSet<Pair>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					if (!(a.isTrigger || b.isTrigger) || Related(a.gameObject, b.gameObject) || Gap(a, b) >= 0f) continue;
					now.Add(a.id < b.id ? new Pair { a = a, b = b } : new Pair { a = b, b = a });
				}
			HashSet<Pair> before = touching;
			touching = now;
			foreach (Pair p in now) Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (Pair p in before) if (!now.Contains(p)) Send(p, "OnTriggerExit");
		}

		static void Send(Pair p, string message)
		{
			Engine.SendToObject(p.a.gameObject, message, p.b);
			Engine.SendToObject(p.b.gameObject, message, p.a);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~0)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = ~0)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = ~0)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Live())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = Entry(c, origin, d);
				if (t > 0 && t <= best)
				{
					best = t;
					found = true;
					Vector3 b, top; float r;
					c.Shape(out b, out top, out r);
					Vector3 p = origin + d * t;
					Vector3 axis = new Vector3(b.x, Mathf.Clamp(p.y, b.y, top.y), b.z);
					hitInfo = new RaycastHit { collider = c, point = p, distance = t, normal = (p - axis).normalized };
				}
			}
			return found;
		}

		/// <summary>Distance along the ray to where it enters the collider, or -1.</summary>
		static float Entry(Collider c, Vector3 o, Vector3 d)
		{
			Vector3 b, top; float r;
			c.Shape(out b, out top, out r);
			Vector3 axis = new Vector3(b.x, Mathf.Clamp(o.y, b.y, top.y), b.z);
			if (Vector3.Distance(axis, o) < r) return -1f;
			float best = float.MaxValue;
			// The side of the cylinder between the two caps.
			float px = o.x - b.x, pz = o.z - b.z;
			float A = d.x * d.x + d.z * d.z, B = 2 * (px * d.x + pz * d.z), C = px * px + pz * pz - r * r;
			if (A > 1e-9f && B * B - 4 * A * C >= 0)
			{
				float t = (-B - (float)Math.Sqrt(B * B - 4 * A * C)) / (2 * A);
				float y = o.y + t * d.y;
				if (t > 0 && y >= b.y && y <= top.y) best = t;
			}
			foreach (Vector3 s in new[] { b, top })
			{
				Vector3 oc = o - s;
				float bq = Vector3.Dot(oc, d), cq = oc.sqrMagnitude - r * r, disc = bq * bq - cq;
				if (disc < 0) continue;
				float t = -bq - (float)Math.Sqrt(disc);
				if (t > 0 && t < best) best = t;
			}
			return best == float.MaxValue ? -1f : best;
		}
	}
}
