public class FemaleAbility : Ability {
}
