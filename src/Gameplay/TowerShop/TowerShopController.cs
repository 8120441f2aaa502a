/*
 * Tower tab of the shop; Reload re-runs every slot's unlock check, as after an IAP success.
 */
using UnityEngine;
using UnityEngine.UI;
using Unit.Tower;
using UnityEngine.SceneManagement;
using Stores;

namespace Gameplay.TowerShop {
	public class TowerShopController : BasePopup {
		public ItemSlot[] itemSlot;
		public void Reload() {
			for(int i = 0; i < itemSlot.Length; i++) {
				itemSlot[i].Reload();
			}
		}
	}
}
