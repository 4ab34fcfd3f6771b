// Stand-in for the game engine (UnityEngine): objects, components and behaviours, with what the
// game's scripts call of them. Own code, written from those callers.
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
		public virtual string name { get; set; }

		// Tests false when null or destroyed.
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		internal Object Clone() { return (Object)MemberwiseClone(); }

		// The copy is active and awake; references inside the copied hierarchy point at the copies.
		public static Object Instantiate(Object original)
		{
			// Unity's Instantiate also copies components and other objects, but this stub casts
			// the original to GameObject, so passing anything else throws InvalidCastException.
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = source.CloneInto(null, copies);
			copy.name = source.name + "(Clone)";
			foreach (Object o in copies.Values)
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(o) as Object;
						if (value != null && copies.ContainsKey(value))
							f.SetValue(o, copies[value]);
					}
			// The copy is always made active here, whereas Unity's copy keeps the original's
			// active state, so a clone of an inactive object stays inactive there.
			copy.SetActive(true);
			return copy;
		}

		public static void Destroy(Object o)
		{
			if (o is GameObject || o is Component) Host.destroyQueue.Add(o);
			else if (o) o.destroyed = true;
		}

		public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }

		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.LiveComponents().OfType<T>().FirstOrDefault();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Host.LiveComponents().Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; internal set; }
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") {}

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Unlike Unity, activating or deactivating sends no OnEnable or OnDisable; only a first
		/// Awake runs.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy) Wake();
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		// Awake runs once, when a component is first on an active object.
		void Wake()
		{
			foreach (Component c in components.ToArray())
				if (!c.awoken)
				{
					c.awoken = true;
					Host.Send(c, "Awake");
				}
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf) child.gameObject.Wake();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(required.type) == null) AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Wake();
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			foreach (Transform child in transform)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// Finds an active object by name, or by its path from the root ("/CameraDolly/ParallaxStarsMed").
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			if (path.Length == 1) return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
			Transform t = Host.objects.Where(o => o.transform.parent == null && o.name == path[1]).Select(o => o.transform).FirstOrDefault();
			for (int i = 2; i < path.Length && t != null; i++) t = t.Find(path[i]);
			return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}

		internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
			copies[this] = copy;
			copies[transform] = copy.transform;
			copy.transform.CopyLocal(transform, parent);
			foreach (Component c in components.Skip(1))
			{
				Component clone = (Component)c.Clone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
				copies[c] = clone;
			}
			foreach (Transform child in transform) child.gameObject.CloneInto(copy.transform, copies);
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field: changing it sends no OnEnable or OnDisable, as Unity would, and
		/// only gates Start and the broadcast messages in Host.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal float resumeAt;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {}

	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class ExecuteInEditMode : Attribute {}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) {}
	}
}
