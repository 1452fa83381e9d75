// Replacement for the maker's analytics service: events are written to the log, nothing is sent.
using UnityEngine;

namespace LANRIDOR {
	public class LANRIDORFlurry : MonoBehaviour {
		static LANRIDORFlurry instance;

		public static LANRIDORFlurry Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<LANRIDORFlurry>();
				}
				return instance;
			}
		}

		public void pSetEventNameKeyVal(string eventName, string key, string value) {
			Debug.Log("analytics: " + eventName + " " + key + "=" + value);
		}
	}
}
