// Stand-in for Unity (UnityEngine.UI, UnityEngine.EventSystems and the SceneManagement and Events
// namespaces the scripts import): UI state only, nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Toggle : Behaviour
	{
		public bool isOn = true;
	}

	/// <summary>Setting text also sets the Text shown in it.</summary>
	public class InputField : Behaviour
	{
		public Text textComponent;
		string value = "";

		public string text
		{
			get { return value; }
			set
			{
				this.value = value;
				if (textComponent != null)
				{
					textComponent.text = value;
				}
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>There is one; no touch is ever over the UI.</summary>
	public class EventSystem
	{
		public static readonly EventSystem current = new EventSystem();

		public bool IsPointerOverGameObject(int pointerId)
		{
			return false;
		}
	}
}

namespace UnityEngine.SceneManagement
{
}

namespace UnityEngine.Events
{
}
