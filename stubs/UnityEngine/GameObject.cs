// Stand-in for the Unity engine (UnityEngine): GameObject, a named holder of components with a Transform, tag, layer and active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool notifiedActive;
		internal bool dontDestroyOnLoad;
		internal bool asset;
		Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			Engine.Register(this);
			Engine.RefreshActive(this);
		}
		internal GameObject(string name, bool bare)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
		}

		public Transform transform { get { return tr; } }
		internal Transform ReplaceTransform(Type type)
		{
			if (type.IsInstanceOfType(tr)) return tr;
			var n = (Transform)Activator.CreateInstance(type, true);
			n.go = this;
			n.localPosition = tr.localPosition; n.localRotation = tr.localRotation; n.localScale = tr.localScale;
			n.parentT = tr.parentT;
			if (n.parentT != null) n.parentT.children[n.parentT.children.IndexOf(tr)] = n;
			foreach (Transform c in tr.children) { c.parentT = n; n.children.Add(c); }
			components[components.IndexOf(tr)] = n;
			n.awoken = true;
			tr = n;
			return n;
		}
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && !asset && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.RefreshActive(this);
		}
		public bool CompareTag(string tag) { return this.tag == tag; }

		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && Engine.HasName(c.GetType(), type)); }
		internal Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

		internal IEnumerable<GameObject> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in tr.children.ToArray())
				foreach (GameObject g in c.gameObject.SelfAndDescendants()) yield return g;
		}
		// active objects only, as the engine does
		IEnumerable<Component> InChildren(Type type) { return SelfAndDescendants().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents(type)); }
		public T GetComponentInChildren<T>() { return (T)(object)InChildren(typeof(T)).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return InChildren(typeof(T)).Cast<T>().ToArray(); }
		public T GetComponentInParent<T>()
		{
			// This stub checks every parent, active or not. Unity's GetComponentInParent<T>()
			// skips components on inactive GameObjects by default.
			for (Transform t = tr; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c != null) return (T)(object)c;
			}
			return default;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = Engine.SendToObject(this, methodName, value, true);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				bool rooted = name.StartsWith("/");
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject g in Engine.LiveObjects().Where(g => g.activeInHierarchy && g.name == parts[parts.Length - 1]))
				{
					Transform t = g.transform; int i = parts.Length - 1;
					while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
					if (i == 0 && (!rooted || t.parent == null)) return g;
				}
				return null;
			}
			return Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		/// <summary>
		/// Unlike Unity, which throws an exception for a tag that is not defined, this stub returns
		/// null for such a tag, the same as for a defined tag that no active object carries.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}
}
