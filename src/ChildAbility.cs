public class ChildAbility : Ability {
	public MakeChildAbility parent;
}
