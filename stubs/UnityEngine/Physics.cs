// Stand-in for the engine's physics, plain and in the plane of the screen (x, y; depth only orders
// what a ray from the camera meets first). Boxes are axis aligned. Each fixed step moves the
// dynamic bodies (gravity, forces, drag, constraints), pushes them out of what they overlap and
// takes away the speed into it (with a little friction), so they come to rest, then sends
// OnCollisionEnter/Stay/Exit and OnTriggerEnter/Exit to both sides.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotationZ = 64,
		FreezePosition = 14,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		Vector3 mVelocity;
		internal Vector3 acceleration;
		/// <summary>
		/// Only Sleep() sets this: bodies here never fall asleep by themselves, while Unity puts a
		/// body to sleep once it moves slower than its sleep threshold.
		/// </summary>
		internal bool sleeping;

		public Vector3 angularVelocity;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		public Vector3 velocity
		{
			get { return mVelocity; }
			set { mVelocity = value; sleeping = false; }
		}

		// Every body has a mass of 1, so a force is the acceleration it gives.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			acceleration += force;
			sleeping = false;
		}

		// Pushes away from the explosion, less the farther off; the explosion seems to sit
		// upwardsModifier below its position, so bodies are lifted too.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 center = transform.position;
			float distance = Vector3.Distance(center, explosionPosition);
			if (explosionRadius > 0 && distance > explosionRadius) return;
			float falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
			Vector3 direction = center - (explosionPosition - Vector3.up * upwardsModifier);
			AddForce(direction.normalized * explosionForce * falloff, ForceMode.Force);
		}

		public void Sleep()
		{
			sleeping = true;
			mVelocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}

		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		internal bool Frozen(RigidbodyConstraints axis) { return (constraints & axis) != 0; }
	}

	public class Collider : Component
	{
		static int nextId;
		internal readonly int id = ++nextId;

		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// Not read by the simulation: there is no bounce, and sliding friction is the fixed
		/// Friction constant, whereas Unity combines the two colliders' materials for friction and
		/// bounciness.
		/// </summary>
		public PhysicMaterial material;

		public Bounds bounds
		{
			get
			{
				Shape s = Physics.ShapeOf(this);
				return new Bounds(s.center, new Vector3(s.hx * 2, s.hy * 2, s.hz * 2));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	// A collider in world space: a circle when round, else a box of half sizes hx, hy (and hz deep).
	internal struct Shape
	{
		public bool round;
		public Vector3 center;
		public float hx, hy, hz, r;
	}

	public static class Physics
	{
		const float Skin = 0.01f;
		const float Friction = 0.1f;

		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		static readonly HashSet<long> ignored = new HashSet<long>();
		static Dictionary<long, Collision[]> touching = new Dictionary<long, Collision[]>();
		static Dictionary<long, Collider[]> inside = new Dictionary<long, Collider[]>();

		static long Key(Collider a, Collider b)
		{
			return a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
		}

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(Key(a, b)); }

		internal static Shape ShapeOf(Collider c)
		{
			Shape s = new Shape();
			Vector3 scale = c.transform.lossyScale;
			SphereCollider sphere = c as SphereCollider;
			if (sphere != null)
			{
				s.round = true;
				s.center = c.transform.TransformPoint(sphere.center);
				// Scales by the larger of x and y only; Unity uses the largest absolute scale of
				// all three axes, z included.
				s.r = sphere.radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
				s.hx = s.hy = s.hz = s.r;
				return s;
			}
			BoxCollider box = (BoxCollider)c;
			s.center = c.transform.TransformPoint(box.center);
			s.hx = Math.Abs(box.size.x * scale.x) * 0.5f;
			s.hy = Math.Abs(box.size.y * scale.y) * 0.5f;
			s.hz = Math.Abs(box.size.z * scale.z) * 0.5f;
			return s;
		}

		// How far a must move along normal to leave b; false when they are apart.
		static bool Overlap(Shape a, Shape b, out Vector3 normal, out float depth)
		{
			normal = Vector3.zero;
			depth = 0;
			if (!a.round && b.round)
			{
				bool hit = Overlap(b, a, out normal, out depth);
				normal = -normal;
				return hit;
			}
			float dx = a.center.x - b.center.x, dy = a.center.y - b.center.y;
			if (a.round && b.round)
			{
				float distance = (float)Math.Sqrt(dx * dx + dy * dy);
				depth = a.r + b.r - distance;
				normal = distance > 1e-5f ? new Vector3(dx / distance, dy / distance, 0) : Vector3.up;
				return depth > -Skin;
			}
			if (a.round)
			{
				float qx = Mathf.Clamp(a.center.x, b.center.x - b.hx, b.center.x + b.hx);
				float qy = Mathf.Clamp(a.center.y, b.center.y - b.hy, b.center.y + b.hy);
				float ox = a.center.x - qx, oy = a.center.y - qy;
				float distance = (float)Math.Sqrt(ox * ox + oy * oy);
				if (distance > 1e-5f)
				{
					depth = a.r - distance;
					normal = new Vector3(ox / distance, oy / distance, 0);
					return depth > -Skin;
				}
			}
			float px = a.hx + b.hx - Math.Abs(dx), py = a.hy + b.hy - Math.Abs(dy);
			if (px <= -Skin || py <= -Skin) return false;
			if (px < py) { normal = new Vector3(Mathf.Sign(dx), 0, 0); depth = px; }
			else { normal = new Vector3(0, Mathf.Sign(dy), 0); depth = py; }
			return true;
		}

		static List<Collider> ActiveColliders()
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.live)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled && !c.destroyed) found.Add((Collider)c);
			return found;
		}

		static bool Dynamic(Rigidbody body) { return body != null && !body.isKinematic; }

		// Along the view axis (the only rays the game casts): the nearest collider, triggers too,
		// whose outline holds the ray's point.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in ActiveColliders())
			{
				Shape s = ShapeOf(c);
				float ox = ray.origin.x - s.center.x, oy = ray.origin.y - s.center.y;
				bool within = s.round ? ox * ox + oy * oy <= s.r * s.r : Math.Abs(ox) <= s.hx && Math.Abs(oy) <= s.hy;
				float d = Math.Max(0, (s.center.z - s.hz - ray.origin.z) * Math.Sign(ray.direction.z));
				if (!within || d > distance || (found && d >= hitInfo.distance)) continue;
				found = true;
				hitInfo.collider = c;
				hitInfo.distance = d;
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			Shape probe = new Shape { round = true, center = position, r = radius };
			List<Collider> found = new List<Collider>();
			Vector3 normal;
			float depth;
			foreach (Collider c in ActiveColliders())
				if (Overlap(probe, ShapeOf(c), out normal, out depth) && depth >= 0) found.Add(c);
			return found.ToArray();
		}

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
			inside.Clear();
		}

		internal static void Simulate(float dt)
		{
			List<Collider> colliders = ActiveColliders();
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.live && go.rigidbody) bodies.Add(go.rigidbody);

			float fastest = 0;
			foreach (Rigidbody b in bodies)
			{
				if (b.isKinematic || b.sleeping) { b.acceleration = Vector3.zero; continue; }
				Vector3 v = b.velocity + ((b.useGravity ? gravity : Vector3.zero) + b.acceleration) * dt;
				b.acceleration = Vector3.zero;
				v *= Mathf.Clamp01(1f - b.drag * dt);
				if (b.Frozen(RigidbodyConstraints.FreezePositionX)) v.x = 0;
				if (b.Frozen(RigidbodyConstraints.FreezePositionY)) v.y = 0;
				if (b.Frozen(RigidbodyConstraints.FreezePositionZ)) v.z = 0;
				b.velocity = v;
				fastest = Math.Max(fastest, v.magnitude);
			}

			Dictionary<long, Collision[]> nowTouching = new Dictionary<long, Collision[]>();
			Dictionary<long, Collider[]> nowInside = new Dictionary<long, Collider[]>();
			int steps = Mathf.Clamp((int)Math.Ceiling(fastest * dt / 4f), 1, 40);
			for (int step = 0; step < steps; step++)
			{
				foreach (Rigidbody b in bodies)
					if (!b.isKinematic && !b.sleeping) b.transform.position += b.velocity * (dt / steps);
				Collide(colliders, nowTouching, nowInside, 1f / steps);
			}

			// Only spin about z is applied, and it is never damped or changed by contacts; the x
			// and y of angularVelocity are kept but do nothing, while Unity applies all three,
			// with angular drag and spin from collisions.
			foreach (Rigidbody b in bodies)
				if (!b.isKinematic && !b.sleeping && b.angularVelocity.z != 0 && !b.Frozen(RigidbodyConstraints.FreezeRotationZ))
					b.transform.rotation = Quaternion.Euler(0, 0, b.angularVelocity.z * dt * Mathf.Rad2Deg) * b.transform.rotation;

			Dispatch(nowTouching, nowInside);
		}

		static void Collide(List<Collider> colliders, Dictionary<long, Collision[]> nowTouching, Dictionary<long, Collider[]> nowInside, float share)
		{
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = a.rigidbody, rb = b.rigidbody;
					if (ra == null && rb == null) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !Dynamic(ra) && !Dynamic(rb)) continue;
					long key = Key(a, b);
					if (ignored.Contains(key)) continue;
					Vector3 normal;
					float depth;
					if (!Overlap(ShapeOf(a), ShapeOf(b), out normal, out depth)) continue;
					if (trigger)
					{
						if (depth > 0) nowInside[key] = new Collider[] { a, b };
						continue;
					}
					Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
					if (!nowTouching.ContainsKey(key))
						nowTouching[key] = new Collision[] {
							new Collision { collider = b, relativeVelocity = va - vb },
							new Collision { collider = a, relativeVelocity = vb - va } };
					Resolve(ra, rb, normal, Math.Max(0, depth), share);
				}
		}

		// Moves the dynamic bodies apart and takes away the speed with which they meet.
		static void Resolve(Rigidbody a, Rigidbody b, Vector3 normal, float depth, float share)
		{
			bool da = Dynamic(a), db = Dynamic(b);
			float wa = da ? 1f : 0, wb = db ? 1f : 0;
			if (wa + wb <= 0) return;
			if (da) a.transform.position += normal * (depth * wa / (wa + wb));
			if (db) b.transform.position -= normal * (depth * wb / (wa + wb));
			Vector3 va = da ? a.velocity : Vector3.zero, vb = db ? b.velocity : Vector3.zero;
			float closing = Vector3.Dot(va - vb, normal);
			if (closing >= 0) return;
			float impulse = -closing / (wa + wb);
			if (da) a.velocity = Slide(va + normal * (impulse * wa), normal, share);
			if (db) b.velocity = Slide(vb - normal * (impulse * wb), normal, share);
		}

		static Vector3 Slide(Vector3 v, Vector3 normal, float share)
		{
			Vector3 along = normal * Vector3.Dot(v, normal);
			return along + (v - along) * (1f - Friction * share);
		}

		static void Dispatch(Dictionary<long, Collision[]> nowTouching, Dictionary<long, Collider[]> nowInside)
		{
			Dictionary<long, Collision[]> wasTouching = touching;
			Dictionary<long, Collider[]> wasInside = inside;
			touching = nowTouching;
			inside = nowInside;
			foreach (KeyValuePair<long, Collision[]> pair in nowTouching)
			{
				string message = wasTouching.ContainsKey(pair.Key) ? "OnCollisionStay" : "OnCollisionEnter";
				Tell(pair.Value[1].collider, message, pair.Value[0]);
				Tell(pair.Value[0].collider, message, pair.Value[1]);
			}
			foreach (KeyValuePair<long, Collision[]> pair in wasTouching)
				if (!nowTouching.ContainsKey(pair.Key))
				{
					Tell(pair.Value[1].collider, "OnCollisionExit", pair.Value[0]);
					Tell(pair.Value[0].collider, "OnCollisionExit", pair.Value[1]);
				}
			// Triggers get only Enter and Exit: OnTriggerStay is never sent, while Unity sends it
			// on each fixed step that the pair stays overlapped.
			foreach (KeyValuePair<long, Collider[]> pair in nowInside)
				if (!wasInside.ContainsKey(pair.Key))
				{
					Tell(pair.Value[0], "OnTriggerEnter", pair.Value[1]);
					Tell(pair.Value[1], "OnTriggerEnter", pair.Value[0]);
				}
			foreach (KeyValuePair<long, Collider[]> pair in wasInside)
				if (!nowInside.ContainsKey(pair.Key))
				{
					Tell(pair.Value[0], "OnTriggerExit", pair.Value[1]);
					Tell(pair.Value[1], "OnTriggerExit", pair.Value[0]);
				}
		}

		static void Tell(Collider receiver, string message, object about)
		{
			if (receiver && receiver.gameObject.live)
				receiver.gameObject.SendMessage(message, about, SendMessageOptions.DontRequireReceiver);
		}
	}
}
