using UnityEngine;

public class MakeChildAbility : Ability {
	public int childsCount;

	public override void AbilityStart() {
		base.AbilityStart();
		childsCount = PlayerPrefs.GetInt("childsCount");
	}

	public void Fed() {
		Mission.Progress(TaskType.FeedChild, 1);
	}
}
