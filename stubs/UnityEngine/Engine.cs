// Stand-in for the Unity engine's player loop: the host (the example program or a test) builds the
// scene, then calls Engine.Frame() for each frame, and delivers GUI clicks and typing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Runs the frame loop in a fixed order: Start for components not yet started, then Update,
	/// then coroutines that are due, then OnGUI, then the frame's clicks and typing are cleared and
	/// queued destroys run.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame advances time by this fixed 0.02 seconds, unlike Unity, where Time.deltaTime
		/// in Update is the measured length of the last frame.
		/// </summary>
		const float step = 0.02f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static HashSet<string> clicks = new HashSet<string>();
		internal static Dictionary<Rect, string> typed = new Dictionary<Rect, string>();

		// A new, empty scene: as if the game were started again.
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			clicks.Clear();
			typed.Clear();
			Time.time = 0;
			PlayerPrefs.Reload();
		}

		// A template outside the scene: it gets no Awake and no frames; Instantiate makes live clones.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			return go;
		}

		public static void Click(string label) { clicks.Add(label); }
		public static void Type(Rect field, string text) { typed[field] = text; }

		public static void Frame()
		{
			Time.deltaTime = step;
			Time.time += step;
			foreach (Component c in LiveComponents())
			{
				if (c.started) continue;
				c.started = true;
				Guard(c, "Start");
			}
			foreach (Component c in LiveComponents()) Guard(c, "Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner) coroutines.Remove(c);
				else if (Time.time >= c.resumeAt) Step(c);
			}
			// OnGUI runs once per frame here with no event, unlike Unity, which may call it
			// several times a frame, once per GUI event such as layout, repaint or input.
			foreach (Component c in LiveComponents()) Guard(c, "OnGUI");
			clicks.Clear();
			typed.Clear();
			while (destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o) DestroyNow(o);
			}
		}

		static List<Component> LiveComponents()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				if (go && go.live) list.AddRange(go.components);
			return list.FindAll(c => c.awoken && !(c is Transform));
		}

		static void DestroyNow(Object o)
		{
			Component component = o as Component;
			if (component)
			{
				Guard(component, "OnDestroy");
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)o;
			if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
			foreach (GameObject g in Hierarchy(go))
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c.awoken && !(c is Transform)) Guard(c, "OnDestroy");
					c.destroyed = true;
				}
				g.destroyed = true;
				objects.Remove(g);
			}
		}

		internal static List<GameObject> Hierarchy(GameObject root)
		{
			List<GameObject> list = new List<GameObject> { root };
			foreach (Transform child in root.transform) list.AddRange(Hierarchy(child.gameObject));
			return list;
		}

		// Runs Awake then OnEnable, for one new component or for every component under an object
		// that has just become live.
		internal static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake", null);
			}
			Call(c, "OnEnable", null);
		}

		internal static void Wake(GameObject root)
		{
			foreach (GameObject g in Hierarchy(root))
				if (g.live)
					foreach (Component c in g.components.ToArray())
						if (!(c is Transform)) Wake(c);
		}

		// Clones an object with its children and components. Public fields are copied, as the
		// engine's serializer does; references into the original are pointed at their twins.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> twins = new Dictionary<object, object>();
			GameObject clone = CloneObjects(original, null, twins);
			foreach (KeyValuePair<object, object> pair in twins)
			{
				if (!(pair.Key is Component)) continue;
				// Only public fields without NonSerialized are copied, unlike Unity, which also
				// copies private fields marked SerializeField.
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(pair.Value, Twin(f.GetValue(pair.Key), twins));
			}
			return clone;
		}

		static GameObject CloneObjects(GameObject original, Transform parent, Dictionary<object, object> twins)
		{
			GameObject go = new GameObject(original.name);
			go.activeSelf = original.activeSelf;
			twins[original] = go;
			twins[original.transform] = go.transform;
			go.transform.parent = parent;
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component twin = (Component)Activator.CreateInstance(c.GetType(), true);
				twin.go = go;
				go.components.Add(twin);
				twins[c] = twin;
			}
			foreach (Transform child in original.transform) CloneObjects(child.gameObject, go.transform, twins);
			return go;
		}

		static object Twin(object value, Dictionary<object, object> twins)
		{
			if (value is Object && twins.ContainsKey(value)) return twins[value];
			Array array = value as Array;
			// A List or other non-array collection is handed back as is, so the clone shares it
			// with the original, unlike Unity, which gives a clone its own copy of a serialized
			// List.
			if (array == null) return value;
			array = (Array)array.Clone();
			for (int i = 0; i < array.Length; i++) array.SetValue(Twin(array.GetValue(i), twins), i);
			return array;
		}

		// SendMessage: every component with a method of that name gets it; an IEnumerator result
		// runs as a coroutine.
		internal static bool Send(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo m = Find(c, methodName);
				if (m == null) continue;
				received = true;
				Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			return received;
		}

		static MethodInfo Find(Component c, string methodName)
		{
			MethodInfo found = null;
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == methodName && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 1)) found = m;
			return found;
		}

		static void Call(Component c, string methodName, object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m != null) Call(c, m, args);
		}

		static void Call(Component c, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			IEnumerator routine = result as IEnumerator;
			if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
		}

		// An exception in one script's callback is logged and the frame goes on, as in the engine.
		static void Guard(Component c, string methodName)
		{
			try { Call(c, methodName, null); }
			catch (Exception e) { Error(e.GetType().Name + ": " + e.Message + " (" + c.GetType().Name + "." + methodName + ")\n" + e.StackTrace); }
		}

		internal static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			}
			catch (Exception e)
			{
				coroutines.Remove(c);
				Error(e.GetType().Name + ": " + e.Message + " (coroutine of " + c.owner.GetType().Name + ")\n" + e.StackTrace);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = Time.time + (wait != null ? wait.seconds : 0.0001f);
		}

		internal static void Error(string message)
		{
			Console.WriteLine("Error: " + message);
		}
	}
}
