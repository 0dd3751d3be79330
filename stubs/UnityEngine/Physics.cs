// Stand-in for the game engine's physics, plain: colliders are their world-space bounds (sphere, box,
// capsule, and a mesh as its unit box scaled); once a frame after LateUpdate rigidbodies move by their
// velocity and overlapping pairs where one is a trigger get OnTriggerEnter/Stay/Exit; Raycast and
// OverlapSphere test the same shapes with layer masks. Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
	}

	public struct LayerMask
	{
		int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask mask) { return mask.mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public abstract partial class Collider : Component
	{
		[SerializeField] bool colliderEnabled = true;

		public bool isTrigger;

		public bool enabled
		{
			get { return colliderEnabled; }
			set { colliderEnabled = value; }
		}

		public Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

		/// <summary>The world-space box around the collider.</summary>
		public Bounds bounds
		{
			get
			{
				if (IsSphere(out Vector3 center, out float radius)) return new Bounds(center, Vector3.one * (2f * radius));
				return BoxBounds(LocalCenter, LocalSize);
			}
		}

		internal abstract Vector3 LocalCenter { get; }
		internal abstract Vector3 LocalSize { get; }

		/// <summary>Set for sphere colliders: the world centre and radius, for exact sphere tests.</summary>
		internal virtual bool IsSphere(out Vector3 center, out float radius)
		{
			center = Vector3.zero;
			radius = 0f;
			return false;
		}

		internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }

		/// <summary>The world box around a local box, turned and scaled with the transform.</summary>
		Bounds BoxBounds(Vector3 center, Vector3 size)
		{
			Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + new Vector3(
					(i & 1) == 0 ? -size.x / 2f : size.x / 2f,
					(i & 2) == 0 ? -size.y / 2f : size.y / 2f,
					(i & 4) == 0 ? -size.z / 2f : size.z / 2f);
				Vector3 w = transform.TransformPoint(corner);
				lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y), Math.Min(lo.z, w.z));
				hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y), Math.Max(hi.z, w.z));
			}
			return new Bounds((lo + hi) * 0.5f, hi - lo);
		}
	}

	public partial class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * (2f * radius); } }

		internal override bool IsSphere(out Vector3 worldCenter, out float worldRadius)
		{
			Vector3 s = transform.lossyScale;
			worldCenter = transform.TransformPoint(center);
			worldRadius = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return true;
		}
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public partial class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>The axis of the capsule: 0 x, 1 y, 2 z.</summary>
		public int direction = 1;

		internal override Vector3 LocalCenter { get { return center; } }

		internal override Vector3 LocalSize
		{
			get
			{
				float d = 2f * radius, h = Math.Max(height, d);
				return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
			}
		}
	}

	/// <summary>A mesh collider: the art is not here, so its shape is the unit box of its object.</summary>
	public partial class MeshCollider : Collider
	{
		internal override Vector3 LocalCenter { get { return Vector3.zero; } }
		internal override Vector3 LocalSize { get { return Vector3.one; } }
	}

	public partial class Rigidbody : Component
	{
		Vector3 currentVelocity;

		/// <summary>Not kept with the object: a copy starts at rest.</summary>
		public Vector3 velocity
		{
			get { return currentVelocity; }
			set { currentVelocity = value; }
		}

		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		/// <summary>Changes the velocity at once: a force acts for one physics step, an impulse all at once.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float m = mass > 0f ? mass : 1f;
			velocity += mode == ForceMode.Impulse ? force * (1f / m) : force * (Time.fixedDeltaTime / m);
		}
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		const int AllLayers = ~0;
		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// The trigger pairs that overlapped in the last frame.
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>A collider's world shape, worked out once for a query or a frame.</summary>
		class Shape
		{
			public Collider collider;
			public Bounds box;
			public bool sphere;
			public Vector3 center;
			public float radius;
			public Rigidbody body;

			public Shape(Collider c)
			{
				collider = c;
				box = c.bounds;
				sphere = c.IsSphere(out center, out radius);
				body = c.attachedRigidbody;
			}
		}

		static List<Shape> Shapes(int layerMask)
		{
			return EngineLoop.FindObjects(typeof(Collider)).Cast<Collider>()
				.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0)
				.Select(c => new Shape(c)).ToList();
		}

		// ---- queries ----

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		/// <summary>The nearest collider that the ray enters within maxDistance (not one it starts inside).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Shape s in Shapes(layerMask))
			{
				if (!Hit(s, ray, out RaycastHit hit) || hit.distance > maxDistance) continue;
				if (found && hit.distance >= hitInfo.distance) continue;
				hitInfo = hit;
				found = true;
			}
			return found;
		}

		static bool Hit(Shape s, Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 o = ray.origin, d = ray.direction;
			float t;
			Vector3 normal;
			if (s.sphere)
			{
				Vector3 oc = o - s.center;
				float b = Dot(oc, d), q = Dot(oc, oc) - s.radius * s.radius;
				if (q <= 0f) return false;
				float disc = b * b - q;
				if (disc < 0f) return false;
				t = -b - MathF.Sqrt(disc);
				if (t < 0f) return false;
				normal = (o + d * t - s.center).normalized;
			}
			else
			{
				if (s.box.Contains(o) || !s.box.IntersectRay(ray, out t)) return false;
				normal = BoxNormal(s.box, o + d * t);
			}
			hit.point = o + d * t;
			hit.normal = normal;
			hit.distance = t;
			hit.collider = s.collider;
			return true;
		}

		static Vector3 BoxNormal(Bounds box, Vector3 p)
		{
			Vector3 lo = box.min, hi = box.max;
			float[] gaps = { Math.Abs(p.x - lo.x), Math.Abs(p.x - hi.x), Math.Abs(p.y - lo.y), Math.Abs(p.y - hi.y), Math.Abs(p.z - lo.z), Math.Abs(p.z - hi.z) };
			Vector3[] normals = { new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, -1f, 0f), Vector3.up, Vector3.back, Vector3.forward };
			int best = 0;
			for (int i = 1; i < 6; i++) if (gaps[i] < gaps[best]) best = i;
			return normals[best];
		}

		/// <summary>Every collider that touches the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Shapes(AllLayers).Where(s => SphereTouches(s, position, radius)).Select(s => s.collider).ToArray();
		}

		static bool SphereTouches(Shape s, Vector3 position, float radius)
		{
			if (s.sphere) return (s.center - position).magnitude <= s.radius + radius;
			Vector3 lo = s.box.min, hi = s.box.max;
			Vector3 nearest = new Vector3(Math.Clamp(position.x, lo.x, hi.x), Math.Clamp(position.y, lo.y, hi.y), Math.Clamp(position.z, lo.z, hi.z));
			return (nearest - position).magnitude <= radius;
		}

		static bool Overlap(Shape a, Shape b)
		{
			if (!a.box.Intersects(b.box)) return false;
			if (a.sphere) return SphereTouches(b, a.center, a.radius);
			if (b.sphere) return SphereTouches(a, b.center, b.radius);
			return true;
		}

		static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		// ---- the physics turn of a frame ----

		/// <summary>Moves the rigidbodies by their velocity, then sends the trigger messages of the frame.</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody body in EngineLoop.FindObjects(typeof(Rigidbody)).Cast<Rigidbody>().ToList())
			{
				if (!body || body.isKinematic) continue;
				if (body.useGravity) body.velocity += gravity * dt;
				body.transform.position += body.velocity * dt;
			}

			List<Shape> all = Shapes(AllLayers);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Shape a = all[i], b = all[j];
					if (!a.collider.isTrigger && !b.collider.isTrigger) continue;
					if (a.collider.gameObject == b.collider.gameObject) continue;
					if (a.body != null && a.body == b.body) continue;
					if (Overlap(a, b)) now.Add(Key(a.collider, b.collider));
				}
			HashSet<(Collider, Collider)> before = touching;
			touching = now;
			foreach (var pair in now)
				Send(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in before)
				if (!now.Contains(pair) && pair.Item1.Live && pair.Item2.Live)
					Send(pair, "OnTriggerExit");
		}

		static (Collider, Collider) Key(Collider a, Collider b)
		{
			return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
		}

		/// <summary>Each side's scripts get the message with the other side's collider.</summary>
		static void Send((Collider, Collider) pair, string message)
		{
			Deliver(pair.Item1, pair.Item2, message);
			Deliver(pair.Item2, pair.Item1, message);
		}

		static void Deliver(Collider self, Collider other, string message)
		{
			if (!self.Live || !other.Live) return;
			foreach (MonoBehaviour mb in self.gameObject.GetComponents<MonoBehaviour>())
				if (mb && mb.isActiveAndEnabled) EngineLoop.Call(mb, message, other);
		}

		internal static void Clear() { touching = new HashSet<(Collider, Collider)>(); }
	}
}
