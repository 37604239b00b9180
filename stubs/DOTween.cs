// Stand-in for the DOTween tweening library (namespace DG.Tweening): tweens that move, scale and
// turn transforms over engine time (advanced from EngineLoop.Ticked), sequences of them, the ease
// curves the game names, loops (-1 = forever), start/complete callbacks, play/pause/kill.
// A tween starts on its first tick, reading its start value then; it dies with its target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>Ease curves named by the game, plus Linear and OutQuad (the default).</summary>
	public enum Ease
	{
		Unset,
		Linear,
		OutQuad,
		InQuart,
		InOutQuart,
		InCirc,
		InOutCirc,
		OutBack,
		InOutBack,
		OutElastic,
		InOutElastic,
		OutBounce
	}

	public enum RotateMode
	{
		Fast
	}

	/// <summary>Ease(t) for t in 0..1; Back and Elastic curves overshoot 0..1.</summary>
	public static class EaseCurves
	{
		public static float Evaluate(Ease ease, float t)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease)
			{
				case Ease.Linear:
					return t;
				case Ease.InQuart:
					return t * t * t * t;
				case Ease.InOutQuart:
					return t < 0.5f ? 8f * t * t * t * t : 1f - Pow(-2f * t + 2f, 4) / 2f;
				case Ease.InCirc:
					return 1f - (float)Math.Sqrt(1f - t * t);
				case Ease.InOutCirc:
					return t < 0.5f
						? (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f
						: ((float)Math.Sqrt(1f - Pow(-2f * t + 2f, 2)) + 1f) / 2f;
				case Ease.OutBack:
				{
					const float c1 = 1.70158f, c3 = c1 + 1f;
					float u = t - 1f;
					return 1f + c3 * u * u * u + c1 * u * u;
				}
				case Ease.InOutBack:
				{
					const float c2 = 1.70158f * 1.525f;
					return t < 0.5f
						? (Pow(2f * t, 2) * ((c2 + 1f) * 2f * t - c2)) / 2f
						: (Pow(2f * t - 2f, 2) * ((c2 + 1f) * (2f * t - 2f) + c2) + 2f) / 2f;
				}
				case Ease.OutElastic:
				{
					const float c4 = (float)(2.0 * Math.PI / 3.0);
					return (float)(Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * c4)) + 1f;
				}
				case Ease.InOutElastic:
				{
					const double c5 = 2.0 * Math.PI / 4.5;
					return t < 0.5f
						? (float)(-(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * c5)) / 2)
						: (float)(Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * c5) / 2 + 1);
				}
				case Ease.OutBounce:
					return OutBounce(t);
				default: // Unset, OutQuad
					return 1f - (1f - t) * (1f - t);
			}
		}

		static float OutBounce(float t)
		{
			const float n1 = 7.5625f, d1 = 2.75f;
			if (t < 1f / d1) return n1 * t * t;
			if (t < 2f / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
			if (t < 2.5f / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
			t -= 2.625f / d1;
			return n1 * t * t + 0.984375f;
		}

		static float Pow(float x, int n)
		{
			float r = 1f;
			for (int i = 0; i < n; i++) r *= x;
			return r;
		}
	}

	/// <summary>Base of tweeners and sequences.</summary>
	public abstract class Tween
	{
		internal float duration;
		internal int loops = 1;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onStart, onComplete;
		internal bool playing = true;
		internal bool started, complete, killed;
		internal float elapsed;        // time inside the current loop
		internal int loopsDone;
		internal Sequence owner;       // set when nested in a sequence

		/// <summary>Length of all loops, as a child of a sequence (an endless child counts once).</summary>
		internal float FullDuration { get { return duration * Math.Max(1, loops); } }

		internal abstract bool TargetDead { get; }
		internal abstract bool HasTarget { get; }
		internal abstract bool Concerns(object targetOrId);

		/// <summary>Reads start values (first time only) and calls OnStart.</summary>
		internal void Startup()
		{
			if (started) return;
			started = true;
			OnStartup();
			Fire(onStart);
		}

		internal virtual void OnStartup() { }

		/// <summary>Shows the state at time <paramref name="time"/> inside one loop.</summary>
		internal abstract void Goto(float time);

		/// <summary>Runs a top-level tween forward by dt; returns false once it is over.</summary>
		internal bool Advance(float dt)
		{
			if (killed) return false;
			if (TargetDead) { killed = true; return false; }
			if (!playing || complete) return !complete;
			Startup();
			elapsed += dt;
			while (elapsed >= duration)
			{
				bool lastLoop = loops >= 0 && loopsDone + 1 >= loops;
				if (lastLoop || duration <= 0f)
				{
					if (!lastLoop && duration <= 0f)
					{
						Goto(duration);   // an endless zero-length loop: hold the end
						return true;
					}
					elapsed = duration;
					Goto(duration);
					complete = true;
					loopsDone++;
					Fire(onComplete);
					return false;
				}
				Goto(duration);
				loopsDone++;
				elapsed -= duration;
				Rewind();
			}
			Goto(elapsed);
			return !killed;
		}

		/// <summary>Called when a new loop begins.</summary>
		internal virtual void Rewind() { }

		internal static void Fire(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	/// <summary>A tween of one value of one target.</summary>
	public class Tweener : Tween
	{
		readonly UnityEngine.Object target;
		readonly Func<Action<float>> setup;   // reads the start value, gives an applier of eased progress
		Action<float> apply;

		internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup)
		{
			this.target = target;
			this.duration = Math.Max(0f, duration);
			this.setup = setup;
			TweenManager.Add(this);
		}

		internal override bool HasTarget { get { return !ReferenceEquals(target, null); } }
		internal override bool TargetDead { get { return HasTarget && target == null; } }
		internal override bool Concerns(object targetOrId) { return ReferenceEquals(this, targetOrId) || (HasTarget && ReferenceEquals(target, targetOrId)); }

		internal override void OnStartup() { apply = setup(); }

		internal override void Goto(float time)
		{
			if (apply == null || TargetDead) return;
			float t = duration <= 0f ? 1f : Math.Min(1f, Math.Max(0f, time / duration));
			apply(EaseCurves.Evaluate(ease, t));
		}
	}

	/// <summary>Tweens placed on one timeline; plays as one tween.</summary>
	public class Sequence : Tween
	{
		class Entry
		{
			public float at;
			public Tween tween;
			public bool done;
		}

		readonly List<Entry> entries = new List<Entry>();

		internal Sequence()
		{
			ease = Ease.Linear;
			TweenManager.Add(this);
		}

		internal override bool HasTarget
		{
			get { foreach (Entry e in entries) if (e.tween.HasTarget) return true; return false; }
		}

		/// <summary>Dead once every child that had a target has lost it.</summary>
		internal override bool TargetDead
		{
			get
			{
				bool any = false;
				foreach (Entry e in entries)
				{
					if (!e.tween.HasTarget) continue;
					if (!e.tween.TargetDead) return false;
					any = true;
				}
				return any;
			}
		}

		internal override bool Concerns(object targetOrId) { return ReferenceEquals(this, targetOrId); }

		internal Sequence Place(float at, Tween t)
		{
			if (t == null) return this;
			TweenManager.Remove(t);
			t.owner = this;
			t.playing = true;
			int i = entries.Count;
			while (i > 0 && entries[i - 1].at > at) i--;   // keep entries in start-time order
			entries.Insert(i, new Entry { at = at, tween = t });
			duration = Math.Max(duration, at + t.FullDuration);
			return this;
		}

		public Sequence Append(Tween t) { return Place(duration, t); }

		public Sequence AppendInterval(float interval)
		{
			duration += Math.Max(0f, interval);
			return this;
		}

		public Sequence Insert(float atPosition, Tween t) { return Place(Math.Max(0f, atPosition), t); }

		internal override void Rewind()
		{
			foreach (Entry e in entries) e.done = false;
		}

		internal override void Goto(float time)
		{
			// Children are visited in start order, so a later child sees the values earlier ones left.
			foreach (Entry e in entries)
			{
				if (killed) return;
				Tween t = e.tween;
				if (t.killed || t.TargetDead || time < e.at) continue;
				float local = time - e.at;
				t.Startup();
				float len = t.duration;
				if (local >= t.FullDuration)
				{
					if (e.done) continue;
					t.Goto(len);
					e.done = true;
					Fire(t.onComplete);
				}
				else
				{
					t.Goto(len <= 0f ? len : local % len);
				}
			}
		}
	}

	/// <summary>Keeps the running top-level tweens and ticks them with the engine.</summary>
	internal static class TweenManager
	{
		static readonly List<Tween> active = new List<Tween>();
		static bool hooked;

		internal static void Add(Tween t)
		{
			Hook();
			active.Add(t);
		}

		internal static void Remove(Tween t) { active.Remove(t); }

		internal static List<Tween> Snapshot() { return new List<Tween>(active); }

		static void Hook()
		{
			if (hooked) return;
			hooked = true;
			EngineLoop.Ticked += Tick;
		}

		static void Tick(float dt)
		{
			foreach (Tween t in Snapshot())
			{
				if (!t.Advance(dt)) active.Remove(t);
			}
		}
	}

	public static class DOTween
	{
		/// <summary>A new empty sequence; it plays by itself from the next tick.</summary>
		public static Sequence Sequence() { return new Sequence(); }

		/// <summary>Kills the tweens that are, or whose target is, the given object; returns how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			if (targetOrId == null) return 0;
			int n = 0;
			foreach (Tween t in TweenManager.Snapshot())
			{
				if (t.killed || !t.Concerns(targetOrId)) continue;
				t.Kill(complete);
				n++;
			}
			return n;
		}
	}

	/// <summary>Settings and controls on any tween (safe on a null tween, as in DOTween).</summary>
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null) t.ease = ease == Ease.Unset ? Ease.OutQuad : ease;
			return t;
		}

		/// <summary>Plays the tween this many times; -1 repeats forever.</summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (t != null && !t.started) t.loops = loops < 0 ? -1 : Math.Max(1, loops);
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onStart = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null) t.onComplete = action;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null && !t.killed) t.playing = true;
			return t;
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			if (t != null && !t.killed) t.playing = false;
			return t;
		}

		public static bool IsPlaying(this Tween t)
		{
			return t != null && !t.killed && !t.complete && t.playing;
		}

		/// <summary>Stops the tween for good; with complete, it first jumps to its end.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || t.killed) return;
			if (complete && !t.complete)
			{
				t.Startup();
				t.Goto(t.duration);
				t.complete = true;
				Tween.Fire(t.onComplete);
			}
			t.killed = true;
			TweenManager.Remove(t);
		}
	}

	/// <summary>Transform shortcuts the game calls.</summary>
	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 a, Vector3 b, float p)
		{
			return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
		}

		static float Lerp(float a, float b, float p) { return a + (b - a) * p; }

		/// <summary>The signed turn from a to b in degrees, in -180..180.</summary>
		static float DeltaAngle(float a, float b)
		{
			float d = (b - a) % 360f;
			if (d > 180f) d -= 360f;
			if (d < -180f) d += 360f;
			return d;
		}

		/// <summary>Euler angles from a toward b, each turning the short way round.</summary>
		static Vector3 LerpAngles(Vector3 a, Vector3 b, float p)
		{
			return new Vector3(a.x + DeltaAngle(a.x, b.x) * p,
				a.y + DeltaAngle(a.y, b.y) * p,
				a.z + DeltaAngle(a.z, b.z) * p);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 start = target.position;
				return p => target.position = Lerp(start, endValue, p);
			});
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				float start = target.position.y;
				return p => { Vector3 v = target.position; v.y = Lerp(start, endValue, p); target.position = v; };
			});
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 start = target.localPosition;
				return p => target.localPosition = Lerp(start, endValue, p);
			});
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				float start = target.localPosition.x;
				return p => { Vector3 v = target.localPosition; v.x = Lerp(start, endValue, p); target.localPosition = v; };
			});
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, duration, () =>
			{
				float start = target.localPosition.y;
				return p => { Vector3 v = target.localPosition; v.y = Lerp(start, endValue, p); target.localPosition = v; };
			});
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 start = target.localScale;
				return p => target.localScale = Lerp(start, endValue, p);
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		/// <summary>Turns to the given world euler angles by the shortest way.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 start = target.eulerAngles;
				return p => target.rotation = Quaternion.Euler(LerpAngles(start, endValue, p));
			});
		}

		public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
		{
			return new Tweener(target, duration, () =>
			{
				Vector3 start = target.localEulerAngles;
				Vector3 end = endValue.eulerAngles;
				return p => target.localRotation = Quaternion.Euler(LerpAngles(start, end, p));
			});
		}
	}
}
