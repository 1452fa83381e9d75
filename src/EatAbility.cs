public class EatAbility : Ability {
}
