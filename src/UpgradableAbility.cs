using UnityEngine;
using UnityEngine.UI;

public class UpgradableAbility : MonoBehaviour {
	public string abilityTypeName;
	public int[] levelsPrices;
	public Text nameText;
	public Text priceText;
	public GameObject buyButton;
	public LevelBar bar;
	[HideInInspector]
	public Ability ability;
	[HideInInspector]
	public AbilitiesShop shop;
	[HideInInspector]
	public int index;

	public void Awake() {
		ability = Player.Instance.GetComponent(abilityTypeName) as Ability;
		if (shop != null) {
			Button button = buyButton.GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => shop.Upgrade(index));
		}
	}
}
