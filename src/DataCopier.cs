using UnityEngine;
using Newtonsoft.Json;

public static class DataCopier {
	/// <summary>
	/// Deep copy by JSON round trip. Only members Json.NET serializes survive into the copy.
	/// </summary>
	public static T CloneJson<T>(this T source)
	{
		// Don't serialize a null object, simply return the default for that object
		if (System.Object.ReferenceEquals(source, null))
		{
			return default(T);
		}

		var deserializedValue = JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));

		return deserializedValue;
	}
}
