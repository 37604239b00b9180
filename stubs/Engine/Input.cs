// Stand-in for the Unity engine's input, screen and camera: the host sets the pointer, the
// accelerometer and the screen size; Camera maps screen pixels to an orthographic world view.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Input
	{
		static bool button, previous;
		static Vector3 lastPosition;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }

		/// <summary>The host's pointer: where it is and whether it is held down.</summary>
		public static void SetPointer(Vector3 position, bool down)
		{
			mousePosition = position;
			button = down;
		}

		public static bool GetMouseButton(int index) => index == 0 && button;
		public static bool GetMouseButtonDown(int index) => index == 0 && button && !previous;
		public static bool GetMouseButtonUp(int index) => index == 0 && !button && previous;

		/// <summary>"Mouse X" and "Mouse Y" are the pointer's movement this frame, scaled as Unity's default axes.</summary>
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return (mousePosition.x - lastPosition.x) * 0.1f;
			if (axisName == "Mouse Y") return (mousePosition.y - lastPosition.y) * 0.1f;
			return 0f;
		}

		internal static void EndFrame()
		{
			previous = button;
			lastPosition = mousePosition;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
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

		/// <summary>Renders into targetTexture: a blank picture here.</summary>
		public void Render() { }
	}
}
