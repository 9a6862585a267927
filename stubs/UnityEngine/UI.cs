// Stands in for Unity's UI (UnityEngine.UI), as far as the game's scripts use it.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
		public Color color = new Color (1, 1, 1);
	}

	public class Slider : Behaviour
	{
		public class SliderEvent
		{
			Action<float> calls;

			public void AddListener (Action<float> call)
			{
				calls += call;
			}

			public void Invoke (float value)
			{
				if (calls != null) {
					calls (value);
				}
			}
		}

		public SliderEvent onValueChanged = new SliderEvent ();
		float current;

		/// <summary>
		/// A changed value is handed to the listeners, as the slider's event does in Unity.
		/// </summary>
		public float value {
			get { return current; }
			set {
				if (current != value) {
					current = value;
					onValueChanged.Invoke (value);
				}
			}
		}
	}
}
