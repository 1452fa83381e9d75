// The start: loads the scene, then plays each script from the player's side and prints what came back.
using System.Linq;
using LANRIDOR;
using UnityEngine;

static class Program {
	static Scene s = new Scene();

	static void Main() {
		Debug.Log("== Grab and feed");
		s.Enter(s.bigFood);
		bool melon = s.grabButton.interactable;
		s.Enter(s.smallFood);
		Debug.Log($"grab usable with the melon in reach {melon}, with the fish too {s.grabButton.interactable}");
		foreach (string press in new[] { "grabbed", "released" }) {
			Scene.Press(s.grabButton);
			Debug.Log($"{press}: fish parent {s.smallFood.transform.parent?.name}, {Sprite()}, charge button shown {s.chargeAttackButton.gameObject.activeSelf}");
		}
		s.Enter(s.cub);
		Scene.Press(s.grabButton);
		Debug.Log("grabbed with the cub in reach: " + Sprite());
		Scene.Press(s.grabButton);
		s.Exit(s.smallFood);
		Debug.Log($"fed: fish at height {s.smallFood.transform.position.y}, {Sprite()}, {Missions()}");

		Debug.Log("== Super attack: pressed, again at once (cool-down), then every 10 s");
		foreach (Animal animal in new[] { s.seagull, s.wolf, s.bear }) {
			s.Enter(animal);
		}
		foreach (float wait in new[] { 0f, 10f, 10f, 10f, 10f, 0f }) {
			bool pressed = Scene.Press(s.superAttackButton);
			string health = string.Join(", ", new[] { s.cub, s.seagull, s.wolf, s.bear }.Select(a => a.name + " " + a.GetAbility<Health>().Value));
			Debug.Log($"pressed {pressed}: endurance {s.player.GetAbility<Endurance>().Value}, {health}, money {GameManager.Instance.money}, {Missions()}");
			Scene.Wait(wait);
		}

		Debug.Log("== Abilities shop");
		s.OpenShop();
		PrintShop();
		for (int level = -1; s.items[0].ability.level > level;) {
			level = s.items[0].ability.level;
			s.Buy(0);
			PrintShop();
		}
		SkinsShop.Instance.selectedSkin = 1;
		s.OpenShop();
		PrintShop();

		Debug.Log("== Health");
		Health health0 = s.player.GetAbility<Health>();
		GetAllysAbility allies = s.player.GetAbility<GetAllysAbility>();
		Random.InitState(11);
		for (int i = 0; i < 5; i++) {
			bool killed = health0.ApplyDamage(40f, true);
			Debug.Log($"hit: killed {killed}, health {health0.Value}, fader {UIController.Instance.damageFader.color.a}, allies {allies.allies.Count}, alliesCount {allies.alliesCount}, childsCount {s.player.GetAbility<MakeChildAbility>().childsCount}, lose panel {s.losePanel.activeSelf}");
			PlayerLoop.Frame();
		}
		health0.Resurrect();
		Debug.Log($"resurrected: health {health0.Value}, dead {s.player.animator.GetBool("dead")}, grab active {s.player.GetAbility<GrabAbility>().active}");
		health0.ApplyDamage(50f, true);
		health0.Regen(20f);
		Debug.Log($"hit 50, regen 20: health {health0.Value}");
	}

	static string Sprite() {
		return "sprite " + s.grabButton.GetComponent<UnityEngine.UI.Image>().sprite.name;
	}

	static string Missions() {
		return string.Join(", ", Object.FindObjectsOfType<Mission>().Select(m => m.taskType + " " + m.progress));
	}

	static void PrintShop() {
		foreach (UpgradableAbility u in s.items) {
			Debug.Log($"  {u.nameText.text}: level {u.bar.Fill}/{u.bar.MaxValue}, price {(u.priceText.gameObject.activeSelf ? u.priceText.text : "-")}");
		}
		Debug.Log($"  skin {SkinsShop.Instance.selectedSkin}, money {GameManager.Instance.money}, charge attack usable {s.player.GetAbility<ChargeAttackAbility>().active}");
	}
}
