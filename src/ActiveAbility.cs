/*
 * Gates a button-triggered action: AbilityStart wires the button's click to Act, callers add and
 * remove activators, and Update recomputes each frame whether the button can be pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// An ability with a button: usable while it is active, has an activator and its cool-down has run out.
public class ActiveAbility : Ability {
	public ButtonCoolDown buttonCoolDown;
	/// <summary>
	/// A set, so adding the same activator twice counts once and one removal clears it.
	/// </summary>
	HashSet<object> activators = new HashSet<object>();
	Button button;

	public override void AbilityStart() {
		base.AbilityStart();
		if (playerAbility && buttonCoolDown != null) {
			button = buttonCoolDown.GetComponent<Button>();
			button.onClick.AddListener(Act);
		}
	}

	public void AddActivator(object activator) {
		activators.Add(activator);
	}

	public bool RemoveActivator(object activator) {
		return activators.Remove(activator);
	}

	public virtual bool CheckItem(GameObject item) {
		// Only tests membership; it adds nothing.
		return activators.Contains(item);
	}

	public virtual void UncheckItem(GameObject item) {
		RemoveActivator(item);
	}

	public virtual void Act() {
	}

	protected virtual void Update() {
		if (button != null) {
			button.interactable = active && activators.Count > 0 && buttonCoolDown.Ready();
		}
	}
}
