// Stand-in for the Unity engine's UI and events: images, texts and buttons hold their state;
// the host presses a button by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void RemoveAllListeners() {
			listeners.Clear();
		}

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) {
				call();
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
	}

	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
