using UnityEngine.UI;

public class AttackAbility : ActiveAbility {
	public Image enemyHealthBar;

	public void ShowEnemyHealth(float fraction) {
		enemyHealthBar.gameObject.SetActive(true);
		enemyHealthBar.fillAmount = fraction;
	}
}
