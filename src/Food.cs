using UnityEngine;

public class Food : MonoBehaviour {
	public float size = 1f;

	public static Food Check(GameObject item) {
		return item.GetComponent<Food>();
	}

	public void SetTrigger(bool isTrigger) {
		GetComponent<Collider>().isTrigger = isTrigger;
	}
}
