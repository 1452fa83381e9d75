using UnityEngine;

// A shop panel: Initialize runs once when the game starts, OnOpen each time the panel is shown.
public abstract class ShopPanel : MonoBehaviour {
	protected bool initialized;

	public abstract void Initialize();
	public abstract void OnOpen();

	void Start() {
		Initialize();
	}

	void OnEnable() {
		OnOpen();
	}
}
