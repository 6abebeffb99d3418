/*
 * Caches this GameObject's components by their runtime type, so repeated lookups can skip
 * GetComponent. Awake fills the cache from the component names in componentIDs. GetCachedComponent
 * fills it on a miss, and AddCash adds or replaces an entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ComponentHandler : MonoBehaviour
{

	[SerializeField] public List<string> componentIDs;
	[SerializeField] Dictionary<Type, Component> componentCache = new Dictionary<Type, Component> ();

	public Component GetCachedComponent (Type type)
	{
		Component c = null;
		componentCache.TryGetValue (type, out c);
		// The object cast skips Unity's overloaded equality, so GetComponent runs only when the
		// entry is missing or null, and a cached component destroyed since is still returned.
		if ((object)c == null) {
			Component component = GetComponent (type);
			componentCache [type] = component;
			return component;
		} else {
			return c;
		}

	}

	public T GetCachedComponent<T> () where T : Component
	{
		return (T)GetCachedComponent (typeof(T));
	}

	public void AddCash (Component c)
	{
		Type type = null;
		type = c.GetType ();

		if (!componentCache.ContainsKey (type))
			componentCache.Add (type, c);
		else
			componentCache [type] = c;
	}

	// Use this for initialization
	void Awake ()
	{

		// Each name must resolve to a component on this object, and each must be a distinct type,
		// or GetType or Add throws.
		for (int i = 0; i < componentIDs.Count; i++) {
			Type type = null;
			Component c = null;
			c = GetComponent (componentIDs [i]);
			type = c.GetType ();
			componentCache.Add (type, c);
		}


	}

}
