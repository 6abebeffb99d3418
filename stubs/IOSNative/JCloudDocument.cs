// Stand-in for the iCloud documents plug-in (JCloudDocument, JCloudDocumentOperation): no cloud here,
// so it is never available and every operation ends at once with an error.
public class JCloudDocumentOperation
{
	public bool finished;
	public float progress;
	public object result;
	public string error;
}

public static class JCloudDocument
{
	public static bool PollCloudDocumentAvailability()
	{
		return false;
	}

	public static JCloudDocumentOperation FileReadAllBytes(string path)
	{
		return Unavailable();
	}

	public static JCloudDocumentOperation FileWriteAllBytes(string path, byte[] bytes)
	{
		return Unavailable();
	}

	static JCloudDocumentOperation Unavailable()
	{
		return new JCloudDocumentOperation { finished = true, progress = 100f, error = "iCloud is not available" };
	}
}
