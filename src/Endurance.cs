public class Endurance : StatAbility {
}
