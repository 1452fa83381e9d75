using UnityEngine;

public class SuperAttackAbility : ActiveAbility {
	public PlayerTriggerCollider triggerCollider;
	AttackAbility attackAbility;
	Endurance endurance;
	public float enduranceCost = 25f;
	public float baseAttackValue = 25f;
	public float addAttackValue = 10f;

	public override void AbilityStart() {
		base.AbilityStart();
		attackAbility = GetAbility<AttackAbility>();
		endurance = GetAbility<Endurance>();
	}

	protected override void Update() {
		base.Update();
		// Availability is checked every frame, so the button follows the attack ability's state.
		if (attackAbility.active) { // Если способность атаки активна,
			AddActivator(this); // Делаем кнопку доступной.
		} else {
			RemoveActivator(this); // Иначе если выключена, делаем нефачей способность.
		}
	}

	public override void Act() {
		base.Act();

		// Below the cost nothing happens: no stamina is spent and no cooldown starts.
		if (endurance.Value >= enduranceCost) { // Если есть выносливость,
			endurance.Value -= enduranceCost; // Забираем выносливость
			buttonCoolDown.SetTimer(10f);
			animal.animator.SetTrigger("specialAttack"); // Запускаем анимацию суператаки.
			// И теперь атакуем все, что в данный момент в trigger'е.
			foreach (GameObject targetGameObject in triggerCollider.collidedObjects) {
				// Objects destroyed while inside the trigger stay in the list and compare equal to
				// null.
				if (targetGameObject == null) {
					continue;
				}
				Animal target = targetGameObject.GetComponent<Animal>();
				if (target != null && target.side != animal.side) { // Атакуем только тех, кто нам не союзники.
					Health targetHealth = target.GetAbility<Health>();
					if (targetHealth != null) {
						// At level 2 the damage is 25 + 2 * 10 = 45.
						bool killed = targetHealth.ApplyDamage(baseAttackValue + level * addAttackValue, true);
						if (playerAbility) {
							// Only the killing hit pays, not a hit on a corpse. Peaceful animals pay
							// 25, predators 50, and bosses 100 with progress toward both the
							// predator and boss missions.
							if (killed) {
								if (target.GetAbility<AgressiveAbility>() == null) {
									LANRIDOR.GameManager.Instance.AddMoney(25);
									Mission.Progress(TaskType.KillPeacefulAnimal, 1);
								} else {
									if (target.GetAbility<BossAbility>() != null) {
										LANRIDOR.GameManager.Instance.AddMoney(100);
										Mission.Progress(TaskType.KillPredator, 1);
										Mission.Progress(TaskType.KillBoss, 1);
									} else {
										LANRIDOR.GameManager.Instance.AddMoney(50);
										Mission.Progress(TaskType.KillPredator, 1);
									}
								}
							}
							attackAbility.ShowEnemyHealth(targetHealth.Value / targetHealth.maxValue);
						}
					}
				}
			}
		}
	}
}
