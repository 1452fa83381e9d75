/*
 * Keeps an animal's health as a StatAbility value and handles damage, regeneration, death and
 * resurrection. ApplyDamage lowers Value. For the player it may also kill a random ally and
 * restarts the damage overlay fade, and at zero or below it calls Die. Die plays a sound, starts
 * the death animation, deactivates every ability with this component as the key, and freezes
 * horizontal movement. It then either ends the game for the player or schedules the corpse's
 * removal and updates the ally and child counters in PlayerPrefs. Resurrect removes those
 * deactivators, frees the position and refills health.
 */
using System.Collections;
using UnityEngine;

public class Health : StatAbility {
	Coroutine damageFadeCoroutine;
	GetAllysAbility getAllysAbility;
	public AudioClip attackedSound;
	public AudioClip deathSound;
	/// <summary>
	/// Realtime of the player's last hit; only set when this is the player's ability.
	/// </summary>
	public float lastDamage;
	public bool isUneatable;

	public override void AbilityStart() {
		base.AbilityStart();
		// Cached for the ally-loss roll in ApplyDamage; stays null when the animal has no
		// GetAllysAbility.
		getAllysAbility = GetAbility<GetAllysAbility>();
	}

	// Воскресить.
	public void Resurrect() {
		// Выйти из анимации смерти.
		animal.animator.SetBool("dead", false);
		animal.animator.SetTrigger("die"); // Подрыгаться.
		// Убрать блокировщики способностей.
		foreach (Ability a in animal.abilities) {
			// Removes the deactivators Die added, which are keyed by this instance.
			a.RemoveDeactivator(this);
		}
		Rigidbody rigidbody = animal.GetComponent<Rigidbody>();
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation; // Двигаться (иначе бы была FreezePositionY), поворачиваться невозможно.
		UIController.Instance.damageFader.color = new Color(1f, 1f, 1f, 0f); // Убрать оверлей урона.
		Value = maxValue; // Восстановить здоровье.
	}

	// Попасть по владельцу абилки. Возвращает true, если удар убил, иначе false.
	public bool ApplyDamage(float damage, bool isAttack, bool playSound = true) {
		// A Value of exactly zero counts as already dead. The hit is ignored and false is
		// returned, so a hit on a corpse is not reported as a kill.
		if (Value == 0) {
			return false;
		}
		Value -= damage;

		if (playerAbility) {
			// Если это вражеская атака на игрока, проверим забрали ли у него allies.
			if (getAllysAbility != null) {
				// Each enemy attack on the player has a 10% chance to hit one random ally. The
				// null check covers the case where no ally is returned.
				if (isAttack && Random.value < 0.1f) {
					AllyAbility ally = getAllysAbility.allies.RandomItem();
					if (ally != null) {
						// 9999 damage kills the ally outright through its own ApplyDamage and Die.
						ally.GetAbility<Health>().ApplyDamage(9999, true);
					}
				}
			}
			lastDamage = Time.realtimeSinceStartup;
			if (damageFadeCoroutine != null) {
				// Stops any running fade so the overlay restarts at full opacity.
				StopCoroutine(damageFadeCoroutine);
			}
			damageFadeCoroutine = StartCoroutine(DamageFadeCoroutine());
		}

		// Если убили, помираем.
		if (Value <= 0) {
			Die();
			return true;
		}
		if (playSound) {
			// В противном случае проигрываем звук укуса.
			if (isAttack && animal.audioSource != null && attackedSound != null) {
				animal.audioSource.PlayOneShot(attackedSound);
			}
		}

		return false;
	}

	public void Regen(float regen) {
		Value += regen;
	}

	void Die() {
		// Звук
		if (animal.audioSource != null && deathSound != null) {
			animal.audioSource.PlayOneShot(deathSound);
		}

		// Анимация смерти.
		animal.animator.SetBool("dead", true);
		animal.animator.SetTrigger("die");
		// Блокировщики способностей.
		foreach (Ability a in animal.abilities) {
			a.AddDeactivator(this);
		}
		// Еще немного блокировщиков.
		Rigidbody rigidbody = animal.GetComponent<Rigidbody>();
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation; // Не двигаться с места.

		if (playerAbility) {
			LANRIDOR.GameManager.Instance.Lose();
		} else {
			// Non-player corpses are destroyed 60 seconds after death.
			Destroy(animal.gameObject, 60f);

			if (GetAbility<FlyAbility>() != null) {
				StartCoroutine(SetKinematicAfterDeath()); // Ждем пока дожрут, чтоб чайки не улетели куда-то.
			} else {
				animal.rb.isKinematic = true;
			}
			AllyAbility allyAbility = GetAbility<AllyAbility>();
			if (allyAbility != null) {
				ChildAbility childAbility = GetAbility<ChildAbility>();
				if (childAbility != null) {
					// A dying child lowers its parent's count and saves it at once.
					childAbility.parent.childsCount--;
					PlayerPrefs.SetInt("childsCount", childAbility.parent.childsCount);
				}
				// Only allies of the player change the player's ally list and its saved counters.
				if (allyAbility.isAlly) {
					GetAllysAbility getAllysAbility = Player.Instance.GetAbility<GetAllysAbility>();
					getAllysAbility.allies.Remove(allyAbility);
					if (allyAbility.GetAbility<FemaleAbility>() != null) {
						getAllysAbility.femaleAlliesCount--;
						PlayerPrefs.SetInt("femaleAlliesCount", getAllysAbility.femaleAlliesCount);
					}
					getAllysAbility.alliesCount--;
					PlayerPrefs.SetInt("alliesCount", getAllysAbility.alliesCount);
				}
			}
		}
	}

	IEnumerator DamageFadeCoroutine() {
		float animationTime = 0.3f;
		float t = Time.time + animationTime;

		Color fadeColor = Color.white;
		fadeColor.a = 1f;
		while (t > Time.time && fadeColor.a > 0) {
			// Example: 0.15 s into the 0.3 s fade, progress is 0.5 and alpha is 0.5.
			float progress = (Time.time - (t - animationTime)) / animationTime;
			fadeColor.a = 1f - progress;
			UIController.Instance.damageFader.color = fadeColor;
			yield return null;
		}
		// Set to zero at the end so the overlay is fully clear even if the last frame stopped
		// above zero.
		fadeColor.a = 0f;
		UIController.Instance.damageFader.color = fadeColor;
	}

	IEnumerator SetKinematicAfterDeath() {
		yield return new WaitForSeconds(3);
		if (!animal.rb.isKinematic) {
			animal.rb.isKinematic = true; // Чтоб летать в воздухе
		}
	}
}
