// Stand-in for the engine's math types (UnityEngine): Random; written from what the game's scripts call.
namespace UnityEngine
{
	/// <summary>Random numbers and points, all drawn from one shared generator.</summary>
	public static class Random
	{
		static readonly System.Random s_Rng = new System.Random();

		// 2^24 steps: every value k / 2^24 for k in 0..2^24 is exact in a float, so [0, 1] is inclusive.
		const int Steps = 1 << 24;

		static float Value01() { return s_Rng.Next(0, Steps + 1) / (float)Steps; }

		/// <summary>Integer in [min, max): max is excluded. min when they are equal; (max, min] when min is larger.</summary>
		public static int Range(int min, int max)
		{
			if (min < max) return s_Rng.Next(min, max);
			if (min == max) return min;
			return s_Rng.Next(max + 1, min + 1);
		}

		/// <summary>Float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			float v = min + (max - min) * Value01();
			// Guard the ends against rounding.
			return min <= max ? Mathf.Clamp(v, min, max) : Mathf.Clamp(v, max, min);
		}

		/// <summary>Uniform point inside (or on) the unit sphere.</summary>
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (p.x * p.x + p.y * p.y + p.z * p.z <= 1f) return p;
				}
			}
		}

		/// <summary>Uniform point inside (or on) the unit circle.</summary>
		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 p = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (p.x * p.x + p.y * p.y <= 1f) return p;
				}
			}
		}

		/// <summary>Uniform point on the unit sphere (length 1).</summary>
		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					float sq = p.x * p.x + p.y * p.y + p.z * p.z;
					if (sq <= 1f && sq > 1e-4f) return p.normalized;
				}
			}
		}
	}
}
