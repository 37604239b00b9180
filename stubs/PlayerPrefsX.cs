// Stand-in for PlayerPrefsX, the array-and-bool extension of PlayerPrefs: bools and arrays of
// bools or ints, each kept as one PlayerPrefs entry (int for a bool, text for an array).
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key, bool defaultValue = false)
	{
		return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key, 0) != 0 : defaultValue;
	}

	/// <summary>Saved as one character per entry, '1' or '0'.</summary>
	public static void SetBoolArray(string key, bool[] array)
	{
		char[] chars = new char[array == null ? 0 : array.Length];
		for (int i = 0; i < chars.Length; i++) chars[i] = array[i] ? '1' : '0';
		PlayerPrefs.SetString(key, new string(chars));
	}

	/// <summary>The saved array; when nothing is saved, <paramref name="defaultSize"/> entries of
	/// <paramref name="defaultValue"/> (so size 0 gives an empty array).</summary>
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key)) return Filled(defaultValue, defaultSize);
		string s = PlayerPrefs.GetString(key, "");
		bool[] result = new bool[s.Length];
		for (int i = 0; i < s.Length; i++) result[i] = s[i] == '1';
		return result;
	}

	/// <summary>Saved as the numbers joined by commas.</summary>
	public static void SetIntArray(string key, int[] array)
	{
		PlayerPrefs.SetString(key, array == null ? "" : string.Join(",", array));
	}

	/// <summary>The saved array; when nothing is saved, <paramref name="defaultSize"/> entries of
	/// <paramref name="defaultValue"/>.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key)) return Filled(defaultValue, defaultSize);
		string s = PlayerPrefs.GetString(key, "");
		if (s.Length == 0) return new int[0];
		string[] parts = s.Split(',');
		int[] result = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++) int.TryParse(parts[i], out result[i]);
		return result;
	}

	static T[] Filled<T>(T value, int size)
	{
		T[] result = new T[Math.Max(0, size)];
		for (int i = 0; i < result.Length; i++) result[i] = value;
		return result;
	}
}
