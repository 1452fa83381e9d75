// The scene's part, which Unity would load: the objects of the game, each built inactive, its
// fields set, then activated, and a saved game in PlayerPrefs. Then the first frame is played.
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
	public Player player;
	public PlayerTriggerCollider reach;
	public Button grabButton, superAttackButton, chargeAttackButton;
	public Animal cub, seagull, wolf, bear;
	public Food smallFood, bigFood;
	public AbilitiesShop shop;
	public UpgradableAbility[] items;
	public GameObject losePanel;

	public Scene() {
		PlayerLoop.Clear();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("money", 500);
		foreach (string key in new[] { "alliesCount", "femaleAlliesCount", "childsCount" }) {
			PlayerPrefs.SetInt(key, 1);
		}

		losePanel = Make("LosePanel");
		GameObject manager = Make("GameManager");
		manager.AddComponent<GameManager>().losePanel = losePanel;
		manager.AddComponent<LANRIDORFlurry>();
		manager.AddComponent<SkinsShop>().skins = new[] { new SkinsShop.Skin { minValue = 0, maxValue = 4 }, new SkinsShop.Skin { minValue = 2, maxValue = 6 } };
		manager.AddComponent<UIController>().damageFader = Make<Image>("DamageFader", true);
		manager.SetActive(true);
		foreach (TaskType task in System.Enum.GetValues<TaskType>()) {
			Mission mission = Make<Mission>("Mission " + task, true);
			mission.taskType = task;
			mission.goal = 3;
		}
		grabButton = MakeButton("Grab");
		superAttackButton = MakeButton("SuperAttack");
		chargeAttackButton = MakeButton("ChargeAttack");

		GameObject body = Body("Player", 100f);
		player = body.AddComponent<Player>();
		reach = Make<PlayerTriggerCollider>("Reach", false);
		reach.transform.parent = body.transform;
		body.AddComponent<Endurance>();
		body.AddComponent<AttackAbility>().enemyHealthBar = Make<Image>("EnemyHealthBar", false);
		body.AddComponent<ChargeAttackAbility>().buttonCoolDown = chargeAttackButton.GetComponent<ButtonCoolDown>();
		GrabAbility grab = body.AddComponent<GrabAbility>();
		grab.triggerCollider = reach;
		grab.mouth = new GameObject("Mouth").transform;
		grab.mouth.localPosition = new Vector3(0f, 1f, 1f);
		grab.mouth.parent = body.transform;
		grab.buttonImage = grabButton.GetComponent<Image>();
		grab.grabSprite = new Sprite { name = "grab" };
		grab.releaseSprite = new Sprite { name = "release" };
		grab.feedSprite = new Sprite { name = "feed" };
		grab.ChargeAttackButton = chargeAttackButton;
		grab.buttonCoolDown = grabButton.GetComponent<ButtonCoolDown>();
		SuperAttackAbility superAttack = body.AddComponent<SuperAttackAbility>();
		superAttack.triggerCollider = reach;
		superAttack.buttonCoolDown = superAttackButton.GetComponent<ButtonCoolDown>();
		body.AddComponent<EatAbility>();
		body.AddComponent<MakeChildAbility>();
		body.AddComponent<GetAllysAbility>();
		body.SetActive(true);
		reach.gameObject.SetActive(true);

		cub = MakeAnimal<FemaleAbility>("Cub", 0, 50f);
		cub.gameObject.tag = "ally";
		cub.gameObject.AddComponent<AllyAbility>().isAlly = true;
		cub.gameObject.AddComponent<ChildAbility>().parent = player.GetAbility<MakeChildAbility>();
		seagull = MakeAnimal<FlyAbility>("Seagull", 1, 20f);
		wolf = MakeAnimal<AgressiveAbility>("Wolf", 1, 40f);
		bear = MakeAnimal<AgressiveAbility>("Bear", 1, 100f);
		bear.gameObject.AddComponent<BossAbility>();
		foreach (Animal animal in new[] { cub, seagull, wolf, bear }) {
			animal.gameObject.SetActive(true);
		}
		smallFood = MakeFood("Fish", 0.5f);
		bigFood = MakeFood("Melon", 1.5f);

		shop = Make<AbilitiesShop>("AbilitiesShop", false);
		shop.baseUpgrade = true;
		shop.useCloudData = true;
		items = new[] { AddShopItem("Health"), AddShopItem("Endurance"), AddShopItem("SuperAttackAbility") };
		BuyableAbility buyable = Make<BuyableAbility>("Charge attack", false);
		buyable.abilityTypeName = "ChargeAttackAbility";
		buyable.transform.parent = shop.transform;
		buyable.gameObject.SetActive(true);
		shop.gameObject.SetActive(true);
		PlayerLoop.Frame();
	}

	UpgradableAbility AddShopItem(string abilityTypeName) {
		UpgradableAbility item = Make<UpgradableAbility>(abilityTypeName, false);
		item.abilityTypeName = abilityTypeName;
		item.levelsPrices = new[] { 50, 100, 150, 200, 250, 300 };
		item.nameText = Make<Text>("Name", true);
		item.priceText = Make<Text>("Price", true);
		item.buyButton = MakeButton("Buy").gameObject;
		item.bar = Make<LevelBar>("Bar", true);
		item.transform.parent = shop.transform;
		item.gameObject.SetActive(true);
		return item;
	}

	// The player's part: a button is pressed only when it can be.
	public static bool Press(Button button) {
		if (!button.interactable || !button.gameObject.activeSelf) {
			return false;
		}
		button.onClick.Invoke();
		PlayerLoop.Frame();
		return true;
	}

	public bool Buy(int item) {
		return Press(items[item].buyButton.GetComponent<Button>());
	}

	public void OpenShop() {
		shop.gameObject.SetActive(false);
		shop.gameObject.SetActive(true);
	}

	// The physics engine's part: something enters or leaves the player's reach.
	public void Enter(Component item, string message = "OnTriggerEnter") {
		reach.gameObject.SendMessage(message, item.GetComponent<Collider>());
		PlayerLoop.Frame();
	}

	public void Exit(Component item) {
		Enter(item, "OnTriggerExit");
	}

	public static void Wait(float seconds) {
		for (float end = Time.time + seconds; Time.time < end;) {
			PlayerLoop.Frame();
		}
	}

	static GameObject Make(string name) {
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	static T Make<T>(string name, bool active) where T : Component, new() {
		T component = Make(name).AddComponent<T>();
		component.gameObject.SetActive(active);
		return component;
	}

	static Button MakeButton(string name) {
		Image image = Make<Image>(name, false);
		image.gameObject.AddComponent<ButtonCoolDown>();
		image.gameObject.SetActive(true);
		return image.gameObject.AddComponent<Button>();
	}

	static Animal MakeAnimal<T>(string name, int side, float health) where T : Ability, new() {
		GameObject body = Body(name, health);
		body.AddComponent<T>();
		Animal animal = body.AddComponent<Animal>();
		animal.side = side;
		return animal;
	}

	static GameObject Body(string name, float health) {
		GameObject body = Make(name);
		body.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		body.AddComponent<Collider>();
		body.AddComponent<Animator>();
		body.AddComponent<AudioSource>();
		Health h = body.AddComponent<Health>();
		h.baseValue = health;
		h.attackedSound = new AudioClip { name = name + " hurt" };
		h.deathSound = new AudioClip { name = name + " death" };
		return body;
	}

	static Food MakeFood(string name, float size) {
		Food food = Make<Food>(name, false);
		food.gameObject.tag = "food";
		food.gameObject.AddComponent<Rigidbody>();
		food.gameObject.AddComponent<Collider>();
		food.size = size;
		food.gameObject.SetActive(true);
		return food;
	}
}
