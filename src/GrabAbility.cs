/*
 * Lets an animal pick up and drop food as a toggle: the trigger collider reports nearby objects to
 * CheckItem and UncheckItem, which keep one candidate in food and track nearby active child
 * abilities. The first Act call holds the candidate at the mouth as a kinematic trigger and blocks
 * attack and charge attack. The next call drops it, restores physics, unblocks them and picks a
 * new candidate from nearby objects. Update prunes destroyed children and sets the player's button
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// food should be tagged with "food"
/// </summary>
public class GrabAbility : ActiveAbility {

	[Header("Grab")]
	public PlayerTriggerCollider triggerCollider;
	[ColorBackground(ColorBackground.ColorType.ModelDependent)]
	public Transform mouth;

	public Image buttonImage;
	public Sprite grabSprite;
	public Sprite releaseSprite;
	public Sprite feedSprite;
	EatAbility eatAbility;
	AttackAbility attackAbility;
	ChargeAttackAbility chargeAttackAbility;
	MakeChildAbility makeChildAbility;
	/// <summary>
	/// Created only when a MakeChildAbility exists, so every use checks it for null or checks
	/// makeChildAbility first.
	/// </summary>
	List<ChildAbility> childs;
	[HideInInspector]
	public Food food;
	public Food foodInMouth;
	public Button ChargeAttackButton;


	// Use this for initialization
	public override void AbilityStart () {
		base.AbilityStart();

		eatAbility = GetAbility<EatAbility>();
		attackAbility = GetAbility<AttackAbility>();
		chargeAttackAbility = GetAbility<ChargeAttackAbility>();
		// Adds this ability to the collider's checker list, the same collider whose
		// collidedObjects are rescanned below.
		triggerCollider.itemCheckers.Add(this);

		makeChildAbility = GetAbility<MakeChildAbility>();
		if (makeChildAbility != null) {
			childs = new List<ChildAbility>();
		}
	}
	
	public override void Act () {
		base.Act();

		if (foodInMouth == null) {
			if (food != null) {
				foodInMouth = food;
				if (attackAbility != null) {
					attackAbility.AddDeactivator(this);
					if (attackAbility.enemyHealthBar != null) {
						attackAbility.enemyHealthBar.gameObject.SetActive(false);
					}
				}
				if (chargeAttackAbility != null) {
					chargeAttackAbility.AddDeactivator(this);
				}

				foodInMouth.transform.parent = mouth;
				foodInMouth.transform.localPosition = Vector3.zero;
				foodInMouth.transform.localRotation = Quaternion.identity;
				foodInMouth.SetTrigger(true);
				Rigidbody rigidbody = foodInMouth.GetComponent<Rigidbody>();
				if (rigidbody != null) {
					rigidbody.isKinematic = true;
				}

				if (ChargeAttackButton) {
					ChargeAttackButton.gameObject.SetActive(false);
				}

				if (playerAbility) {
					buttonImage.sprite = releaseSprite;
				}

			}
		}
		else {
			if (playerAbility) {
				buttonImage.sprite = grabSprite;
				if (makeChildAbility != null && childs.Count > 0) {
					// While a child is nearby, a player's release counts as feeding: the food is
					// moved far below the scene before it is dropped.
					foodInMouth.transform.position = Vector3.down*9999f;
					makeChildAbility.Fed();
				}
			}

			foodInMouth.SetTrigger(false);
			foodInMouth.transform.parent = null;
			if (attackAbility) {
				attackAbility.RemoveDeactivator(this);
			}
			if (chargeAttackAbility) {
				chargeAttackAbility.RemoveDeactivator(this);
			}
			Rigidbody rigidbody = foodInMouth.GetComponent<Rigidbody>();
			if (rigidbody != null) {
				rigidbody.isKinematic = false;
			}

			if (ChargeAttackButton) {
				ChargeAttackButton.gameObject.SetActive(true);
			}

			foodInMouth = null;

			// The candidate was just carried here, so the scan picks a fresh one and stops at the
			// first item CheckItem accepts.
			foreach (GameObject gameObject in triggerCollider.collidedObjects) {
				if (CheckItem(gameObject)) {
					break;
				}
			}
		}
	}

	protected override void Update ()
	{
		base.Update();

		if (foodInMouth == null) {
			if (attackAbility) {
				attackAbility.RemoveDeactivator(this);
			}
			if (chargeAttackAbility) {
				chargeAttackAbility.RemoveDeactivator(this);
			}
		}
		else {
			bool hasActiveChild = false;
			// After RemoveAt, i-- stops the next entry from being skipped: for [A, null, B], i
			// goes 1→0→1 and then checks B.
			for (int i = 0; childs != null && i < childs.Count; i++) {
				if (childs[i] == null) {
					childs.RemoveAt(i);
					i--;
				}
				else {
					if (childs[i].active) {
						hasActiveChild = true;
					}
				}
			}
			if (playerAbility) {
				if (makeChildAbility != null && hasActiveChild) {
					buttonImage.sprite = feedSprite;
				}
				else {
					buttonImage.sprite = releaseSprite;
				}
			}
		}
	}

	public override bool CheckItem (GameObject item)
	{
		if (item.CompareTag("food") || item.CompareTag("specialFood")) {
			// Only the first accepted food is kept as the candidate, but later food items still
			// become activators below.
			if (food == null) {
				food = Food.Check(item);

				// comment to grab all food
				if (food.size > animal.transform.localScale.x) {
					food = null;
					return false;
				}
			}
			AddActivator(item);
		}
		else if (item.CompareTag("ally")) {
			Animal ally = item.GetComponent<Animal>();
			if (ally != null) {
				ChildAbility childAbility = ally.GetAbility<ChildAbility>();
				// Children whose game object is inactive are not tracked.
				if (childs != null && childAbility != null && childAbility.gameObject.activeSelf) {
					childs.Add(childAbility);
				}
			}
		}
		return base.CheckItem(item);
	}

	public override void UncheckItem (GameObject item)
	{
		if (item.CompareTag("ally")) {
			Animal ally = item.GetComponent<Animal>();
			if (ally != null) {
				ChildAbility childAbility = ally.GetAbility<ChildAbility>();
				if (childs != null && childAbility != null) {
					childs.Remove(childAbility);
				}
			}
		}

		// Any removed activator clears the candidate and triggers a rescan. If no candidate was
		// set, the method returns here and skips the steps below.
		if (RemoveActivator(item)) {
			if (food == null) {
				return;
			}
			if (playerAbility) {
				buttonImage.sprite = grabSprite;
			}
			food = null;
			
			foreach (GameObject gameObject in triggerCollider.collidedObjects) {
				if (CheckItem(gameObject)) {
					break;
				}
			}
		}
		// Releases attack and charge attack while nothing is held.
		if (foodInMouth == null) {
			if (attackAbility) {
				attackAbility.RemoveDeactivator(this);
			}
			if (chargeAttackAbility) {
				chargeAttackAbility.RemoveDeactivator(this);
			}
		}
		base.UncheckItem(item);
	}
}
