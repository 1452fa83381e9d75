// Replacement for the maker's analytics service: events are written to the log, nothing is sent.
using UnityEngine;

namespace LANRIDOR {
	public class LANRIDORFlurry : MonoBehaviour {
		public static LANRIDORFlurry Instance => FindObjectOfType<LANRIDORFlurry>();

		public void pSetEventNameKeyVal(string eventName, string key, string value) {
			Debug.Log("analytics: " + eventName + " " + key + "=" + value);
		}
	}
}
