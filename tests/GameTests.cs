/*
 * Runs xUnit tests against the game through a Scene helper that builds a player, food, a cub, a
 * seagull, a wolf, a bear, a shop and buttons, and simulates input with Enter, Exit and Press and
 * time with Scene.Wait and PlayerLoop.Frame. The tests check shop prices and purchases, grabbing
 * and feeding, damage, death, resurrection and attacks. Every test shares static state:
 * PlayerPrefs, GameManager.Instance, SkinsShop.Instance and LANRIDORCloud.folder.
 */
using System.IO;
using System.Linq;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// xUnit makes a new class instance for each test, so each test starts with its own Scene.
	/// </summary>
	Scene s = new Scene();

	/// <summary>
	/// First throws if no Mission has the task type.
	/// </summary>
	int Progress(TaskType task) => Object.FindObjectsOfType<Mission>().First(m => m.taskType == task).progress;
	string Sprite() => s.grabButton.GetComponent<Image>().sprite.name;
	Health Health(Animal animal) => animal.GetAbility<Health>();

	[Fact]
	public void OpeningTheShopLoadsTheSkinsLevelsFromCloudPrices() {
		// The level and selected skin are set before OpenShop so that opening the shop reads them;
		// the bought flag saved later only takes effect on the second OpenShop.
		PlayerPrefs.SetInt("Ability_Endurance_skin1_level", 1);
		SkinsShop.Instance.selectedSkin = 1;
		s.OpenShop();
		Assert.Equal(3, s.items[1].ability.level);
		Assert.Equal("240", s.items[1].priceText.text);
		Assert.Equal("Super attack", s.items[2].nameText.text);
		Assert.False(s.player.GetAbility<ChargeAttackAbility>().active);
		PlayerPrefs.SetInt("Ability_ChargeAttackAbility_skin1_bought", 1);
		s.OpenShop();
		Assert.True(s.player.GetAbility<ChargeAttackAbility>().active);
	}

	[Fact]
	public void AMissingCloudRowKeepsTheItemsPrices() {
		string folder = LANRIDORCloud.folder;
		// Points the cloud at a temporary folder holding only a Health row; the finally block
		// deletes it and restores the folder even if building the Scene throws.
		LANRIDORCloud.folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Directory.CreateDirectory(Path.Combine(LANRIDORCloud.folder, "balance")).FullName + "/AbilitiesShop.csv", "name,prices\nHealth,7 8\n");
		try {
			s = new Scene();
		} finally {
			Directory.Delete(LANRIDORCloud.folder, true);
			LANRIDORCloud.folder = folder;
		}
		Assert.Equal(new[] { 7, 8 }, s.items[0].levelsPrices);
		// Item 1 has no row, so it keeps its own first price of 50.
		Assert.Equal(50, s.items[1].levelsPrices[0]);
	}

	[Fact]
	public void BuyingUpgradesRefillsAndSaves() {
		s.OpenShop();
		Health health = Health(s.player);
		health.ApplyDamage(30f, false);
		s.Buy(0);
		Assert.Equal(110f, health.Value);
		Assert.Equal(400, GameManager.Instance.money);
		Assert.Equal(1, PlayerPrefs.GetInt("Ability_Health_skin0_level"));
	}

	[Fact]
	public void WithoutMoneyOrAtTheCapNothingIsBought() {
		s.OpenShop();
		// 99 is too little for the first level, so the level stays 0.
		GameManager.Instance.money = 99;
		s.Buy(0);
		Assert.Equal(0, s.items[0].ability.level);
		GameManager.Instance.money = 1000;
		// Five buys reach only level 4: the fifth is refused at the cap, and 1000 − 250 = 750 paid
		// for four levels.
		for (int i = 0; i < 5; i++) {
			s.Buy(0);
		}
		Assert.Equal(4, s.items[0].ability.level);
		Assert.Equal(250, GameManager.Instance.money);
		Assert.False(s.items[0].priceText.gameObject.activeSelf);
	}

	[Fact]
	public void GrabAndRelease() {
		s.Enter(s.smallFood);
		Assert.True(Scene.Press(s.grabButton));
		Assert.Equal("Mouth", s.smallFood.transform.parent.name);
		Assert.True(s.smallFood.GetComponent<Rigidbody>().isKinematic);
		Assert.False(s.player.GetAbility<AttackAbility>().active);
		Assert.Equal("release", Sprite());
		Assert.True(Scene.Press(s.grabButton));
		Assert.Null(s.smallFood.transform.parent);
		Assert.True(s.chargeAttackButton.gameObject.activeSelf);
		Assert.Equal("grab", Sprite());
		// The wolf's grab is wired by hand, and foodInMouth is only checked after one simulated
		// frame.
		GrabAbility wolfGrab = s.wolf.gameObject.AddComponent<GrabAbility>();
		wolfGrab.animal = s.wolf;
		wolfGrab.food = s.smallFood;
		wolfGrab.Act();
		PlayerLoop.Frame();
		Assert.Same(s.smallFood, wolfGrab.foodInMouth);
	}

	[Fact]
	public void TooLargeFoodIsRefusedAndFoodLeavingReachGivesWay() {
		s.Enter(s.bigFood);
		Assert.False(s.grabButton.interactable);
		// At double scale the player's grab target falls back to the big food once the small food
		// leaves reach.
		s.player.transform.localScale = new Vector3(2f, 2f, 2f);
		s.Enter(s.smallFood);
		s.Exit(s.smallFood);
		Assert.Equal(s.bigFood, s.player.GetAbility<GrabAbility>().food);
		Scene.Press(s.grabButton);
		Scene.Press(s.grabButton);
		s.Exit(s.bigFood);
		Assert.False(s.grabButton.interactable);
	}

	[Fact]
	public void ReleasingNearALivingChildFeedsIt() {
		s.Enter(s.cub);
		s.Enter(s.smallFood);
		Scene.Press(s.grabButton);
		Assert.Equal("feed", Sprite());
		Scene.Press(s.grabButton);
		// A y of −9999 shows the food was moved out of the scene after the cub ate it.
		Assert.Equal(-9999f, s.smallFood.transform.position.y);
		Assert.Equal(1, Progress(TaskType.FeedChild));
	}

	[Fact]
	public void DamageFlashesAndTheKillingHitLoses() {
		Health health = Health(s.player);
		// ApplyDamage returns true only for the killing hit: 60 leaves the player alive, the
		// second 60 kills, and a hit on the dead returns false.
		Assert.False(health.ApplyDamage(60f, true));
		Assert.Equal(1f, UIController.Instance.damageFader.color.a);
		// The flash fades from alpha 1 to 0 within 0.4 s.
		Scene.Wait(0.4f);
		Assert.Equal(0f, UIController.Instance.damageFader.color.a);
		Assert.True(health.ApplyDamage(60f, true));
		Assert.False(health.ApplyDamage(60f, true));
		Assert.True(s.losePanel.activeSelf);
		Assert.False(s.player.GetAbility<GrabAbility>().active);
	}

	[Fact]
	public void ResurrectLiftsTheDeathAndRegenStopsAtMax() {
		Health health = Health(s.player);
		health.ApplyDamage(100f, false);
		health.Resurrect();
		Assert.Equal(100f, health.Value);
		Assert.True(s.player.GetAbility<GrabAbility>().active);
		health.ApplyDamage(50f, false);
		// 50 + 30 = 80, then 80 + 30 is capped at 100.
		health.Regen(30f);
		Assert.Equal(80f, health.Value);
		health.Regen(30f);
		Assert.Equal(100f, health.Value);
	}

	[Fact]
	public void AnAttackMayTakeAnAllyAndDeadAlliesLeaveTheCounts() {
		// A fixed seed makes the attack's random outcome repeat in every run.
		Random.InitState(14);
		Health(s.player).ApplyDamage(10f, true);
		Assert.Equal(0f, Health(s.cub).Value);
		Assert.Empty(s.player.GetAbility<GetAllysAbility>().allies);
		Assert.Equal(0, PlayerPrefs.GetInt("alliesCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("femaleAlliesCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("childsCount"));
	}

	[Fact]
	public void FlyingCorpsesFreezeAfterThreeSeconds() {
		Health(s.seagull).ApplyDamage(100f, true);
		Health(s.wolf).ApplyDamage(100f, true);
		Assert.True(s.wolf.rb.isKinematic);
		// Killed at the same moment, the wolf freezes at once, but the seagull only between 2.5 s
		// and 3.2 s; after 60.2 s it is destroyed, and Unity's == null reports that.
		Scene.Wait(2.5f);
		Assert.False(s.seagull.rb.isKinematic);
		Scene.Wait(0.7f);
		Assert.True(s.seagull.rb.isKinematic);
		Scene.Wait(57f);
		Assert.True(s.seagull == null);
	}

	[Fact]
	public void SuperAttackHitsEnemiesAndPaysEachKillOnce() {
		foreach (Animal animal in new[] { s.cub, s.seagull, s.wolf, s.bear }) {
			s.Enter(animal);
		}
		Assert.True(Scene.Press(s.superAttackButton));
		Assert.Equal(75f, s.player.GetAbility<Endurance>().Value);
		// The enemy bar shows 0.75, matching the bear's 75 of 100.
		Assert.Equal(new[] { 50f, 0f, 15f, 75f }, new[] { s.cub, s.seagull, s.wolf, s.bear }.Select(a => Health(a).Value));
		Assert.Equal(525, GameManager.Instance.money);
		Assert.Equal(0.75f, s.player.GetAbility<AttackAbility>().enemyHealthBar.fillAmount);
		Scene.Wait(10f);
		Scene.Press(s.superAttackButton);
		// The second strike adds only 50, so each kill pays out once and each kill mission counts
		// 1.
		Assert.Equal(575, GameManager.Instance.money);
		Assert.Equal(1, Progress(TaskType.KillPeacefulAnimal));
		Assert.Equal(1, Progress(TaskType.KillPredator));
	}

	[Fact]
	public void CoolDownAndLowEnduranceStopTheSuperAttack() {
		s.Enter(s.bear);
		Scene.Press(s.superAttackButton);
		// An immediate second press fails because of the cooldown.
		Assert.False(Scene.Press(s.superAttackButton));
		Scene.Wait(10f);
		s.player.GetAbility<Endurance>().Value = 10f;
		// With endurance at 10 the press still returns true, but the bear takes no damage.
		Assert.True(Scene.Press(s.superAttackButton));
		Assert.Equal(75f, Health(s.bear).Value);
	}
}
