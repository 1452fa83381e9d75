using System.Collections.Generic;
using UnityEngine;

// What is in the player's reach. Each item checker is told of every item that enters or leaves.
public class PlayerTriggerCollider : MonoBehaviour {
	public List<GameObject> collidedObjects = new List<GameObject>();
	public List<ActiveAbility> itemCheckers = new List<ActiveAbility>();

	void OnTriggerEnter(Collider other) {
		collidedObjects.Add(other.gameObject);
		foreach (ActiveAbility checker in itemCheckers) {
			checker.CheckItem(other.gameObject);
		}
	}

	void OnTriggerExit(Collider other) {
		collidedObjects.Remove(other.gameObject);
		foreach (ActiveAbility checker in itemCheckers) {
			checker.UncheckItem(other.gameObject);
		}
	}
}
