// Stand-in for the device services the game uses: local notifications (scheduled and cancelled
// by id, listable while pending) and the share sheet (records each shared file).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Device
{
	public static class LocalNotifications
	{
		public sealed class Notification
		{
			public int Id { get; }
			public string Title { get; }
			public string Body { get; }
			public DateTime FireTime { get; }

			public Notification(int id, string title, string body, DateTime fireTime)
			{
				Id = id;
				Title = title;
				Body = body;
				FireTime = fireTime;
			}

			public override string ToString()
			{
				return "#" + Id + " at " + FireTime.ToString("u") + ": " + Title + " / " + Body;
			}
		}

		static readonly Dictionary<int, Notification> pending = new Dictionary<int, Notification>();

		/// <summary>The scheduled notifications by id.</summary>
		public static IReadOnlyDictionary<int, Notification> Pending { get { return pending; } }

		/// <summary>Schedules a notification; one already under this id is replaced.</summary>
		public static void Schedule(int id, string title, string body, DateTime fireTime)
		{
			pending[id] = new Notification(id, title, body, fireTime);
			Debug.Log("[Notifications] scheduled " + pending[id]);
		}

		public static void Cancel(int id)
		{
			if (pending.Remove(id)) Debug.Log("[Notifications] cancelled #" + id);
		}
	}

	public static class ShareSheet
	{
		static readonly List<string> shared = new List<string>();

		/// <summary>The files handed to the share sheet, oldest first.</summary>
		public static IReadOnlyList<string> SharedPaths { get { return shared; } }

		/// <summary>Opens the share sheet with this file.</summary>
		public static void Share(string path)
		{
			shared.Add(path);
			Debug.Log("[Share] " + path + (System.IO.File.Exists(path) ? "" : " (no such file)"));
		}
	}
}
