// Stand-in for the Unity engine's input, screen and camera: the host sets the pointer, the
// accelerometer and the screen size; Camera maps screen pixels to an orthographic world view.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

	public static class Input
	{
		static bool button, previous;
		static Vector3 lastPosition;
		static readonly System.Collections.Generic.HashSet<KeyCode> keysDown = new System.Collections.Generic.HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount => 0;
		public static bool multiTouchEnabled { get; set; }

		/// <summary>The host's pointer: where it is and whether it is held down.</summary>
		public static void SetPointer(Vector3 position, bool down)
		{
			mousePosition = position;
			button = down;
		}

		/// <summary>The host presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) => keysDown.Add(key);

		public static bool GetMouseButton(int index) => index == 0 && button;
		public static bool GetMouseButtonDown(int index) => index == 0 && button && !previous;
		public static bool GetMouseButtonUp(int index) => index == 0 && !button && previous;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKey(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => false;

		/// <summary>"Mouse X" and "Mouse Y" are the pointer's movement this frame, scaled as Unity's default axes.</summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return (mousePosition.x - lastPosition.x) * 0.1f;
			if (axisName == "Mouse Y") return (mousePosition.y - lastPosition.y) * 0.1f;
			return 0f;
		}

		internal static void BeginFrame() { }

		internal static void EndFrame()
		{
			previous = button;
			lastPosition = mousePosition;
			keysDown.Clear();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi => 320f;
		public static int sleepTimeout { get; set; }
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public float depth;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

		public int pixelWidth => (int)(Screen.width * rect.width);
		public int pixelHeight => (int)(Screen.height * rect.height);
		public Rect pixelRect => new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight);
		public float aspect => pixelHeight == 0 ? 1f : pixelWidth / (float)pixelHeight;

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 local = new Vector3(((p.x - r.x) / r.width * 2f - 1f) * orthographicSize * aspect, ((p.y - r.y) / r.height * 2f - 1f) * orthographicSize, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Rect r = pixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(r.x + (local.x / (orthographicSize * aspect) + 1f) / 2f * r.width, r.y + (local.y / orthographicSize + 1f) / 2f * r.height, local.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			Rect r = pixelRect;
			return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			Rect r = pixelRect;
			return ScreenToWorldPoint(new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z));
		}

		/// <summary>Renders into targetTexture: a blank picture here.</summary>
		public void Render() { }
	}
}
