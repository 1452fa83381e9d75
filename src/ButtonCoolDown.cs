using UnityEngine;

public class ButtonCoolDown : MonoBehaviour {
	float endTime;

	public void SetTimer(float seconds) {
		endTime = Time.time + seconds;
	}

	public bool Ready() {
		return Time.time >= endTime;
	}
}
