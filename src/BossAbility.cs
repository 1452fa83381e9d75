public class BossAbility : Ability {
}
