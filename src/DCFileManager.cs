using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Saved bodies by name in Application.persistentDataPath. The scene puts the first-launch body of
/// each name in the cache; a saved file replaces it on the first read.
/// </summary>
public static class DCFileManager
{
	public static Dictionary<string, object> cache = new Dictionary<string, object>();
	private static HashSet<string> loaded = new HashSet<string>();

	private static string filePath(string name)
	{
		return Path.Combine(Application.persistentDataPath, name + ".dat");
	}

	public static object readFileBody(string name)
	{
		if (loaded.Add(name) && File.Exists(filePath(name))) {
			using (FileStream fs = File.OpenRead(filePath(name))) {
				cache[name] = new BinaryFormatter().Deserialize(fs);
			}
		}
		object body;
		cache.TryGetValue(name, out body);
		return body;
	}

	public static void writeCacheFile(string name)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream fs = File.Create(filePath(name))) {
			new BinaryFormatter().Serialize(fs, cache[name]);
		}
	}
}
