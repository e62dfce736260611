// Stand-in for Unity (UnityEngine): the part of the engine that runs a scene. Not Unity API:
// host/ assembles the objects and drives this class a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		/// <summary>The scene's objects, children included, in creation order.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Action> later = new List<Action>();
		static int frame;
		static bool reload;

		/// <summary>Builds the scene again; the host sets it. Application.LoadLevel calls it at the end of the frame.</summary>
		public static Action assemble;
		public static bool quitting { get; private set; }
		public static int exceptions { get; private set; }
		public static double time { get; private set; }

		/// <summary>Takes an object and its children out of the scene: a prefab, which only Instantiate copies.</summary>
		public static void Detach(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
			{
				Detach(child.gameObject);
			}
		}

		/// <summary>Scene load: OnEnable for every active object before any Start.</summary>
		public static void Load()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					SendToObject(go, "OnEnable");
				}
			}
		}

		public static void Frame()
		{
			frame++;
			time += FrameTime;
			// One snapshot serves both passes: what a Start creates has not started, so gets no Update yet.
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.started && Runs(b))
				{
					Send(b, "Update");
				}
			}
			Action[] due = later.ToArray();
			later.Clear();
			foreach (Action a in due)
			{
				Run(a);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && (c.resumeAt > 0 ? time >= c.resumeAt - 1e-6 : c.frame < frame))
				{
					Step(c);
				}
			}
			coroutines.RemoveAll(c => c.done);
			Input.touch = null;
			Input.key = null;
			EndOfFrame();
		}

		/// <summary>Runs an action on the next frame, after Update (the ad stand-in's callbacks).</summary>
		internal static void Later(Action a)
		{
			later.Add(a);
		}

		internal static void Step(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return;
			}
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
				WaitForSeconds wait = c.routine.Current as WaitForSeconds;
				c.resumeAt = wait == null ? 0 : time + wait.seconds;
				c.frame = frame;
			}
			catch (Exception e)
			{
				c.done = true;
				Report(e);
			}
		}

		static bool Runs(MonoBehaviour b)
		{
			return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour)
					{
						list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		/// <summary>Sends a message to every running script of the scene (OnApplicationFocus, OnApplicationQuit).</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Runs(b))
				{
					Send(b, message, args);
				}
			}
		}

		/// <summary>Calls a method by name, private ones too, printing what it throws as Unity logs it.</summary>
		public static void Send(MonoBehaviour b, string message, params object[] args)
		{
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == message && m.GetParameters().Length == args.Length)
					{
						Run(() => m.Invoke(b, args));
						return;
					}
				}
			}
		}

		public static void Run(Action a)
		{
			try
			{
				a();
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		static void Report(Exception e)
		{
			exceptions++;
			Console.Error.WriteLine("Exception: " + e);
		}

		static void SendToObject(GameObject go, string message)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
				{
					Send((MonoBehaviour)c, message);
				}
			}
		}

		/// <summary>The object and all its children, nested ones too.</summary>
		static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> all = new List<GameObject> { go };
			foreach (Transform child in go.transform.children)
			{
				all.AddRange(Subtree(child.gameObject));
			}
			return all;
		}

		/// <summary>An object became active: OnEnable for it and the children that now run, if it is in the scene.</summary>
		internal static void Enabled(GameObject go)
		{
			if (!objects.Contains(go))
			{
				return;
			}
			foreach (GameObject o in Subtree(go))
			{
				if (o.activeInHierarchy)
				{
					SendToObject(o, "OnEnable");
				}
			}
		}

		/// <summary>An object stopped running: its coroutines and its children's stop.</summary>
		internal static void Disabled(GameObject go)
		{
			List<GameObject> all = Subtree(go);
			foreach (Coroutine c in coroutines)
			{
				if (all.Contains(c.owner.gameObject))
				{
					c.done = true;
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			doomed.Add(obj);
		}

		static void EndOfFrame()
		{
			foreach (Object obj in doomed.ToArray())
			{
				GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
				Disabled(go);
				foreach (GameObject o in Subtree(go))
				{
					MarkDestroyed(o);
					objects.Remove(o);
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
			}
			doomed.Clear();
			if (reload)
			{
				reload = false;
				Clear();
				assemble();
				Load();
			}
		}

		static void MarkDestroyed(GameObject o)
		{
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
		}

		/// <summary>Empties the scene; files and PlayerPrefs stay.</summary>
		public static void Clear()
		{
			objects.ForEach(MarkDestroyed);
			objects.Clear();
			coroutines.Clear();
			later.Clear();
			doomed.Clear();
			quitting = false;
		}

		internal static void LoadLevel()
		{
			reload = true;
		}

		internal static void Quit()
		{
			if (!quitting)
			{
				quitting = true;
				Broadcast("OnApplicationQuit");
			}
		}

		/// <summary>
		/// Instantiate: copies the object, its children and components. Scripts' public fields are
		/// copied, the engine's own components copy all their state, and a reference into the
		/// original points at the copy's part.
		/// </summary>
		internal static GameObject Clone(GameObject original, Vector3 position)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(original, null, map);
			clone.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			clone.transform.position = position;
			if (clone.activeInHierarchy)
			{
				Enabled(clone);
			}
			return clone;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.active = original.active;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.SetParent(parent);
			foreach (Component c in original.components)
			{
				if (!(c is Transform))
				{
					map[c] = copy.AddComponent(c.GetType());
				}
			}
			foreach (Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		/// <summary>What ties a component to its own place in the scene; a copy gets its own.</summary>
		static readonly string[] Own = { "<gameObject>k__BackingField", "<parent>k__BackingField", "children", "started" };

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((engine || f.IsPublic) && Array.IndexOf(Own, f.Name) < 0)
					{
						f.SetValue(to, CopyValue(f.GetValue(from), map));
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null)
			{
				return map.ContainsKey(o) ? map[o] : o;
			}
			IDictionary dictionary = value as IDictionary;
			if (dictionary != null)
			{
				IDictionary fresh = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in dictionary)
				{
					fresh[e.Key] = e.Value;
				}
				return fresh;
			}
			IList list = value as IList;
			if (list == null)
			{
				return value;
			}
			IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
			{
				if (value is Array)
				{
					copy[i] = CopyValue(list[i], map);
				}
				else
				{
					copy.Add(CopyValue(list[i], map));
				}
			}
			return copy;
		}
	}
}
