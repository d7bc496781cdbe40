// Stand-in for the engine's scene objects (the engine is a host program and is not rebuilt): only
// the members the scripts call, plus what the engine's loop (EngineLoop.cs) needs to run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False for null and for a destroyed object.</summary>
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>Copies a GameObject with its children and components, as a new root.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; Unity's Instantiate also takes a component and
			// clones its whole object.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Destruction happens at once here, while Unity waits until the end of the current frame,
		/// so there the object still answers as live for the rest of that frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			GameObject g = (GameObject)o;
			foreach (Transform child in g.transform.children.ToArray())
				Destroy(child.gameObject);
			g.transform.parent = null;
			g.destroyed = true;
			g.components.ForEach(x => x.destroyed = true);
			EngineLoop.objects.Remove(g);
		}

		/// <summary>The components of that type on active objects, in an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = EngineLoop.Live<Component>().Where(type.IsInstanceOfType).ToArray();
			Object[] result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public virtual bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now; the engine's loop goes on with it.</summary>
		public void StartCoroutine(IEnumerator routine) => EngineLoop.Step(this, routine);
		public void StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public bool active = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			EngineLoop.objects.Add(this);
		}

		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>"a/b" walks the hierarchy from any active object named a; a leading "/" asks for a root.</summary>
		public static GameObject Find(string path)
		{
			string[] names = path.TrimStart('/').Split('/', 2);
			foreach (GameObject g in EngineLoop.objects.ToArray())
				if (g.name == names[0] && (path[0] != '/' || g.transform.parent == null))
				{
					Transform found = g.transform.Find(names.Length > 1 ? names[1] : "");
					if (found && found.gameObject.activeInHierarchy)
						return found.gameObject;
				}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			EngineLoop.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>Adds an engine component or a script, by its class name.</summary>
		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(className) ?? a.GetType("UnityEngine." + className))
				.First(t => t != null);
			return Attach((Component)Activator.CreateInstance(type));
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject g = new GameObject(name) { active = active, layer = layer, tag = tag };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (Component c in components.Where(c => !(c is Transform)))
				g.Attach(c.Copy());
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Copy(g.transform);
			return g;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform mParent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>A new parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => mParent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			// No scale exists here, where Unity also applies the parents' scale to positions.
			get => mParent == null ? localPosition : mParent.position + mParent.rotation.Rotate(localPosition);
			set => localPosition = mParent == null ? value : mParent.rotation.Inverse().Rotate(value - mParent.position);
		}

		public Quaternion rotation
		{
			get => mParent == null ? localRotation : mParent.rotation.Mul(localRotation);
			set => localRotation = mParent == null ? value : mParent.rotation.Inverse().Mul(value);
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}

		public Vector3 right => rotation.Rotate(new Vector3(1, 0, 0));
		public int childCount => children.Count;
		public int GetChildCount() => childCount;
		public Transform GetChild(int index) => children[index];

		/// <summary>Walks the children by name, inactive ones too; "" is this transform.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string n in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
				if ((t = t.children.Find(c => c.gameObject.name == n)) == null)
					return null;
			return t;
		}

		public Transform FindChild(string path) => Find(path);
		public Vector3 InverseTransformPoint(Vector3 point) => rotation.Inverse().Rotate(point - position);
	}
}
