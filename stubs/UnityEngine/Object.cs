// Stand-in for Unity (UnityEngine): objects, components, transforms and coroutines.
// The frames, messages and scene list live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Game objects keep a component list whose first entry is their RectTransform and join the
	/// engine's object list when built, while coroutines are queued and stepped by the engine.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>Clones the object's GameObject with its children and components (Engine.Clone).</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The rotation argument is ignored here, unlike Unity, which gives the clone that
			// rotation.
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject clone = Engine.Clone(source, position);
			return clone as T ?? (T)(Object)clone.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		/// <summary>
		/// Gives the bare name; Unity's ToString adds the type in brackets.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Attach(new RectTransform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
			{
				Engine.Enabled(this);
			}
			else if (was && !activeInHierarchy)
			{
				Engine.Disabled(this);
			}
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		/// <summary>Adds a component; for the host, which plays the Inspector.</summary>
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return Attach((Component)Activator.CreateInstance(type));
		}

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines)
			{
				if (c.owner == this)
				{
					c.done = true;
				}
			}
		}
	}

	/// <summary>position is the world position: the parent's plus this one's offset. No rotation maths.</summary>
	public class Transform : Component
	{
		Vector3 local;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			get { return parent == null ? local : parent.position + local; }
			set { local = parent == null ? value : value - parent.position; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>Keeps the world position, as Unity does.</summary>
		public void SetParent(Transform p)
		{
			Vector3 world = position;
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			parent = p;
			if (p != null)
			{
				p.children.Add(this);
			}
			position = world;
		}

		/// <summary>
		/// Adds each angle and wraps it modulo 360 with no quaternion, whereas Unity rotates about
		/// the object's local axes.
		/// </summary>
		public void Rotate(float x, float y, float z)
		{
			eulerAngles = new Vector3((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
		}

		public void Rotate(Vector3 angles)
		{
			Rotate(angles.x, angles.y, angles.z);
		}
	}

	/// <summary>Every object's transform is one of these; UI scripts read it for its anchored place and size.</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal double resumeAt;
		internal int frame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
