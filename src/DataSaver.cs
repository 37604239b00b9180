using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Saves and loads a class's public fields as a JSON file under Application.persistentDataPath;
/// DateTime fields keep their value.
/// </summary>
public static class DataSaver
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static void saveData<T>(T data, string name)
	{
		File.WriteAllText(FilePath(name), JsonSerializer.Serialize(data, options));
	}

	/// <summary>
	/// Gives the type's default (null for classes) when nothing was saved under the name.
	/// </summary>
	public static T loadData<T>(string name)
	{
		string path = FilePath(name);

		if (!File.Exists(path))
			return default(T);

		return JsonSerializer.Deserialize<T>(File.ReadAllText(path), options);
	}

	static string FilePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".json");
	}
}
