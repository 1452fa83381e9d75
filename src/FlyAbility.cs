public class FlyAbility : Ability {
}
