// Stand-in for the PriveLio scene lock and task timer: Scene.Lock/Unlock keep a count of
// holders, TaskManager.DoSecondsAfter runs an action after that many seconds of engine time
// (counted from EngineLoop.Ticked).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PriveLio.Promotion
{
	public static class Scene
	{
		static int locks;

		public static bool IsLocked { get { return locks > 0; } }

		public static void Lock()
		{
			locks++;
		}

		public static void Unlock()
		{
			if (locks > 0) locks--;
		}
	}

	public static class TaskManager
	{
		class Task
		{
			public Action action;
			public float remaining;
		}

		static readonly List<Task> tasks = new List<Task>();
		static bool hooked;

		public static void DoSecondsAfter(Action action, float seconds)
		{
			if (action == null) return;
			if (!hooked)
			{
				hooked = true;
				EngineLoop.Ticked += Tick;
			}
			tasks.Add(new Task { action = action, remaining = seconds });
		}

		static void Tick(float dt)
		{
			foreach (Task task in tasks.ToArray())
			{
				task.remaining -= dt;
				if (task.remaining > 0f) continue;
				tasks.Remove(task);
				try { task.action(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
