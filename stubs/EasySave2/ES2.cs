// Stand-in for Easy Save 2 (ES2, ES2Data): tagged values kept in files under Application.persistentDataPath,
// addressed "file?tag=name" (one file holds many tags), values serialized with Json.NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

public class ES2
{
	// Engine value types (Vector3, Color ...) are written as their plain fields; their computed
	// properties (normalized ...) would refer back to the same type.
	class EngineValueFieldsResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			if (objectType.IsValueType && objectType.Namespace == "UnityEngine")
				return objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
			return base.GetSerializableMembers(objectType);
		}
	}

	/// <summary>
	/// Values are stored as JSON in this stub; Easy Save 2 writes its own binary format, so a file
	/// written by one cannot be read by the other.
	/// </summary>
	internal static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
	{
		TypeNameHandling = TypeNameHandling.Auto,
		ContractResolver = new EngineValueFieldsResolver(),
		ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		DateParseHandling = DateParseHandling.None
	});

	static void Split(string path, out string file, out string tag)
	{
		int q = path.IndexOf("?tag=", StringComparison.Ordinal);
		file = q < 0 ? path : path.Substring(0, q);
		// The whole rest after ?tag= is taken as the tag here; Easy Save 2 also reads further
		// &-separated parameters, such as encryption settings.
		tag = q < 0 ? null : path.Substring(q + 5);
		file = Path.Combine(UnityEngine.Application.persistentDataPath, file);
	}

	static JObject ReadTags(string file)
	{
		if (!File.Exists(file))
			return new JObject();
		using (var reader = new JsonTextReader(new StreamReader(file)) { DateParseHandling = DateParseHandling.None })
			return JObject.Load(reader);
	}

	static void WriteTags(string file, JObject tags)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, tags.ToString(Formatting.None));
	}

	internal static T FromToken<T>(JToken token)
	{
		return token.ToObject<T>(Serializer);
	}

	public static void Save<T>(T value, string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		JObject tags = ReadTags(file);
		var writer = new JTokenWriter();
		Serializer.Serialize(writer, value, typeof(T));
		tags[tag ?? ""] = writer.Token;
		WriteTags(file, tags);
	}

	public static T Load<T>(string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		JToken token;
		if (!ReadTags(file).TryGetValue(tag ?? "", out token))
			throw new IOException("ES2: no tag \"" + tag + "\" in " + file);
		return FromToken<T>(token);
	}

	public static bool Exists(string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		if (tag == null)
			return File.Exists(file);
		return File.Exists(file) && ReadTags(file).ContainsKey(tag);
	}

	public static void Delete(string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		if (tag == null)
		{
			File.Delete(file);
			return;
		}
		if (!File.Exists(file))
			return;
		JObject tags = ReadTags(file);
		if (tags.Remove(tag))
			WriteTags(file, tags);
	}

	public static void SaveRaw(byte[] bytes, string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllBytes(file, bytes);
	}

	public static byte[] LoadRaw(string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		return File.ReadAllBytes(file);
	}

	// Reads every tag of a file at once.
	public static ES2Data LoadAll(string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		return new ES2Data(ReadTags(file));
	}
}

// Every tag of one file, read at once by ES2.LoadAll.
public class ES2Data
{
	readonly JObject tags;

	public ES2Data(JObject tags)
	{
		this.tags = tags;
	}

	public bool TagExists(string tag)
	{
		return tags.ContainsKey(tag);
	}

	public T Load<T>(string tag)
	{
		JToken token;
		if (!tags.TryGetValue(tag, out token))
			throw new KeyNotFoundException("ES2Data: no tag \"" + tag + "\"");
		return ES2.FromToken<T>(token);
	}
}
