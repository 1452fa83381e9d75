using System.Collections.Generic;
using UnityEngine;

public class Ability : MonoBehaviour {
	public int level;
	[HideInInspector]
	public Animal animal;
	HashSet<object> deactivators = new HashSet<object>();

	public bool playerAbility {
		get { return animal is Player; }
	}

	public bool active {
		get { return deactivators.Count == 0; }
	}

	public virtual void AbilityStart() {
	}

	public virtual void UpdateLevel() {
	}

	public T GetAbility<T>() where T : Ability {
		return animal.GetAbility<T>();
	}

	public void AddDeactivator(object deactivator) {
		deactivators.Add(deactivator);
	}

	public void RemoveDeactivator(object deactivator) {
		deactivators.Remove(deactivator);
	}
}
