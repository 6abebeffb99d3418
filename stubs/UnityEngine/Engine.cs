// Stand-in for the Unity engine (UnityEngine): Engine is the stand-in's own host API (not engine API) that runs frames, messages and object lifetimes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class PendingInvoke { public string method; public float at; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroys = new List<Object>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
		static readonly List<MonoBehaviour> withCoroutines = new List<MonoBehaviour>();

		public static string RequestedLevel { get; set; }
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PersistentDataPath
		{
			get { return Application.persistentDataPath; }
			set { Application.persistentDataPath = value; }
		}

		public static readonly List<Exception> Exceptions = new List<Exception>();
		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			RunStarts();
			MouseEvents();
			foreach (MonoBehaviour b in Behaviours()) if (b.isActiveAndEnabled && b.started) Send(b, "Update", null);
			RunInvokes();
			StepCoroutines();
			foreach (MonoBehaviour b in Behaviours()) if (b.isActiveAndEnabled && b.started) Send(b, "LateUpdate", null);
			foreach (Camera c in FindObjects(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToList()) SendToObject(c.gameObject, "OnPostRender", null);
			RunDestroys();
			Input.EndFrame();
		}

		// the objects dropped count as destroyed (== null) from then on; no messages are sent
		public static void Reset()
		{
			foreach (GameObject g in objects.Concat(resources.Values.OfType<GameObject>()).ToList())
				foreach (GameObject d in g.SelfAndDescendants().ToList())
				{
					foreach (Component c in d.components)
					{
						c.destroyed = true;
						if (c is MonoBehaviour mb) { mb.coroutines.Clear(); mb.invokes.Clear(); }
					}
					d.destroyed = true;
				}
			objects.Clear(); destroys.Clear(); withCoroutines.Clear(); Exceptions.Clear(); resources.Clear();
			mouseOver = mouseDown = null;
			RequestedLevel = null;
			Time.Reset();
			Input.Reset();
			Application.Reset();
		}

		// ---- the project's Resources folder: prefabs and other assets the host puts there ----
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		// A GameObject put here becomes an asset (a prefab): out of the scene, never active, so components added to it
		// afterwards get no Awake; Instantiate makes live copies of it.
		public static void SetResource(string path, Object asset)
		{
			resources[path] = asset;
			if (asset is GameObject go)
			{
				go.transform.SetParent(null, true);
				go.asset = true;
				foreach (GameObject g in go.SelfAndDescendants()) objects.Remove(g);
				RefreshActive(go);
			}
		}
		internal static Object GetResource(string path, Type type)
		{
			if (!resources.TryGetValue(path, out Object o)) return null;
			if (type.IsInstanceOfType(o)) return o;
			return o is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}

		// ---- registry ----
		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed).ToList(); }
		static List<MonoBehaviour> Behaviours() { return objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList(); }
		internal static IEnumerable<Object> FindObjects(Type type)
		{
			if (type == typeof(GameObject)) return LiveObjects().Where(g => g.activeInHierarchy).Cast<Object>().ToList();
			return LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
				.Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>().ToList();
		}
		internal static IEnumerable<GameObject> Roots() { return LiveObjects().Where(g => g.transform.parent == null && !g.asset).ToList(); }

		internal static Type FindType(string name)
		{
			Type found = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (Type t in types)
					if (t.Name == name || t.FullName == name)
					{
						if (typeof(Component).IsAssignableFrom(t)) return t;
						found ??= t;
					}
			}
			return found;
		}
		internal static bool HasName(Type t, string name)
		{
			for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
			return false;
		}

		// ---- components and messages ----
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			if (typeof(Transform).IsAssignableFrom(type)) return go.ReplaceTransform(type);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(rc.m_Type0) == null && !rc.m_Type0.IsAbstract) AddComponent(go, rc.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (go.notifiedActive) Wake(c);
			return c;
		}
		static void Wake(Component c)
		{
			if (!c.awoken) { c.awoken = true; Send(c, "Awake", null); }
			if (c is Behaviour b && b.enabled && !c.destroyed && c.go.notifiedActive) Send(c, "OnEnable", null);
		}

		internal static void RefreshActive(GameObject go)
		{
			foreach (GameObject g in go.SelfAndDescendants().ToList())
			{
				bool now = g.activeInHierarchy;
				if (now == g.notifiedActive) continue;
				g.notifiedActive = now;
				foreach (Component c in g.components.ToList())
				{
					if (c.destroyed) continue;
					if (now) Wake(c);
					else
					{
						if (c is Behaviour b && b.enabled && c.awoken) Send(c, "OnDisable", null);
						if (c is MonoBehaviour mb) mb.StopAllCoroutines();
					}
				}
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || !b.go.notifiedActive || b.destroyed) return;
			if (b.enabled) Wake(b);
			else if (b.awoken) Send(b, "OnDisable", null);
		}

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
			m = null;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == argCount && !mi.IsGenericMethodDefinition);
			if (m == null && argCount == 1) m = FindMethod(type, name, 0);
			methodCache[key] = m;
			return m;
		}
		// engine messages take no argument; SendMessage also reaches a one-parameter method with the value (default when none)
		internal static bool Send(Component c, string method, object arg, bool message = false)
		{
			MethodInfo m = FindMethod(c.GetType(), method, arg == null ? 0 : 1);
			if (m == null && arg == null && message) m = FindOptionalArg(c.GetType(), method);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return true; }
			// Here any message that returns IEnumerator becomes a coroutine, Update and LateUpdate
			// included. Unity accepts a coroutine only for some messages, such as Start, and
			// reports an error for an Update that is one.
			if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
			return true;
		}
		static MethodInfo FindOptionalArg(Type type, string name)
		{
			MethodInfo m = FindMethod(type, name, 1);
			return m != null && m.GetParameters().Length == 1 ? m : null;
		}
		internal static bool SendToObject(GameObject go, string method, object arg, bool message = false)
		{
			bool any = false;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour && !c.destroyed) any |= Send(c, method, arg, message);
			return any;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.isActiveAndEnabled && b.awoken)
				{
					b.started = true;
					Send(b, "Start", null);
				}
		}

		// OnMouseOver/Exit for the collider under the mouse (main camera), OnMouseDown/Up on the left button, as the engine sends them
		static GameObject mouseOver, mouseDown;
		static void MouseEvents()
		{
			Camera cam = Camera.main;
			GameObject hit = null;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit h, cam.farClipPlane, cam.cullingMask)) hit = h.collider.gameObject;
			if (mouseOver != hit && mouseOver) SendToObject(mouseOver, "OnMouseExit", null);
			mouseOver = hit;
			// With nothing under the mouse the method stops here, so a button released over empty
			// space sends no OnMouseUp and mouseDown stays set. Unity sends OnMouseUp to the
			// pressed object wherever the mouse is. OnMouseEnter and OnMouseDrag are not sent in
			// this stub at all.
			if (hit == null) return;
			SendToObject(hit, "OnMouseOver", null);
			if (Input.GetMouseButtonDown(0)) { mouseDown = hit; SendToObject(hit, "OnMouseDown", null); }
			if (Input.GetMouseButtonUp(0) && mouseDown) { SendToObject(mouseDown, "OnMouseUp", null); mouseDown = null; }
		}
		internal static void SendToAll(string method)
		{
			foreach (MonoBehaviour b in Behaviours()) if (b.isActiveAndEnabled) Send(b, method, null);
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				foreach (PendingInvoke inv in b.invokes.ToList())
				{
					if (b.destroyed || !b.invokes.Contains(inv) || inv.at > Time.time) continue;
					b.invokes.Remove(inv);
					Send(b, inv.method, null);
				}
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return null; }
			var c = new Coroutine(owner, routine);
			owner.coroutines.Add(c);
			if (!withCoroutines.Contains(owner)) withCoroutines.Add(owner);
			c.Step();
			return c;
		}
		static void StepCoroutines()
		{
			foreach (MonoBehaviour b in withCoroutines.ToList())
			{
				if (b.destroyed) { withCoroutines.Remove(b); continue; }
				foreach (Coroutine c in b.coroutines.ToList())
					if (!c.done && c.Ready()) c.Step();
				if (b.coroutines.Count == 0) withCoroutines.Remove(b);
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj) { destroys.Add(obj); }
		static void RunDestroys()
		{
			while (destroys.Count > 0)
			{
				Object o = destroys[0];
				destroys.RemoveAt(0);
				DestroyNow(o);
			}
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				bool wasActive = go.notifiedActive;
				foreach (Component c in go.components.ToList()) Dispose(c, wasActive);
				go.transform.parent?.children.Remove(go.transform);
				go.transform.parentT = null;
				go.notifiedActive = false;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform tr) DestroyNow(tr.gameObject);
			else if (obj is Component c)
			{
				Dispose(c, c.go != null && c.go.notifiedActive);
				c.go?.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void Dispose(Component c, bool wasActive)
		{
			if (c.destroyed) return;
			if (wasActive && c is Behaviour b && b.enabled && c.awoken) Send(c, "OnDisable", null);
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.invokes.Clear(); }
			if (c.awoken) Send(c, "OnDestroy", null);
			c.destroyed = true;
		}

		// ---- level loading ----
		internal static void LoadLevel(string name)
		{
			RequestedLevel = name;
			foreach (GameObject g in Roots())
				if (!g.dontDestroyOnLoad) Object.Destroy(g);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, pair.Value, map, false);
			if (parent != null) root.transform.SetParent(parent, false);
			if (position != null) root.transform.position = position.Value;
			if (rotation != null) root.transform.rotation = rotation.Value;
			foreach (GameObject g in root.SelfAndDescendants()) Register(g);
			RefreshActive(root);
			return map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name, true) { tag = src.tag, layer = src.layer };
			dst.active = src.active;
			dst.hideFlags = src.hideFlags;
			map[src] = dst;
			if (src.transform.GetType() != typeof(Transform))
			{
				dst.ReplaceTransform(src.transform.GetType());
				CopyFields(src.transform, dst.transform, map, true, typeof(Transform));
			}
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.go = dst;
				if (c is Behaviour b) ((Behaviour)nc).enabledRaw = b.enabled;
				dst.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentT = dst.transform;
				dst.transform.children.Add(cc.transform);
			}
			return dst;
		}
		static readonly Assembly stubAssembly = typeof(Engine).Assembly;
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map, bool all, Type stopAt = null)
		{
			for (Type t = src.GetType(); t != null && t != stopAt && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool stub = all || t.Assembly == stubAssembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					// the serializer leaves dictionaries out: a copy keeps the one its own initializer made
					if (!stub && typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, !stub));
				}
			}
		}
		// the serializer copies a serializable class of the game's field by field, as a new object
		static object CopyPlain(object v, Dictionary<Object, Object> map)
		{
			Type type = v.GetType();
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !typeof(IDictionary).IsAssignableFrom(f.FieldType))
						f.SetValue(copy, CopyValue(f.GetValue(v), map, true));
			return copy;
		}
		static object CopyValue(object v, Dictionary<Object, Object> map, bool deep = false)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			// A null field of a serializable game class stays null in the copy here. Unity's
			// serializer cannot store null for such a field, so a Unity clone gets a new default
			// instance there.
			if (deep && v != null && v.GetType().IsClass && v.GetType().IsSerializable && !(v is Array) && !(v is Delegate) && v.GetType().Assembly != typeof(object).Assembly && v.GetType().Assembly != stubAssembly)
				return CopyPlain(v, map);
			if (v is Array arr)
			{
				Array na = (Array)arr.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(na.GetValue(i), map, deep), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) nl.Add(CopyValue(e, map, deep));
				return nl;
			}
			// Anything else is shared by reference, including collections other than arrays and
			// List<T>, such as HashSet or Queue. Unity does not serialize those, so a Unity clone
			// keeps the instance its own initializer made.
			return v;
		}
	}
}
