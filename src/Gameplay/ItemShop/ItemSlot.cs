/*
 * One row of the item shop. On enable it fills in the item's name, image, owned count and price,
 * and Buy trades gems for one unit.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit.Item;

namespace Gameplay.ItemShop {
	public class ItemSlot : MonoBehaviour {
		public ItemShopPopupController myManager;
		public BaseItem myItem;
		public Text itemName;
		public Image itemImage;
		public Text currentQuantity;
		public Text priceText;
		void OnEnable() {
			if(myItem) {
				itemName.text = myItem.myName;
				itemImage.sprite = myItem.normalSprite;
				currentQuantity.text = "you own: " + Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id];
				priceText.text = myItem.price.ToString();
			}
		}

		public void Buy() {
			if(!myItem) {
				myManager.itemDescription.text = string.Empty;
				return;
			}

			// The purchase happens only when gems cover the price: 50 gems at price 50 buys and
			// leaves 0, while 49 does nothing and shows no message.
			if(Singleton<UserData>.Instance.Gem >= myItem.price) {
				// The count goes up, gems go down and the item data is written before the other
				// slots reload.
				Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id]++;
				Singleton<UserData>.Instance.Gem-=myItem.price;
				SingletonMonoBehaviour<UserDataManager>.Instance.WriteItemData();
				myManager.Reload();
			}
		}

		/// <summary>
		/// A slot with no item keeps its text, as in OnEnable.
		/// </summary>
		public void Reset() {
			if(myItem) {
				currentQuantity.text = "you own: " + Singleton<UserData>.Instance.UserItemData.quantityOfItem[myItem.id];
			}
		}

		public void ShowItemInfo() {
			myManager.itemDescription.text = myItem.description;
		}
	}
}
