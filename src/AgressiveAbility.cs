public class AgressiveAbility : Ability {
}
