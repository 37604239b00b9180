// Stand-in for the PriveLio wallet: counts of the items the player owns (e.g. "adfree"), kept on
// this device in PlayerPrefs.
using System;
using UnityEngine;

namespace PriveLio
{
	public static class Wallet
	{
		static string Key(string item) { return "PriveLio.Wallet." + item; }

		public static int GetItemCount(string item)
		{
			return PlayerPrefs.GetInt(Key(item), 0);
		}

		/// <summary>Adds count of an item; onDone(true) once it is counted.</summary>
		public static void Gain(string item, int count, Action<bool> onDone)
		{
			PlayerPrefs.SetInt(Key(item), GetItemCount(item) + count);
			Debug.Log("[Wallet] " + item + " +" + count + " = " + GetItemCount(item));
			if (onDone != null) onDone(true);
		}

		/// <summary>Writes the counts to storage.</summary>
		public static void Save()
		{
			PlayerPrefs.Save();
		}
	}
}
