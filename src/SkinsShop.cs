using UnityEngine;

public class SkinsShop : MonoBehaviour {
	static SkinsShop instance;
	public int selectedSkin;
	public Skin[] skins;

	public static SkinsShop Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<SkinsShop>();
			}
			return instance;
		}
	}

	[System.Serializable]
	public class Skin {
		public int minValue;
		public int maxValue;
	}
}
