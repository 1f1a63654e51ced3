// Stand-in of the Unity engine's object model and player loop (UnityEngine), not the engine: it
// calls the scripts' lifecycle methods by reflection, runs coroutines and loads the scenes that
// the host builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static void Destroy(Object obj)
		{
			var g = obj as GameObject;
			if (g == null) { obj.destroyed = true; ((Component)obj).gameObject.components.Remove((Component)obj); return; }
			if (g.destroyed) return;
			foreach (var child in GameObject.all.Where(x => x.transform.parent == g.transform).ToArray()) Destroy(child);
			g.active = false;
			g.destroyed = true;
			foreach (var c in g.components.ToArray()) { if (c.awake) Engine.Call(c, "OnDestroy"); c.destroyed = true; }
			GameObject.all.Remove(g);
		}

		// The loaded and active objects and components of type T.
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string name;
		public Transform transform;
		bool isActive = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		// Switching it calls OnEnable or OnDisable on its scripts that have been enabled.
		public bool active
		{
			get { return isActive; }
			set
			{
				if (isActive == value) return;
				isActive = value;
				foreach (var c in components.ToArray()) if (c.awake) Engine.Call(c, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool activeInHierarchy { get { return isActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name) { return FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name); }
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	// Positions add up through the parents; rotation and scale are not composed.
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The player loop. The host sets builder, loads the first scene and calls Step once a frame.
	public static class Engine
	{
		public static Action<string> builder;
		internal static string pending;
		static List<Routine> routines = new List<Routine>();

		class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public float until; }

		// Destroys the scene, has the host build the named one and enables its scripts.
		public static void Load(string scene)
		{
			foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
			routines.Clear();
			Application.loadedLevelName = scene;
			Debug.Log("load scene " + scene);
			builder(scene);
			Enable();
		}

		// One frame: Start, the host's input, Update, coroutines, OnGUI, then a pending scene load.
		public static void Step(Action input = null)
		{
			Time.frameCount++;
			Enable();
			foreach (var c in Live())
			{
				if (c.started || !Alive(c)) continue;
				c.started = true;
				var routine = Call(c, "Start") as IEnumerator;
				if (routine != null) Run((MonoBehaviour)c, routine);
			}
			if (input != null) input();
			foreach (var c in Live()) if (c.started && Alive(c)) Call(c, "Update");
			foreach (var r in routines.ToArray())
			{
				if (!Alive(r.owner)) routines.Remove(r);
				else if (Time.frameCount > r.frame && Time.time >= r.until - 1e-4f) Advance(r);
			}
			foreach (var c in Live()) if (c.started && Alive(c)) Call(c, "OnGUI");
			Input.keyUp = null;
			Input.mouseDown = Input.mouseUp = false;
			if (pending != null) { var scene = pending; pending = null; Load(scene); }
		}

		static Component[] Live() { return Object.FindObjectsOfType<Component>(); }

		static bool Alive(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		static void Enable()
		{
			foreach (var c in Live()) if (!c.awake && Alive(c)) { c.awake = true; Call(c, "OnEnable"); }
		}

		// Runs the coroutine to its first yield, as StartCoroutine does.
		internal static void Run(MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r)
		{
			bool more = false;
			try { more = r.steps.MoveNext(); }
			catch (Exception e) { Report(e, r.owner); }
			if (!more) { routines.Remove(r); return; }
			var wait = r.steps.Current as WaitForSeconds;
			r.frame = Time.frameCount;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
		}

		// Calls a method of the component by name, whatever its access, as the engine does.
		internal static object Call(Component c, string methodName, object value = null)
		{
			var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || c.destroyed) return null;
			try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Report(e.InnerException, c); return null; }
		}

		static void Report(Exception e, Component c)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + " (in " + c.GetType().Name + " of " + c.name + ")");
		}
	}
}
