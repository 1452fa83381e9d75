public class AllyAbility : Ability {
	public bool isAlly;

	// An ally joins the player's allies when it starts.
	public override void AbilityStart() {
		base.AbilityStart();
		if (isAlly) {
			Player.Instance.GetAbility<GetAllysAbility>().allies.Add(this);
		}
	}
}
