// Stand-in for the Unity engine's scene manager: scenes are builders the host registers by name;
// a load destroys what is not kept with DontDestroyOnLoad and builds the new scene at the end of
// the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress => isDone ? 1f : 0f;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> order = new List<string>();
		static Scene active;
		static (string name, AsyncOperation op)? pending;

		/// <summary>The host registers a scene: what its scene file would hold, built in code.</summary>
		public static void Register(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) order.Add(name);
			scenes[name] = build;
		}

		public static Scene GetActiveScene() => active;

		public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);
		public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(order[sceneBuildIndex]);

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			if (!scenes.ContainsKey(sceneName))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
				return op;
			}
			pending = (sceneName, op);
			return op;
		}
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName);

		/// <summary>Loads at once; the host's first load, and the frame's end for a pending one.</summary>
		public static void LoadNow(string sceneName)
		{
			LoadSceneAsync(sceneName);
			RunPendingLoad();
		}

		internal static void RunPendingLoad()
		{
			if (pending == null) return;
			var (name, op) = pending.Value;
			pending = null;
			active = new Scene { name = name, buildIndex = order.IndexOf(name) };
			EngineLoop.LoadScene(scenes[name]);
			op.isDone = true;
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
	}
}
