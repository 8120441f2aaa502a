/*
 * One tower row in the tower shop. On enable it shows the tower's name and first icon, then shows
 * either the buy button or the unlocked marker, based on the user's tower data. Buying goes
 * through IAP, and Reload repeats the enable logic after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit.Tower;
using UnityEngine.SceneManagement;
using Stores;

namespace Gameplay.TowerShop {
	public class ItemSlot : MonoBehaviour {
		public Text towerName;
		public Image towerImage;
		public Image damage;
		public Image speed;
		public Image slow;
		public Image aoe;
		public Text price;
		public Button buyButton;
		public GameObject unlocked;
		public Text description;
		public BaseTower myTower;
		public string productID;
		void OnEnable() {
			if(myTower) {
				towerName.text = myTower.myName;
				towerImage.sprite = myTower.icon[0];
				// Each id has two entries: id 3 with branch 1 reads index 6 and with branch 2
				// reads index 7.
				if(Singleton<UserData>.Instance.pTowerData[myTower.id*2+myTower.branch-1]){
					buyButton.gameObject.SetActive(false);
					unlocked.SetActive(true);
				} else {
					buyButton.gameObject.SetActive(true);
					unlocked.SetActive(false);
				}
			}
		}

		public void ShowTowerInfo() {
			description.text = myTower.description;
		}

		public void OnClickBuy() {
			if(!myTower) {
				description.text = string.Empty;
				return;
			}

			IAPController.m_Instance.BuyProductID(productID);
		}
		public void Reload() {
			OnEnable();
		}
	}
}
