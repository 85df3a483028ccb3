// Stand-in for Unity's UI package (texts, images, input field, slider) and its UnityEvent.
// Nothing is drawn: the host prints what the panels hold.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic { }

	public class InputField : Behaviour {
		public string text = "";
	}

	/// <summary>Its value stays within 0..1 and each change fires onValueChanged.</summary>
	public class Slider : Behaviour {
		float current;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value {
			get { return current; }
			set {
				float clamped = Mathf.Clamp(value, 0f, 1f);
				if (clamped == current) return;
				current = clamped;
				onValueChanged.Invoke(current);
			}
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
	}
}
