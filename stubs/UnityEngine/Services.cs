// Stand-in for Unity (UnityEngine): time, random numbers, input, PlayerPrefs, the application,
// the screen and 2D raycasts.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>A fixed step of 1/30 s a frame.</summary>
	public static class Time
	{
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>The top is left out.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}

		/// <summary>The top is included.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public int fingerId;
	}

	/// <summary>The host injects one touch or one key, which lasts one frame.</summary>
	public static class Input
	{
		public static Touch? touch;
		public static KeyCode? key;

		public static int touchCount { get { return touch.HasValue ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			return touch.Value;
		}

		public static bool GetKeyDown(KeyCode k)
		{
			return key == k;
		}
	}

	/// <summary>Kept in a file in Application.persistentDataPath, written by Save().</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.LastIndexOf('=');
							values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Application
	{
		/// <summary>The host's data folder.</summary>
		public static string persistentDataPath = "save";

		/// <summary>The scene is assembled again at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.LoadLevel();
		}

		/// <summary>OnApplicationQuit to every object; the host then ends.</summary>
		public static void Quit()
		{
			Engine.Quit();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>Hits the enabled collider of an active object on a masked layer whose 1 x 1 box holds the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (GameObject go in Engine.objects)
			{
				Collider2D c = go.GetComponent<Collider2D>();
				Vector3 p = go.transform.position;
				if (c != null && c.enabled && go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0
					&& Math.Abs(origin.x - p.x) <= 0.5f && Math.Abs(origin.y - p.y) <= 0.5f)
				{
					hit.collider = c;
					break;
				}
			}
			return hit;
		}
	}
}
