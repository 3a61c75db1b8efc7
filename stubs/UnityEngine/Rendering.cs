// Stand-in for the Unity engine (UnityEngine): camera, screen, quality settings, lights, particles, textures,
// materials, sprites, fonts, the immediate-mode GUI and the cursor. Nothing is drawn; what the game sets is
// kept so the host can read it back.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Camera.main is the first enabled camera on an active object tagged "MainCamera". ScreenPointToRay
	/// uses a simple orthographic projection: the screen centre maps to the camera's position, each pixel to
	/// 2 * orthographicSize / Screen.height units along the camera's right and up, and the ray runs along its forward.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 10f;
		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.SceneObjects(typeof(Camera), false))
					if (((Camera)o).enabled && ((Camera)o).CompareTag("MainCamera")) return (Camera)o;
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 origin = transform.position + transform.right * ((pos.x - Screen.width / 2f) * unit) + transform.up * ((pos.y - Screen.height / 2f) * unit);
			return new Ray(origin, transform.forward);
		}
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen;
		/// <summary>The sizes the display offers; the host may set them.</summary>
		public static Resolution[] resolutions;
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate = 0) { width = w; height = h; fullScreen = full; }
		internal static void Reset()
		{
			width = 1920; height = 1080; fullScreen = true;
			resolutions = new[] { Res(1024, 768), Res(1280, 720), Res(1366, 768), Res(1600, 900), Res(1920, 1080) };
		}
		static Resolution Res(int w, int h) { return new Resolution { width = w, height = h, refreshRate = 60 }; }
		static Screen() { Reset(); }
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public enum ShadowResolution { Low, Medium, High, VeryHigh }

	public static class QualitySettings
	{
		public static int antiAliasing, masterTextureLimit, vSyncCount;
		public static AnisotropicFiltering anisotropicFiltering;
		public static ShadowResolution shadowResolution;
		internal static void Reset() { antiAliasing = 0; masterTextureLimit = 0; vSyncCount = 0; anisotropicFiltering = AnisotropicFiltering.Disable; shadowResolution = ShadowResolution.Low; }
	}

	public class Light : Behaviour
	{
		public float range = 10f, intensity = 1f;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public int particleCount;
		public bool isPlaying { get { return playing; } }
		public void Play(bool withChildren = true) { playing = true; }
		public void Stop(bool withChildren = true) { playing = false; }
		public void Clear(bool withChildren = true) { particleCount = 0; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Sprite : Object { }
	public class Font : Object { }

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		/// <summary>Host side: the texture last drawn and where.</summary>
		public static Texture lastTexture;
		public static Rect lastRect;
		public static void DrawTexture(Rect position, Texture image) { lastRect = position; lastTexture = image; }
		internal static void Reset() { color = Color.white; depth = 0; lastTexture = null; }
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor
	{
		public static bool visible = true;
		/// <summary>Host side: the cursor image and hotspot last set.</summary>
		public static Texture2D texture;
		public static Vector2 hotspot;
		public static void SetCursor(Texture2D tex, Vector2 hot, CursorMode mode) { texture = tex; hotspot = hot; }
		internal static void Reset() { visible = true; texture = null; hotspot = Vector2.zero; }
	}
}
