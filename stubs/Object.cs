// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. Objects live in Engine's world; a destroyed one compares equal to null.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps each object's components and each transform's children in plain lists and stores
	/// positions as offsets from the parent; Engine wakes scripts when they are added to, or
	/// switched on in, an active object outside a scene build.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object target) => Engine.QueueDestroy(target);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.kept = true;
		}

		/// <summary>The first component of type T on an active object, in creation order.</summary>
		public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			// Switching an object off sends no OnDisable here, unlike Unity, which calls it on the
			// enabled scripts.
			if (!was && activeInHierarchy) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!Engine.building && transform != null && activeInHierarchy && component is MonoBehaviour script) Engine.Wake(new[] { script });
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default;
		}

		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(go => !go.destroyed && go.tag == tag && go.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Calls the named method after the delay, in scaled time.</summary>
		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(this, methodName, time));

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// Only the parent's position is added here, unlike Unity, which also applies the
			// parent's rotation and scale.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
	}
}
