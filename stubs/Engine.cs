// Stand-in for the engine's player loop, which the real engine runs itself. The host builds scenes
// through SceneManager.Register, then drives the world with Engine.Frame. One frame is 1/60 s:
// Start, Update, Invoke timers, OnGUI, physics, visibility, then destroys and a pending scene load.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal record Pending(MonoBehaviour target, string method, float delay)
		{
			public float delay = delay;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static bool building;

		/// <summary>Active objects without a parent, in creation order.</summary>
		public static IEnumerable<GameObject> Roots =>
			objects.Where(go => !go.destroyed && go.transform.parent == null && go.activeSelf).ToList();

		/// <summary>Every live component of type T on an active object.</summary>
		public static IEnumerable<T> Active<T>() =>
			objects.Where(go => !go.destroyed && go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();

		/// <summary>Starts a clean world: no objects, timers, touch, scene, store or ads.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			objects.Clear();
			invokes.Clear();
			toDestroy.Clear();
			Time.timeScale = 1;
			Input.touch = null;
			PhysicsWorld.Clear();
			SceneManager.Clear();
			Advertisements.Advertisement.initialized = false;
			PlayerPrefs.loadedFrom = null;
		}

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) Step();
		}

		static void Step()
		{
			Time.deltaTime = Time.timeScale / 60f;
			List<MonoBehaviour> scripts = Running();
			foreach (MonoBehaviour script in scripts.Where(s => !s.started)) Start(script);
			foreach (MonoBehaviour script in scripts) if (script.started && IsRunning(script)) Send(script, "Update");
			foreach (Pending pending in invokes.ToList())
			{
				pending.delay -= Time.deltaTime;
				if (pending.delay > 0) continue;
				invokes.Remove(pending);
				if (!pending.target.destroyed) Send(pending.target, pending.method);
			}
			foreach (MonoBehaviour script in Running()) Send(script, "OnGUI");
			PhysicsWorld.Step();
			PhysicsWorld.UpdateVisibility();
			foreach (Object target in toDestroy.ToList()) MarkDestroyed(target);
			toDestroy.Clear();
			objects.RemoveAll(go => go.destroyed);
			SceneManager.LoadPending();
			Input.touch = null;
		}

		static List<MonoBehaviour> Running() => Active<MonoBehaviour>().Where(s => s.enabled).ToList();

		static bool IsRunning(MonoBehaviour script) => !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;

		static void Start(MonoBehaviour script)
		{
			if (script.started || !IsRunning(script)) return;
			script.started = true;
			Send(script, "Start");
		}

		/// <summary>Builds a scene: objects made while building wait, then wake together.</summary>
		internal static void Build(Action builder)
		{
			building = true;
			try { builder(); }
			finally { building = false; }
			Wake(Active<MonoBehaviour>().ToList(), false);
		}

		/// <summary>An object switched on: Awake and OnEnable for its scripts and those below it, then Start.</summary>
		internal static void Activate(GameObject go)
		{
			if (building) return;
			Wake(Below(go.transform).SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToList());
		}

		internal static void Wake(IList<MonoBehaviour> scripts, bool start = true)
		{
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.gameObject.activeInHierarchy) continue;
				if (!script.awoken)
				{
					script.awoken = true;
					Send(script, "Awake");
				}
				if (script.enabled) Send(script, "OnEnable");
			}
			if (start) foreach (MonoBehaviour script in scripts) Start(script);
		}

		static IEnumerable<Transform> Below(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Below));

		internal static void QueueDestroy(Object target)
		{
			if (target != null) toDestroy.Add(target);
		}

		static void MarkDestroyed(Object target)
		{
			if (target is Component component && !(target is Transform))
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = target as GameObject ?? (target as Transform)?.gameObject;
			foreach (Transform t in Below(go.transform).ToList())
			{
				t.gameObject.destroyed = true;
				t.gameObject.components.ForEach(c => c.destroyed = true);
			}
		}

		/// <summary>Objects that a scene load removes: all but those kept by DontDestroyOnLoad.</summary>
		internal static void Unload()
		{
			foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.kept).ToList()) MarkDestroyed(go);
			objects.RemoveAll(go => go.destroyed);
		}

		/// <summary>Sends a message to every script on the object, by name, private methods too.</summary>
		internal static void SendMessage(GameObject go, string method, object argument)
		{
			foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList()) Send(script, method, argument);
		}

		/// <summary>Calls the named method when the script has it; an exception is printed and the frame goes on.</summary>
		public static void Send(MonoBehaviour script, string method, object argument = null)
		{
			Type type = script.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo info))
			{
				for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
				}
				methods[(type, method)] = info;
			}
			if (info == null) return;
			try
			{
				info.Invoke(script, argument == null ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		internal static Touch? touch;

		public static int touchCount => touch.HasValue ? 1 : 0;
		public static Touch GetTouch(int index) => touch.Value;
		public static bool GetButtonUp(string buttonName) => false;

		/// <summary>Host: the one finger's touch for the next frame, in screen pixels.</summary>
		public static void SetTouch(TouchPhase phase, Vector2 position)
		{
			touch = new Touch { phase = phase, position = position };
			Event.current.mousePosition = new Vector2(position.x, Screen.height - position.y);
		}
	}

	public class Event
	{
		public static Event current { get; } = new Event();
		public Vector2 mousePosition;
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
