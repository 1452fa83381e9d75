using UnityEngine;

namespace LANRIDOR {
	public class GameManager : MonoBehaviour {
		public static string balanceSheetId = "balance";
		static GameManager instance;
		public GameObject losePanel;

		public static GameManager Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<GameManager>();
				}
				return instance;
			}
		}

		public int money {
			get { return PlayerPrefs.GetInt("money"); }
			set { PlayerPrefs.SetInt("money", value); }
		}

		public bool Buy(int price) {
			if (money < price) {
				return false;
			}
			money -= price;
			return true;
		}

		public void AddMoney(int amount) {
			money += amount;
		}

		public void Lose() {
			losePanel.SetActive(true);
		}
	}
}
