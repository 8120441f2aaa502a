/*
 * Runs the three-tab shop for items, towers and gems. currentShop picks the tab that Show opens,
 * and Show also freezes time. Hide closes the tabs, sets time scale back to 1 and refreshes the
 * in-game item list and tower options so that purchases show up. A successful IAP reloads the
 * tower tab when it is the current one, and Update rewrites the gem total every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Gameplay.ItemShop;
using Gameplay.TowerShop;
using Gameplay.GemShop;
using Stores;

namespace Gameplay {
    public class ShopPopupController : BasePopup {
        public ItemShopPopupController itemShop;
        public TowerShopController towerShop;
        public GemShopPopupController gemShop;
        public MoreItemPopupController itemList;
        public Text gemText;
        public Text description;
        public Button buyMoreGem;
        public Button towerBtn;
        public Button itemBtn;
        public Button gemBtn;
        public Text towerText;
        public Text itemText;
        public Text gemT;
        public Color normal;
        public Color selected;
        public Sprite normalSprite;
        public Sprite selectedSprite;
        /// <summary>
        /// Callers set this before Show to choose the opening tab, as ItemButton does with ITEM.
        /// Each Open method updates it too, so ReloadStatus knows which tab is visible.
        /// </summary>
        public SHOP currentShop;
        public static ShopPopupController Instance;

        void Start() {
            Instance = this;
            // Static events outlive scene loads. This listener stays registered until OnDestroy
            // removes it.
            ApplicationEvent.IAPProcess.Success.AddListener(ReloadStatus);
        }

        void OnDestroy() {
            ApplicationEvent.IAPProcess.Success.RemoveListener(ReloadStatus);
        }

        /// <summary>
        /// Only the tower tab reloads on purchase success; the gem label already refreshes every
        /// frame in Update.
        /// </summary>
        void ReloadStatus() {
            switch(currentShop) {
                case SHOP.TOWER:
                    towerShop.Reload();
                    break;
            }
        }
        public override void Hide() {
            base.Hide();
            itemShop.Hide();
            towerShop.Hide();
            // Show sets time scale to 0, so closing the shop sets it back to 1.
            Time.timeScale = 1;
            // itemList may be unassigned; when it is set, its buttons pick up counts bought in the
            // item tab.
            if(itemList) {
                itemList.Reload();
            }

            // TowerOption is reloaded only when it exists, is active and is showing its main
            // action.
            if(TowerOption.instance != null && TowerOption.instance.gameObject.activeSelf == true && TowerOption.instance.isMainAction) {
                TowerOption.instance.Reload();
            }
        }

        public override void Show() {
            base.Show();
            switch(currentShop) {
                case SHOP.ITEM:
                    OpenItemShop();
                    break;
                case SHOP.TOWER:
                    OpenTowerShop();
                    break;
                case SHOP.GEM:
                    OpenGemShop();
                    break;
            }
            // Time freezes after the tab is opened, so the shop UI has to run on unscaled time.
            Time.timeScale = 0;
        }

        /// <summary>
        /// Each Open method gives the chosen tab label a 96-point font, the selected color and the
        /// selected sprite, and gives the other two 66 points and the normal look.
        /// </summary>
        public void OpenItemShop() {
            currentShop = SHOP.ITEM;
            towerText.color = normal;
            towerText.fontSize = 66;
            gemT.color = normal;
            gemT.fontSize = 66;
            itemText.color = selected;
            itemText.fontSize = 96;
            towerBtn.image.sprite = normalSprite;
            gemBtn.image.sprite = normalSprite;
            itemBtn.image.sprite = selectedSprite;
            itemShop.Show();
            towerShop.Hide();
            gemShop.Hide();
            description.text = string.Empty;
        }

        public void OpenTowerShop() {
            currentShop = SHOP.TOWER;
            towerText.color = selected;
            gemT.color = normal;
            itemText.color = normal;
            towerText.fontSize = 96;
            gemT.fontSize = 66;
            itemText.fontSize = 66;
            towerBtn.image.sprite = selectedSprite;
            gemBtn.image.sprite = normalSprite;
            itemBtn.image.sprite = normalSprite;
            itemShop.Hide();
            towerShop.Show();
            gemShop.Hide();
            description.text = string.Empty;
        }

        public void OpenGemShop() {
            currentShop = SHOP.GEM;
            towerText.color = normal;
            gemT.color = selected;
            itemText.color = normal;
            towerText.fontSize = 66;
            gemT.fontSize = 96;
            itemText.fontSize = 66;
            towerBtn.image.sprite = normalSprite;
            gemBtn.image.sprite = selectedSprite;
            itemBtn.image.sprite = normalSprite;
            itemShop.Hide();
            towerShop.Hide();
            gemShop.Show();
            description.text = string.Empty;
        }

        void Update() {
            // Adding the number to string.Empty turns it into text, e.g. 120 gems gives "120".
            gemText.text = string.Empty + Singleton<UserData>.Instance.Gem;
        }

        public enum SHOP {ITEM, TOWER, GEM};
    }
}
