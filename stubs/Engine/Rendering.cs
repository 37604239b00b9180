// Stand-in for the Unity engine's look and sound: renderers, sprites, the Animator (states with
// animation events the host sets, as clips would), particle systems, audio sources and clips,
// textures (EncodeToPNG gives a valid blank PNG of the texture's size) and screen capture.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps Unity's rendering, animation, particle and audio objects as plain state, with nothing
	/// drawn or heard. Animator.StepAll and AudioSource.StepAll advance each object by a time step:
	/// an animator fires a state's events as its time passes them, and a source loops or stops at
	/// its clip's length. Textures and screen captures come out as transparent PNGs written by Png.
	/// </summary>
	public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }
	public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }
	public enum SpriteDrawMode { Simple, Sliced, Tiled }

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Unity gives the renderer's world-space bounding box; here it is a zero-size box at the
		/// transform's position.
		/// </summary>
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class Sprite : Object
	{
		public Rect rect = new Rect(0, 0, 100, 100);
		public float pixelsPerUnit = 100f;
		public Texture2D texture;
		public Vector2 pivot = new Vector2(50, 50);
		/// <summary>
		/// The pivot is ignored, so the box is always centred on zero, whereas Unity moves the
		/// centre with the sprite's pivot.
		/// </summary>
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public SpriteDrawMode drawMode;
		Vector2 drawSize = Vector2.one;
		public Vector2 size { get => drawSize; set => drawSize = value; }

		/// <summary>The world box of the sprite: its size (a blank sprite is one unit) through the transform.</summary>
		public override Bounds bounds
		{
			get
			{
				Vector2 s = drawMode != SpriteDrawMode.Simple || sprite == null ? drawSize : (Vector2)sprite.bounds.size;
				Vector2 h = s / 2f;
				var b = new Bounds(transform.TransformPoint(new Vector3(-h.x, -h.y, 0)), Vector3.zero);
				b.Encapsulate(transform.TransformPoint(new Vector3(h.x, -h.y, 0)));
				b.Encapsulate(transform.TransformPoint(new Vector3(h.x, h.y, 0)));
				b.Encapsulate(transform.TransformPoint(new Vector3(-h.x, h.y, 0)));
				return b;
			}
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Format and mip-chain arguments are ignored here; in Unity they set the pixel format and
		/// whether mipmaps exist.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		/// <summary>
		/// ReadPixels and Apply do nothing here, whereas Unity copies pixels from the active render
		/// target and uploads them to the GPU.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG() => Png.Blank(width, height);
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
	}

	public static class ScreenCapture
	{
		/// <summary>Writes a blank PNG of the screen's size; a relative name lands in persistentDataPath, as on a phone.</summary>
		public static void CaptureScreenshot(string filename) =>
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), Png.Blank(Screen.width, Screen.height));
	}

	/// <summary>A transparent PNG of a given size (the format needs real zlib data and checksums).</summary>
	static class Png
	{
		static readonly uint[] crcTable = Enumerable.Range(0, 256).Select(n =>
		{
			uint c = (uint)n;
			for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
			return c;
		}).ToArray();

		public static byte[] Blank(int width, int height)
		{
			width = Math.Max(width, 1); height = Math.Max(height, 1);
			var png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
			var header = new MemoryStream();
			WriteInt(header, width); WriteInt(header, height);
			header.Write(new byte[] { 8, 6, 0, 0, 0 });
			Chunk(png, "IHDR", header.ToArray());
			var data = new MemoryStream();
			using (var z = new ZLibStream(data, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[width * 4 + 1];
				for (int y = 0; y < height; y++) z.Write(row);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int v) => s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });

		static void Chunk(Stream s, string type, byte[] data)
		{
			WriteInt(s, data.Length);
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			s.Write(body);
			uint c = 0xFFFFFFFFu;
			foreach (byte b in body) c = crcTable[(c ^ b) & 0xFF] ^ (c >> 8);
			WriteInt(s, (int)(c ^ 0xFFFFFFFFu));
		}
	}

	public class Animator : Behaviour
	{
		sealed class State
		{
			public float length;
			public bool loop;
			public List<(float time, string method)> events = new List<(float, string)>();
		}

		Dictionary<string, State> states = new Dictionary<string, State>();
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>The state that plays when the object is enabled, as the controller's default.</summary>
		public string defaultState;
		public float speed = 1f;
		[NonSerialized] string current;
		[NonSerialized] float stateTime;
		[NonSerialized] bool playing;

		/// <summary>The host gives a state its length and its animation events, as a clip would.</summary>
		public void AddState(string name, float length, bool loop, params (float time, string method)[] events)
		{
			states = new Dictionary<string, State>(states) { [name] = new State { length = length, loop = loop, events = events.ToList() } };
		}

		public void Play(string stateName) => Play(stateName, -1, 0f);
		public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
		public void Play(string stateName, int layer, float normalizedTime)
		{
			current = stateName;
			playing = true;
			stateTime = states.TryGetValue(stateName, out State s) ? normalizedTime * s.length : 0f;
		}
		public void SetBool(string name, bool value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
		public void SetFloat(string name, float value) => parameters[name] = value;

		internal override void OnActivated(bool active)
		{
			playing = false;
			if (active && isActiveAndEnabled && defaultState != null) Play(defaultState);
		}

		internal static void StepAll(float dt)
		{
			foreach (Animator a in FindObjectsOfType<Animator>()) a.Advance(dt * a.speed);
		}

		void Advance(float dt)
		{
			if (!playing || !states.TryGetValue(current, out State s)) return;
			float before = stateTime;
			stateTime += dt;
			foreach (var e in s.events.ToArray())
				if (e.time > before && e.time <= stateTime || before == 0 && e.time == 0 && dt > 0) Fire(e.method);
			if (stateTime >= s.length)
			{
				if (s.loop && s.length > 0) stateTime -= s.length;
				else playing = false;
			}
		}

		void Fire(string method)
		{
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
				EngineLoop.Send(mb, method);
		}
	}

	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) { this.constant = constant; }
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}

		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public MinMaxCurve startSpeed { get => system.startSpeed; set => system.startSpeed = value.constant; }
			public MinMaxCurve startLifetime { get => system.startLifetime; set => system.startLifetime = value.constant; }
			public bool loop { get => system.loop; set => system.loop = value; }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem system;
			internal EmissionModule(ParticleSystem system) { this.system = system; }
			public MinMaxCurve rateOverTime { get => system.emissionRate; set => system.emissionRate = value.constant; }
			/// <summary>
			/// Emission cannot be switched off in this stub: the setter ignores its value, whereas
			/// Unity lets a script disable emission.
			/// </summary>
			public bool enabled { get => true; set { } }
		}

		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public float emissionRate = 10f;
		public bool loop = true;
		public bool playOnAwake = true;
		[NonSerialized] bool playing;

		public MainModule main => new MainModule(this);
		public EmissionModule emission => new EmissionModule(this);
		public bool isPlaying => playing && gameObject.activeInHierarchy;
		public void Play() => playing = true;
		public void Play(bool withChildren) => playing = true;
		public void Stop() => playing = false;
		public void Stop(bool withChildren) => playing = false;
		public void Pause() => playing = false;
		public void Clear() { }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool playOnAwake;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float played;
		/// <summary>The last clip given to PlayOneShot, for the host to show.</summary>
		[NonSerialized] public AudioClip lastOneShot;

		public bool isPlaying => playing && !paused;
		public float time { get => played; set => played = value; }
		public void Play() { playing = true; paused = false; played = 0; }
		public void Stop() { playing = false; paused = false; }
		public void Pause() => paused = true;
		public void UnPause() => paused = false;
		public void PlayOneShot(AudioClip oneShot) => PlayOneShot(oneShot, 1f);
		/// <summary>
		/// volumeScale is ignored and nothing plays, whereas Unity plays the clip alongside the
		/// source's own clip.
		/// </summary>
		public void PlayOneShot(AudioClip oneShot, float volumeScale) => lastOneShot = oneShot;

		internal static void StepAll(float dt)
		{
			foreach (AudioSource a in FindObjectsOfType<AudioSource>())
			{
				if (!a.isPlaying || a.clip == null) continue;
				a.played += dt * a.pitch;
				if (a.played >= a.clip.length)
				{
					if (a.loop) a.played -= a.clip.length;
					else a.playing = false;
				}
			}
		}
	}

	public static class AudioListener
	{
		/// <summary>
		/// Both values are only stored and read by nothing in this file; in Unity they set the
		/// global volume and pause all audio.
		/// </summary>
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
