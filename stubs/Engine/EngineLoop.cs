// Stand-in for the Unity engine's player loop: the registry of live objects, the messages it
// sends (Awake, OnEnable, Start, Update, OnDisable, ...), coroutines, Invoke timers, delayed
// destroys, Instantiate's cloning and scene loads. The host advances it one frame at a time
// with Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal sealed class Timer
		{
			public readonly string method;
			public float due;
			public readonly float repeat;
			public Timer(string method, float due, float repeat) { this.method = method; this.due = due; this.repeat = repeat; }
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float due)> pendingDestroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		static int building;
		static readonly List<GameObject> builtObjects = new List<GameObject>();
		static int frame;

		/// <summary>Raised once a frame with its delta time, after Update and coroutines: tweens and timers of the stand-ins.</summary>
		public static event Action<float> Ticked;

		internal static IEnumerable<GameObject> Live() => objects.Where(o => !o.destroyed && !o.inert).ToArray();
		/// <summary>Every live object of the scene, active or not.</summary>
		public static GameObject[] AllObjects() => Live().ToArray();

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building > 0) builtObjects.Add(go);
		}

		/// <summary>
		/// Runs build with Awake held back, as a scene file is read: the objects it makes get
		/// their messages once it returns and their fields are wired.
		/// </summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			var made = builtObjects.ToArray();
			builtObjects.Clear();
			foreach (GameObject go in made)
				if (!go.inert && !go.destroyed && go.activeInHierarchy && (go.transform.parent == null || !made.Contains(go.transform.parent.gameObject)))
					ActivationChanged(go, true);
		}

		/// <summary>Marks an object tree as an asset (a prefab): it gets no messages and no scene sees it.</summary>
		public static void MakeAsset(GameObject go)
		{
			go.inert = true;
			foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
		}

		// ---------- messages ----------

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methodCache[(type, name)] = m;
			return m;
		}

		/// <summary>Calls a message on a behaviour; an exception is logged and the frame goes on.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { Coerce(arg, ps[0]) };
				object result = m.Invoke(mb, args);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		static object Coerce(object arg, ParameterInfo p)
		{
			if (arg == null) return p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null);
			if (p.ParameterType.IsInstanceOfType(arg)) return arg;
			if (arg is GameObject go) return typeof(Component).IsAssignableFrom(p.ParameterType) ? go.GetComponent(p.ParameterType) : Coerce(go.name, p);
			if (p.ParameterType.IsEnum) return Enum.Parse(p.ParameterType, arg.ToString());
			return Convert.ChangeType(arg, p.ParameterType, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void ComponentAdded(Component c)
		{
			GameObject go = c.gameObject;
			if (building > 0 || go.inert || !go.activeInHierarchy) return;
			if (c is MonoBehaviour mb) Wake(mb);
			else if (c is Behaviour b) b.OnActivated(true);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
		}

		/// <summary>An object tree became active or inactive in the hierarchy.</summary>
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.inert || building > 0) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				if (c is MonoBehaviour mb)
				{
					if (nowActive) Wake(mb);
					else
					{
						if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
						foreach (var co in mb.coroutines.ToArray()) Stop(co);
					}
				}
				else if (c is Behaviour b) b.OnActivated(nowActive);
				if (nowActive && !go.activeInHierarchy) return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.gameObject == null || b.gameObject.inert || !b.gameObject.activeInHierarchy || building > 0) return;
			if (b is MonoBehaviour mb)
			{
				if (!mb.awoken) return;
				Send(mb, b.enabled ? "OnEnable" : "OnDisable");
			}
			else b.OnActivated(b.enabled);
		}

		// ---------- coroutines and timers ----------

		internal static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(co); return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Stop(co); return; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested && !(current is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
				co.waitingFor = current;
				co.yieldFrame = frame;
				if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			switch (co.waitingFor)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time.time >= co.resumeAt - 1e-4f;
				case Coroutine other: return !endOfFrame && other.done;
				case AsyncOperation op: return !endOfFrame && op.isDone;
				case CustomYieldInstruction c: return !endOfFrame && !c.keepWaiting;
				default: return !endOfFrame && frame > co.yieldFrame;
			}
		}

		internal static void Stop(Coroutine co)
		{
			co.done = true;
			co.owner.coroutines.Remove(co);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (GameObject go in Live())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					foreach (Coroutine co in mb.coroutines.ToArray())
						if (!co.done && Ready(co, endOfFrame)) Advance(co);
		}

		static void RunTimers()
		{
			foreach (GameObject go in Live())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					foreach (Timer t in mb.invokes.ToArray())
					{
						if (mb.destroyed || Time.time < t.due - 1e-4f) continue;
						if (t.repeat > 0) t.due += t.repeat; else mb.invokes.Remove(t);
						Send(mb, t.method);
					}
		}

		// ---------- destroy ----------

		internal static void DestroyLater(Object obj, float delay) => pendingDestroys.Add((obj, Time.time + delay));

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy && !go.inert) ActivationChanged(go, false);
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour mb && mb.awoken && !go.inert) Send(mb, "OnDestroy");
					c.destroyed = true;
				}
				go.transform.parentTransform?.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				// Destroying a single behaviour sends only OnDisable here. Unity also sends
				// OnDestroy to a behaviour that has had Awake.
				if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && mb.enabled && mb.awoken) Send(mb, "OnDisable");
				if (c is Behaviour b && !(c is MonoBehaviour) && c.gameObject.activeInHierarchy) b.OnActivated(false);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		// ---------- Instantiate ----------

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldPositionStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Anything that is neither a GameObject nor a Component comes back as the very same
			// object. Unity's Instantiate makes a new copy, for example of a ScriptableObject.
			if (source == null) return original;
			var map = new Dictionary<Object, Object>();
			bool outside = building == 0;
			building++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, map);
				copy.name = source.name + "(Clone)";
				foreach (var pair in map) if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
				if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			}
			finally { building--; }
			if (outside)
			{
				builtObjects.RemoveAll(map.Values.Contains);
				if (copy.activeInHierarchy) ActivationChanged(copy, true);
			}
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPos = source.transform.localPos;
			copy.transform.localRot = source.transform.localRot;
			copy.transform.localScl = source.transform.localScl;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var clone = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.owner = copy;
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		static readonly Assembly engineAssembly = typeof(EngineLoop).Assembly;

		/// <summary>
		/// Copies what Unity would serialize: public and [SerializeField] fields of the game's
		/// scripts, every field but [NonSerialized] ones of the engine's own components.
		/// References into the cloned tree point at the clone's own objects.
		/// </summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
					if (t.Assembly != engineAssembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (t.Assembly != engineAssembly && !Serializable(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// Types from the base library marked serializable, such as Dictionary, pass this
			// check, and Remap then gives the clone the same instance. Unity does not serialize a
			// Dictionary field, so its clone keeps the value its own initializer made.
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType
				|| t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null;
		}

		static object Remap(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case string _: return value;
				// Listeners added at run time are not serialized: a clone's event starts empty.
				case UnityEngine.Events.UnityEvent e: return Activator.CreateInstance(e.GetType(), true);
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map, depth), i);
					return arr;
				case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var copy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) copy.Add(Remap(item, map, depth));
					return copy;
			}
			Type type = value.GetType();
			if (type.IsValueType || depth > 8 || type.Assembly == engineAssembly || type.Assembly == typeof(object).Assembly || type.GetCustomAttribute<SerializableAttribute>() == null) return value;
			object clone = Activator.CreateInstance(type, true);
			CopyFields(value, clone, map, depth + 1);
			return clone;
		}

		// ---------- scenes ----------

		/// <summary>Destroys every object not kept with DontDestroyOnLoad, then builds the scene.</summary>
		internal static void LoadScene(Action build)
		{
			foreach (GameObject go in Live().Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray()) DestroyNow(go);
			foreach (var p in pendingDestroys.ToArray()) if (p.obj.destroyed) pendingDestroys.Remove(p);
			Build(build);
		}

		// ---------- the frame ----------

		/// <summary>Advances one frame of the given length.</summary>
		public static void Step(float deltaTime)
		{
			frame++;
			Time.Advance(deltaTime);

			foreach (GameObject go in Live())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && go.activeInHierarchy)
					{
						mb.started = true;
						Send(mb, "Start");
					}
			foreach (GameObject go in Live())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					if (mb.started && mb.enabled && !mb.destroyed && go.activeInHierarchy) Send(mb, "Update");

			// Only Start and Update go out as per-frame messages here. FixedUpdate and LateUpdate
			// are never sent, while Unity sends FixedUpdate on its fixed time step and LateUpdate
			// after Update.
			RunCoroutines(false);
			RunTimers();
			Ticked?.Invoke(Time.deltaTime);
			Animator.StepAll(Time.deltaTime);
			AudioSource.StepAll(Time.deltaTime);
			// Physics steps once a frame here, after Update and coroutines, with the frame's own
			// delta. Unity runs its physics on a fixed time step before Update, more than once in
			// some frames and not at all in others.
			Physics2D.Step(Time.deltaTime);

			foreach (var p in pendingDestroys.Where(p => p.due <= Time.time + 1e-4f).ToArray())
			{
				pendingDestroys.Remove(p);
				if (!p.obj.destroyed) DestroyNow(p.obj);
			}
			RunCoroutines(true);
			SceneManagement.SceneManager.RunPendingLoad();
			Input.EndFrame();
		}

		/// <summary>Destroys every object, kept ones too: a fresh start for the host.</summary>
		public static void DestroyAll()
		{
			foreach (GameObject go in Live().Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
			pendingDestroys.Clear();
		}

		/// <summary>Sends OnApplicationQuit to every live behaviour.</summary>
		internal static void Quit()
		{
			foreach (GameObject go in Live())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					if (mb.awoken) Send(mb, "OnApplicationQuit");
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// This grows by the frame lengths the host passes to Step, not by the wall clock as
		/// Unity's does, so it always equals unscaledTime.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			realtimeSinceStartup += dt;
			frameCount++;
		}
	}
}
