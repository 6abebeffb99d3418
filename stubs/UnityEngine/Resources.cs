// Stand-in for the Unity engine (UnityEngine): Resources (assets the host put there with Engine.SetResource, and text files under Engine.ResourcesPath as TextAssets; anything else, as prefabs and art not put there, loads as null) and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".json", ".csv", ".bytes", ".xml" };

		static TextAsset LoadText(string path)
		{
			if (Engine.ResourcesPath == null) return null;
			string basePath = Path.Combine(Engine.ResourcesPath, path.Replace('\\', '/'));
			foreach (string ext in textExtensions)
				if (File.Exists(basePath + ext)) return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(basePath + ext));
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			return Engine.GetResource(path, systemTypeInstance) ?? (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) ? LoadText(path) : null);
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}
}
