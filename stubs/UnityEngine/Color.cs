// Stand-in for the engine's math types (UnityEngine): Color; written from what the game's scripts call.
namespace UnityEngine
{
	/// <summary>RGBA colour with float channels, normally in [0, 1].</summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		/// <summary>Fully transparent black.</summary>
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }

		/// <summary>Channel-wise linear interpolation, t clamped to [0, 1].</summary>
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(
				a.r + (b.r - a.r) * t,
				a.g + (b.g - a.g) * t,
				a.b + (b.b - a.b) * t,
				a.a + (b.a - a.a) * t);
		}
	}
}
