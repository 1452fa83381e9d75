// Replacement for the maker's ad service: Show logs the placement and shows no ad.
using UnityEngine;

public class GBNHZshow {
	public static GBNHZshow Instance { get; } = new GBNHZshow();

	public void Show(string placement) {
		Debug.Log("ad: " + placement);
	}
}
