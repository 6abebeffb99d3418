using UnityEngine;

/// <summary>
/// One component per T, found in the scene or created on its own GameObject the first time
/// Instance is read, so reading it always yields an object. A subclass that sets _instance in its
/// own Awake keeps the object the scene holds.
/// </summary>
public class AdvanceSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				// AddComponent runs Awake at once, and a subclass Awake may already set _instance.
				if (_instance == null)
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}
}
