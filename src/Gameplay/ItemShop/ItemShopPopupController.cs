/*
 * Item tab of the shop: clears the description whenever it is enabled, and Reload refreshes each
 * slot's owned count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Stores;

namespace Gameplay.ItemShop {
    public class ItemShopPopupController : BasePopup {
        public Text itemDescription;
        public ItemSlot[] items;
        void OnEnable() {
            itemDescription.text = string.Empty;
        }

    /// <summary>
    /// Called by ItemSlot.Buy after a purchase so every slot shows its new count.
    /// </summary>
    public void Reload()
	{
		for(int i = 0; i < items.Length; i++) {
			items[i].Reset();
		}
	}
    }
}
