using UnityEngine;

public class BuyableAbility : MonoBehaviour {
	public string abilityTypeName;
	[HideInInspector]
	public bool bought;
	[HideInInspector]
	public Ability ability;

	void Awake() {
		ability = Player.Instance.GetComponent(abilityTypeName) as Ability;
	}
}
