/*
 * Gem tab of the shop, with no members of its own; ShopPopupController shows and hides it.
 */
using UnityEngine;

namespace Gameplay.GemShop {
    public class GemShopPopupController : BasePopup {
    }
}
