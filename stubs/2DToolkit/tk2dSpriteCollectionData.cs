// Stand-in for 2D Toolkit (tk2d): tk2dSpriteCollectionData (a list of sprite names, filled by the host) and tk2dSystem's resource lookup by name.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	public int GetSpriteIdByName(string name) { return GetSpriteIdByName(name, -1); }
	public int GetSpriteIdByName(string name, int defaultValue)
	{
		int id = spriteNames.IndexOf(name);
		return id != -1 ? id : defaultValue;
	}
}

public static class tk2dSystem
{
	// tk2d's own resources by name (sprite collections), registered by the host.
	public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();

	public static T LoadResourceByName<T>(string name) where T : Object
	{
		Object res;
		return resources.TryGetValue(name, out res) ? res as T : null;
	}
}
