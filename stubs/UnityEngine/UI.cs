// Plain stand-in for Unity's UI image and button.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Action onClick;

		// The listeners run only while the button is shown and interactable.
		public void Click()
		{
			try { if (interactable && gameObject.activeInHierarchy) onClick?.Invoke(); }
			catch (Exception e) { Debug.Log(e); }
		}
	}
}
