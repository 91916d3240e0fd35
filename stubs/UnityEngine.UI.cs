// Stand-in for Unity's UI (UnityEngine.UI) and TextMesh Pro (TMPro): the text and values that the
// scripts read and write, with nothing drawn.
using System;
using UnityEngine;

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = string.Empty;
	}

	public class InputField : MonoBehaviour {
		/// <summary>host: the Text that shows what is typed.</summary>
		public Text textComponent;
		string value = string.Empty;

		public string text {
			get { return value; }
			set {
				this.value = value;
				if (textComponent != null) textComponent.text = value;
			}
		}
	}

	public class Slider : MonoBehaviour {
		/// <summary>host: what the scene wires to a move of the slider.</summary>
		public Action onValueChanged;
		float current;

		public float value {
			get { return current; }
			set {
				bool changed = current != value;
				current = value;
				if (changed) onValueChanged?.Invoke();
			}
		}
	}
}

namespace TMPro {
	public class TextMeshProUGUI : MonoBehaviour {
		public string text = string.Empty;
	}
}
