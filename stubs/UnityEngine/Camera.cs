// Stand-in for the game engine's Screen and Camera: a fixed screen size, Camera.main (the enabled camera
// on an object tagged MainCamera), a plain perspective projection from the camera's transform, and the
// render turn in which each camera "sees" the renderers in front of it (OnWillRenderObject with
// Camera.current set). Nothing is drawn. Written from what the game's scripts call.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320f; } }
	}

	public partial class Camera : Behaviour
	{
		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					foreach (Camera c in go.GetComponents<Camera>())
						if (c.enabled) return c;
				return null;
			}
		}

		/// <summary>The camera that is rendering just now (during OnWillRenderObject), else null.</summary>
		public static Camera current { get; private set; }

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		float TanHalfFov { get { return MathF.Tan(fieldOfView * MathF.PI / 360f); } }

		/// <summary>Screen pixels (x, y) and z as the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float z = local.z;
			float d = z == 0f ? 1e-6f : z;
			float nx = local.x / (d * TanHalfFov * Aspect);
			float ny = local.y / (d * TanHalfFov);
			return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		/// <summary>The ray from the near plane through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2f - 1f;
			float ny = position.y / Screen.height * 2f - 1f;
			Vector3 local = new Vector3(nx * TanHalfFov * Aspect, ny * TanHalfFov, 1f);
			Vector3 direction = transform.rotation * local;
			return new Ray(transform.position + direction * nearClipPlane, direction);
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			return ScreenPointToRay(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		bool Sees(Vector3 position)
		{
			Vector3 p = WorldToScreenPoint(position);
			return p.z >= nearClipPlane && p.z <= farClipPlane
				&& p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
		}

		/// <summary>The render turn of a frame: every enabled camera calls OnWillRenderObject on the scripts of
		/// each object whose enabled renderer it sees.</summary>
		internal static void Render()
		{
			Camera[] cameras = EngineLoop.FindObjects(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray();
			Renderer[] renderers = EngineLoop.FindObjects(typeof(Renderer)).Cast<Renderer>().ToArray();
			try
			{
				foreach (Camera cam in cameras)
				{
					current = cam;
					foreach (Renderer r in renderers)
					{
						if (!r || !r.enabled || !r.gameObject.activeInHierarchy || !cam || !cam.Sees(r.transform.position)) continue;
						foreach (Component c in r.gameObject.GetComponents<MonoBehaviour>())
							if (c && ((MonoBehaviour)c).isActiveAndEnabled) EngineLoop.Call(c, "OnWillRenderObject");
					}
				}
			}
			finally { current = null; }
		}
	}
}
