/*
 * Reload re-runs each button's lock check and shows quantityOfItem at the button's array position,
 * so button i shows the count stored at index i.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay {
    public class MoreItemPopupController : BasePopup {
        public ItemButton[] itemBtn = new ItemButton[5];
        public void Reload() {
            for(int i = 0; i < itemBtn.Length; i++) {
                itemBtn[i].Init();
                itemBtn[i].quantity.text = Singleton<UserData>.Instance.UserItemData.quantityOfItem[i].ToString();
            }
        }
    }
}
