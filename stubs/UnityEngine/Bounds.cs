// Stand-in for the engine's math types (UnityEngine): Bounds; written for the physics stand-in the game's scripts will need.
using System;

namespace UnityEngine
{
	/// <summary>Axis-aligned box given by its center and extents (half its size).</summary>
	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size
		{
			get { return m_Extents * 2f; }
			set { m_Extents = value * 0.5f; }
		}

		public Vector3 extents
		{
			get { return m_Extents; }
			set { m_Extents = value; }
		}

		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		/// <summary>True when the point is inside the box or on its surface.</summary>
		public bool Contains(Vector3 point)
		{
			Vector3 lo = min, hi = max;
			return point.x >= lo.x && point.x <= hi.x
				&& point.y >= lo.y && point.y <= hi.y
				&& point.z >= lo.z && point.z <= hi.z;
		}

		/// <summary>True when the two boxes overlap or touch.</summary>
		public bool Intersects(Bounds bounds)
		{
			Vector3 aLo = min, aHi = max, bLo = bounds.min, bHi = bounds.max;
			return aLo.x <= bHi.x && aHi.x >= bLo.x
				&& aLo.y <= bHi.y && aHi.y >= bLo.y
				&& aLo.z <= bHi.z && aHi.z >= bLo.z;
		}

		/// <summary>
		/// True when the ray hits the box. distance is how far along the ray it enters the box,
		/// 0 when the ray starts inside; 0 when there is no hit.
		/// </summary>
		public bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 o = ray.origin, d = ray.direction, lo = min, hi = max;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			distance = 0f;
			if (!Slab(o.x, d.x, lo.x, hi.x, ref tNear, ref tFar)) return false;
			if (!Slab(o.y, d.y, lo.y, hi.y, ref tNear, ref tFar)) return false;
			if (!Slab(o.z, d.z, lo.z, hi.z, ref tNear, ref tFar)) return false;
			if (tFar < 0f) return false;  // box is behind the origin
			distance = Math.Max(tNear, 0f);
			return true;
		}

		// Narrows [tNear, tFar] to where the ray is between lo and hi on one axis; false when empty.
		static bool Slab(float o, float d, float lo, float hi, ref float tNear, ref float tFar)
		{
			if (d == 0f) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
			if (t1 > tNear) tNear = t1;
			if (t2 < tFar) tFar = t2;
			return tNear <= tFar;
		}
	}
}
