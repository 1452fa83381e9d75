using System.Collections.Generic;
using UnityEngine;

public class GetAllysAbility : Ability {
	public List<AllyAbility> allies = new List<AllyAbility>();
	public int alliesCount;
	public int femaleAlliesCount;

	public override void AbilityStart() {
		base.AbilityStart();
		alliesCount = PlayerPrefs.GetInt("alliesCount");
		femaleAlliesCount = PlayerPrefs.GetInt("femaleAlliesCount");
	}
}
