using UnityEngine;

// A stat such as health: Value stays within 0..maxValue, and maxValue grows with the level.
public class StatAbility : Ability {
	public float baseValue = 100f;
	public float addValue = 10f;
	[HideInInspector]
	public float maxValue;
	float value;

	public float Value {
		get { return value; }
		set { this.value = System.Math.Clamp(value, 0f, maxValue); }
	}

	public override void AbilityStart() {
		base.AbilityStart();
		UpdateLevel();
		UpdateToMaxValue();
	}

	public override void UpdateLevel() {
		maxValue = baseValue + level * addValue;
	}

	public void UpdateToMaxValue() {
		Value = maxValue;
	}
}
