// Stand-in for Easy Save 2 (ES2): tagged values kept in JSON files under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static void Save<T>(T value, string key)
	{
		Write(key, JsonSerializer.SerializeToNode(value, options));
	}

	public static void Save<T>(T[] value, string key)
	{
		Write(key, JsonSerializer.SerializeToNode(value, options));
	}

	public static T Load<T>(string key)
	{
		return Find(key).Deserialize<T>(options);
	}

	public static T[] LoadArray<T>(string key)
	{
		return Find(key).Deserialize<T[]>(options);
	}

	// "file?tag=name" asks for one tag; a key without a tag asks for the file.
	public static bool Exists(string key)
	{
		string tag;
		string path = PathOf(key, out tag);
		if (tag == null)
			return File.Exists(path);
		return Read(path).ContainsKey(tag);
	}

	static JsonNode Find(string key)
	{
		string tag;
		JsonObject data = Read(PathOf(key, out tag));
		if (tag == null || !data.ContainsKey(tag))
			throw new Exception("ES2: no data saved with the key \"" + key + "\"");
		return data[tag];
	}

	/// <summary>
	/// Values are stored as JSON text, one tag per line. Easy Save 2 writes its own format, so
	/// files written by this stub and by the library cannot be read by the other.
	/// </summary>
	static void Write(string key, JsonNode node)
	{
		string tag;
		string path = PathOf(key, out tag);
		JsonObject data = Read(path);
		data[tag] = node;
		// One tag a line.
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, JsonNode> p in data)
			lines.Add("\t" + JsonSerializer.Serialize(p.Key) + ": " + p.Value.ToJsonString());
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, "{\n" + string.Join(",\n", lines) + "\n}\n");
	}

	static JsonObject Read(string path)
	{
		if (!File.Exists(path))
			return new JsonObject();
		return JsonNode.Parse(File.ReadAllText(path)).AsObject();
	}

	static string PathOf(string key, out string tag)
	{
		tag = null;
		int i = key.IndexOf("?tag=");
		if (i >= 0) {
			tag = key.Substring(i + 5);
			key = key.Substring(0, i);
		}
		return Path.Combine(Application.persistentDataPath, key);
	}
}
