// Stand-in for the iCloud documents plug-in (JCloudDocument, JCloudDocumentOperation): the cloud is a folder,
// "iCloud" under Application.persistentDataPath; each operation ends at once.
using System.IO;
using UnityEngine;

public class JCloudDocumentOperation
{
	public bool finished;
	public float progress;
	public object result;
	public string error;
}

public static class JCloudDocument
{
	static string Folder { get { return Path.Combine(Application.persistentDataPath, "iCloud"); } }

	public static bool PollCloudDocumentAvailability()
	{
		return true;
	}

	// A document that isn't in the cloud reads as no bytes, without an error.
	public static JCloudDocumentOperation FileReadAllBytes(string path)
	{
		string file = Path.Combine(Folder, path);
		return Done(File.Exists(file) ? File.ReadAllBytes(file) : null);
	}

	public static JCloudDocumentOperation FileWriteAllBytes(string path, byte[] bytes)
	{
		Directory.CreateDirectory(Folder);
		File.WriteAllBytes(Path.Combine(Folder, path), bytes);
		return Done(true);
	}

	static JCloudDocumentOperation Done(object result)
	{
		return new JCloudDocumentOperation { finished = true, progress = 100f, result = result };
	}
}
