using UnityEngine;

/// <summary>
/// Short info bubbles for the interface: the bubble shows one text at a point and closes itself.
/// </summary>
public static class UiBlobNotify
{
	public static void MakeInfoBlob(string text, Vector3 pos)
	{
		GameObject blob = Object.Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

		Vector2[] size = { new Vector2(350, 140) };

		blob.GetComponent<BlobController>().INI(new string[] { text }, size, pos, BLOBPOINTER.down, 10, "gui");

		// Closes after 1.5 seconds, like the other info bubbles.
		blob.GetComponent<BlobController>().EndByTime(1.5f);
	}
}
