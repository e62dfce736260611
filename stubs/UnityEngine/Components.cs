// Stand-in for Unity (UnityEngine): renderers, text, animation, sound, camera and 2D colliders.
// Nothing is drawn or heard; each keeps the state the scripts set and read back.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Art and sound assets: blank placeholders.</summary>
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingLayerID;
		public string sortingLayerName;
		public int sortingOrder;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Canvas : Behaviour { }

	public class Collider2D : Behaviour { }

	/// <summary>Keeps its parameters.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { integers[name] = value; }

		public int GetInteger(string name)
		{
			int value;
			return integers.TryGetValue(name, out value) ? value : 0;
		}

		public void SetTrigger(string name) { }
	}

	/// <summary>Plays nothing; keeps whether a clip plays and the last sound played once.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public AudioClip lastOneShot;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c, float volume) { lastOneShot = c; }
	}

	/// <summary>Maps screen to world one to one.</summary>
	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
	}
}
