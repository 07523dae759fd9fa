// Stand-in for Unity's UI components (UnityEngine.UI): they hold what they show; nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public float fillAmount = 1;
	}

	/// <summary>
	/// onClick is the handler that the scene wires to the button.
	/// </summary>
	public class Button : Behaviour
	{
		public bool interactable = true;
		public Action onClick;
	}
}
