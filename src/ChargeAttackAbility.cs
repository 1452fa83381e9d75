public class ChargeAttackAbility : ActiveAbility {
}
