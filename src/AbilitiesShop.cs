/*
 * Runs a per-skin ability shop: the player raises ability levels for coins and can own buyable
 * abilities, with progress kept in PlayerPrefs. Initialize gathers the child UpgradableAbility and
 * BuyableAbility components, can overwrite their names and level prices from a cloud sheet, links
 * each upgradable to this shop by index, and loads saved state. OnOpen rereads the selected skin
 * from SkinsShop, reloads and redraws. Upgrade charges for the next level, raises it, saves every
 * ability and redraws. With baseUpgrade set, levels are offset by the skin's minValue and capped
 * by its maxValue instead of by the price count.
 */
using LANRIDOR;
using UnityEngine;

public class AbilitiesShop : ShopPanel {
	/// <summary>
	/// Filled by the Instance getter on first access through FindObjectOfType, then reused.
	/// </summary>
	static AbilitiesShop instance;
	public bool baseUpgrade;

	[Header("Подгружать значения из облака (лист по имени gameObject'а")]
	public bool useCloudData;

	BuyableAbility[] buyableAbilities;
	UpgradableAbility[] upgradableAbilities;
	SkinsShop.Skin skin;
	int selectedSkin;

	public static AbilitiesShop Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<AbilitiesShop>();
			}
			return instance;
		}
	}

	public override void OnOpen() {
		// Does nothing before Initialize has run, because until then the ability arrays and the
		// skin are not set.
		if (!initialized) {
			return;
		}
		SkinsShop skinsShop = SkinsShop.Instance;
		if (skinsShop == null) {
			Debug.LogError("Магазин скинов не инициализировался!");
			return;
		}
		// Saved levels are kept per skin, so the skin index is read again each time the panel
		// opens.
		selectedSkin = skinsShop.selectedSkin;
		skin = skinsShop.skins[selectedSkin];
		LoadPlayerPrefs();
		UpdateScreen();
	}

	public override void Initialize() {
		if (!initialized) {
			initialized = true;

			upgradableAbilities = GetComponentsInChildren<UpgradableAbility>(true);
			UpgradableCloudData[] upgradableCloudData = null;
			if (useCloudData) {
				// The sheet is found by this object's name. Row i goes to the i-th child returned
				// by GetComponentsInChildren, so the row order must follow the hierarchy order.
				upgradableCloudData = LANRIDORCloud.ReadSheet<UpgradableCloudData>(GameManager.balanceSheetId, name);
			}
			for (int i = 0; i < upgradableAbilities.Length; i++) {
				if (upgradableCloudData != null) {
					// A missing or null row only logs an error, and that ability keeps its
					// inspector prices.
					if (upgradableCloudData.Length > i && upgradableCloudData[i] != null) {
						if (upgradableAbilities[i].nameText) {
							upgradableAbilities[i].nameText.text = upgradableCloudData[i].name;
						}
						upgradableAbilities[i].levelsPrices = upgradableCloudData[i].Prices();
					} else {
						Debug.LogError("Не хватает цен в облаке! Магазин " + name + " абилка " + upgradableAbilities[i].abilityTypeName);
					}
				}
				
				upgradableAbilities[i].shop = this;
				// Upgrade(index) finds this entry through the index, so it must equal the array
				// position.
				upgradableAbilities[i].index = i;
				// Awake is called directly, after shop and index are set.
				upgradableAbilities[i].Awake();
			}
			buyableAbilities = GetComponentsInChildren<BuyableAbility>(true);

			SkinsShop skinsShop = SkinsShop.Instance;
			selectedSkin = skinsShop.selectedSkin;
			skin = skinsShop.skins[selectedSkin];
		
			LoadPlayerPrefs();
		}
	}

	string AbilityName(Ability ability, int skin) {
		if (ability == null) {
			return null;
		}
		// For an ability of type Health on skin 2 this gives "Ability_Health_skin2"; the "_level"
		// or "_bought" suffix is added by the callers.
		return "Ability_" + ability.GetType().FullName + "_skin" + skin;
	}

	void LoadPlayerPrefs() {
		int skinAddLevel = baseUpgrade ? skin.minValue : 0; // Стартовый уровень в зависимости от скина.
		if (upgradableAbilities == null) {
			upgradableAbilities = GetComponentsInChildren<UpgradableAbility>(true);
		}
		if (upgradableAbilities != null) {
			foreach (UpgradableAbility u in upgradableAbilities) {
				if (u.ability == null) {
					u.Awake();
				}
				// Stored levels are relative to the skin offset: with minValue 3 and a saved 2,
				// ability.level becomes 5. SavePlayerPrefs subtracts the same offset, so saving
				// and loading match.
				int level = PlayerPrefs.GetInt(AbilityName(u.ability, selectedSkin) + "_level", 0);
				if (u.ability) {
					u.ability.level = level + skinAddLevel;
					u.ability.UpdateLevel();
				}
				StatAbility s = u.ability as StatAbility;
				if (s != null) {
					s.UpdateToMaxValue();
				}
			}
		}
		if (buyableAbilities == null) {
			buyableAbilities = GetComponentsInChildren<BuyableAbility>(true);
		}
		if (buyableAbilities != null) {
			foreach (BuyableAbility b in buyableAbilities) {
				Debug.Log("-- " + b.abilityTypeName);
				// A missing key reads as 0, so an ability counts as not bought until it is saved.
				// An unbought ability gets this shop as a deactivator, and a bought one has it
				// removed.
				b.bought = PlayerPrefs.GetInt(AbilityName(b.ability, selectedSkin) + "_bought") != 0;
				if (!b.bought) {
					b.ability.AddDeactivator(this);
				} else {
					b.ability.RemoveDeactivator(this);
				}
			}
		}
	}

	void SavePlayerPrefs() {
		int skinAddLevel = baseUpgrade ? skin.minValue : 0; // Стартовый уровень в зависимости от скина.
		foreach (UpgradableAbility u in upgradableAbilities) {
			PlayerPrefs.SetInt(AbilityName(u.ability, selectedSkin) + "_level", u.ability.level - skinAddLevel);
		}
		foreach (BuyableAbility b in buyableAbilities) {
			PlayerPrefs.SetInt(AbilityName(b.ability, selectedSkin) + "_bought", b.bought ? 1 :0);
		}
	}

	public void Upgrade(int index) {
		UpgradableAbility u = upgradableAbilities[index];
		Ability ability = u.ability;
		// The current level indexes the price array. With baseUpgrade off and 4 prices, levels 0
		// to 3 can be bought, and at level 4 nothing happens.
		if (ability.level < (baseUpgrade ? skin.maxValue : u.levelsPrices.Length)) {
			// Nothing changes unless Buy returns true, but the screen is still redrawn below.
			if (GameManager.Instance.Buy(u.levelsPrices[ability.level])) {
				GBNHZshow.Instance.Show("upgrade");
				ability.level++;
				ability.UpdateLevel();
				StatAbility s = ability as StatAbility;
				if (s != null) {
					s.UpdateToMaxValue();
				}
				if (LANRIDORFlurry.Instance) {
					LANRIDORFlurry.Instance.pSetEventNameKeyVal("Upgrade", ability.name, ability.level.ToString());
				}
				// Each successful purchase rewrites the keys of all abilities for the current
				// skin.
				SavePlayerPrefs();
			}
		}
		UpdateScreen();
	}

	void UpdateScreen() {
		foreach (UpgradableAbility u in upgradableAbilities) {
			// Unity's null check skips destroyed components.
			if (u) {
				Ability ability = u.ability;
				u.bar.Fill = ability.level;
				u.bar.MaxValue = baseUpgrade ? skin.maxValue : u.levelsPrices.Length;
				// At the cap the buy button and price are hidden. Otherwise the price shown is
				// levelsPrices[level], the cost of the next level.
				if (ability.level >= (baseUpgrade ? skin.maxValue : u.levelsPrices.Length)) {
					u.buyButton.SetActive(false);
					u.priceText.gameObject.SetActive(false);
				} else {
					u.buyButton.SetActive(true);
					u.priceText.gameObject.SetActive(true);
					u.priceText.text = u.levelsPrices[ability.level].ToString();
				}
			}
		}
	}
}
