/*
 * Clicking buy shows the slot's info text, then asks IAPController to buy productID.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Stores;

namespace Gameplay.GemShop {
	public class ItemSlot : BasePopup {
		public string productID;
		public Text description;
		public string info;

		public void OnClickBuy() {
			description.text = info;
			IAPController.m_Instance.BuyProductID(productID);
		}
	}
}
