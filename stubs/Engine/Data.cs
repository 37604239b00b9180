// Stand-in for the Unity engine's data services: PlayerPrefs (kept in a file under
// persistentDataPath), Application, Resources (text files under Assets/Resources, prefabs the host
// registers, blank placeholders for art and sound), JsonUtility (Unity's field rules, with the JSON
// work handed to System.Text.Json) and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
	public enum RuntimePlatform { Android = 11, IPhonePlayer = 8, WindowsEditor = 7 }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		/// <summary>
		/// In Unity, persistentDataPath is read-only and comes from the platform. Here the host may
		/// assign it, and assigning it creates the folder.
		/// </summary>
		static string persistentPath = Path.Combine(Path.GetTempPath(), "unity-standin");
		/// <summary>Set by the host, as the device would give it.</summary>
		public static string persistentDataPath { get => persistentPath; set { persistentPath = value; Directory.CreateDirectory(value); } }
		public static string dataPath => Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		/// <summary>
		/// Unity gives systemLanguage and platform read-only from the device, but here both can be
		/// set.
		/// </summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		/// <summary>True once Quit was called; the host stops then.</summary>
		public static bool isQuitting { get; set; }
		public static string lastOpenedURL { get; private set; }
		public static event Action<string, string, LogType> logMessageReceived;

		public static void Quit()
		{
			if (isQuitting) return;
			isQuitting = true;
			EngineLoop.Quit();
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Unity opens the link in the browser, while this stub only records it in lastOpenedURL
		/// and logs it.
		/// </summary>
		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("OpenURL " + url);
		}

		/// <summary>
		/// Unity passes a stack trace as the second argument, but here it is always empty.
		/// </summary>
		internal static void Log(string message, LogType type) => logMessageReceived?.Invoke(message, "", type);
	}

	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Store Values
		{
			get
			{
				if (store == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				}
				return store;
			}
		}

		static void Remove(string key)
		{
			Values.ints.Remove(key);
			Values.floats.Remove(key);
			Values.strings.Remove(key);
		}

		/// <summary>
		/// Unity writes prefs to disk on Save or on quit, while here every set and delete rewrites
		/// the whole file at once.
		/// </summary>
		public static void SetInt(string key, int value) { Remove(key); Values.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); Values.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); Values.strings[key] = value ?? ""; Save(); }
		public static int GetInt(string key, int defaultValue = 0) => Values.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Values.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => Values.ints.ContainsKey(key) || Values.floats.ContainsKey(key) || Values.strings.ContainsKey(key);
		public static void DeleteKey(string key) { Remove(key); Save(); }
		public static void DeleteAll() { store = new Store(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		/// <summary>Every key with its stored value, for the host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, string>> All() =>
			Values.ints.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString()))
				.Concat(Values.floats.Select(p => new KeyValuePair<string, string>(p.Key, p.Value.ToString(System.Globalization.CultureInfo.InvariantCulture))))
				.Concat(Values.strings.Select(p => new KeyValuePair<string, string>(p.Key, p.Value)))
				.OrderBy(p => p.Key, StringComparer.Ordinal);
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".csv", ".xml" };

		/// <summary>The host registers a prefab (or any asset) under its Resources path.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) EngineLoop.MakeAsset(go);
			registered[path] = asset;
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type type)
		{
			if (registered.TryGetValue(path, out Object asset) && type.IsInstanceOfType(asset)) return asset;
			if (type == typeof(Object) || type == typeof(TextAsset))
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(Application.dataPath, "Resources", path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
				}
			// For Sprite, AudioClip and texture types, any path yields a blank placeholder named
			// after its last segment. Unity returns null when no such asset exists.
			string last = path.Split('/').Last();
			if (type == typeof(Sprite)) return new Sprite { name = last };
			if (type == typeof(AudioClip)) return new AudioClip { name = last };
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = last };
			return null;
		}

		/// <summary>
		/// Unity loads every asset in the folder at path. Here only registered assets whose key
		/// starts with the given text match, so a path that is a prefix of a longer folder name
		/// also matches that folder.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object =>
			registered.Where(p => p.Key.StartsWith(path) && p.Value is T).Select(p => (T)p.Value).ToArray();

	}

	public static class JsonUtility
	{
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			return Write(obj, 0).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint, IndentSize = 4 });
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			object target = Activator.CreateInstance(type, true);
			Read(JsonNode.Parse(json), ref target, type, 0);
			return target;
		}

		/// <summary>Unity's rule: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			var chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && Supported(f.FieldType))
						yield return f;
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];

		static bool Supported(Type t)
		{
			if (t.IsArray || IsList(t)) { Type e = Element(t); return !e.IsArray && !IsList(e) && Supported(e); }
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.Namespace == "UnityEngine" && t.IsValueType || t.GetCustomAttribute<SerializableAttribute>() != null && !t.IsGenericType;
		}

		static JsonNode Write(object value, int depth)
		{
			switch (value)
			{
				case null: return null;
				case string s: return JsonValue.Create(s);
				case bool b: return JsonValue.Create(b);
				case Enum e: return JsonValue.Create(Convert.ToInt64(e));
				case float f: return JsonValue.Create(f);
				case double d: return JsonValue.Create(d);
				case IConvertible c when value.GetType().IsPrimitive: return JsonValue.Create(c.ToInt64(null));
				case IList list:
					var arr = new JsonArray();
					foreach (object item in list) arr.Add(Write(item, depth + 1));
					return arr;
			}
			var o = new JsonObject();
			if (depth > 10) return o;
			foreach (FieldInfo f in Fields(value.GetType()))
			{
				object v = f.GetValue(value);
				if (v == null && f.FieldType != typeof(string)) v = Blank(f.FieldType);
				o[f.Name] = v == null ? JsonValue.Create("") : Write(v, depth + 1);
			}
			return o;
		}

		static object Blank(Type t)
		{
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			return Activator.CreateInstance(t, true);
		}

		static void Read(JsonNode node, ref object target, Type type, int depth)
		{
			if (!(node is JsonObject o) || depth > 10) return;
			foreach (FieldInfo f in Fields(type))
			{
				object value = o.TryGetPropertyValue(f.Name, out JsonNode n) ? ReadValue(n, f.FieldType, depth) : null;
				if (value == null && f.FieldType != typeof(string) && !f.FieldType.IsValueType && f.GetValue(target) == null) value = Blank(f.FieldType);
				if (value != null) f.SetValue(target, value);
			}
		}

		static object ReadValue(JsonNode n, Type t, int depth)
		{
			if (n == null) return null;
			if (t == typeof(string)) return n is JsonValue sv && sv.TryGetValue(out string s) ? s : n.ToJsonString();
			if (t == typeof(bool)) return n.GetValue<bool>();
			if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
			if (t.IsPrimitive) return System.Convert.ChangeType(n.GetValue<double>(), t);
			if (t.IsArray || IsList(t))
			{
				Type e = Element(t);
				var items = (n as JsonArray ?? new JsonArray()).Select(x => ReadValue(x, e, depth + 1) ?? (e.IsValueType ? Activator.CreateInstance(e) : null)).ToList();
				if (t.IsArray)
				{
					var arr = Array.CreateInstance(e, items.Count);
					for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
					return arr;
				}
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in items) list.Add(item);
				return list;
			}
			object target = Activator.CreateInstance(t, true);
			Read(n, ref target, t, depth + 1);
			return target;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Write(message, LogType.Log);
		/// <summary>
		/// The context object is ignored here, whereas in the Unity editor it marks the object tied
		/// to the log entry.
		/// </summary>
		public static void Log(object message, Object context) => Write(message, LogType.Log);
		public static void LogWarning(object message) => Write(message, LogType.Warning);
		public static void LogWarning(object message, Object context) => Write(message, LogType.Warning);
		public static void LogError(object message) => Write(message, LogType.Error);
		public static void LogError(object message, Object context) => Write(message, LogType.Error);
		public static void LogException(Exception e) => Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, LogType.Exception);
		/// <summary>
		/// Unity draws these lines in the Scene view, but here they do nothing.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		static void Write(object message, LogType type)
		{
			string text = message?.ToString() ?? "Null";
			Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
			Application.Log(text, type);
		}
	}
}
