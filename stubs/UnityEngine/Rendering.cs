// Stand-in for the game engine's renderers, material colour and RenderSettings: plain state that the
// scripts set and read back (a renderer's own material copy, its colour, the scene's fog and light
// values). Nothing is drawn. Written from what the game's scripts call.
namespace UnityEngine
{
	public partial class Material
	{
		public Color color = Color.white;

		internal Material Copy()
		{
			return new Material { name = name + " (Instance)", color = color };
		}
	}

	public partial class Renderer : Component
	{
		[SerializeField] bool rendererEnabled = true;
		[SerializeField] Material sharedMaterial;
		Material own;

		public bool enabled
		{
			get { return rendererEnabled; }
			set { rendererEnabled = value; }
		}

		/// <summary>The renderer's own material: a copy of the one it was given, made on first use.</summary>
		public Material material
		{
			get
			{
				if (own == null)
				{
					own = sharedMaterial != null ? sharedMaterial.Copy() : new Material { name = "Default-Material (Instance)" };
					sharedMaterial = own;
				}
				return own;
			}
			set
			{
				sharedMaterial = value;
				own = value;
			}
		}
	}

	public partial class MeshRenderer : Renderer { }

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3,
	}

	/// <summary>The scene's render settings as plain values; they start over when the world is emptied.</summary>
	public static class RenderSettings
	{
		public static Color ambientLight;
		public static float flareFadeSpeed;
		public static float flareStrength;
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static float fogEndDistance;
		public static FogMode fogMode;
		public static float fogStartDistance;
		public static float haloStrength;
		public static Material skybox;

		static RenderSettings() { Clear(); }

		internal static void Clear()
		{
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			flareFadeSpeed = 3f;
			flareStrength = 1f;
			fog = false;
			fogColor = Color.gray;
			fogDensity = 0.01f;
			fogEndDistance = 300f;
			fogMode = FogMode.ExponentialSquared;
			fogStartDistance = 0f;
			haloStrength = 0.5f;
			skybox = null;
		}
	}
}
