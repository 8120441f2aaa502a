/*
 * On click, runs the base button handling, toggles the more-item popup through UIManager and plays
 * the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay {
    public class ButtonMoreItemController : BaseButton {

        public override void OnClick() {
            base.OnClick();
            UIManager.Instance.OnClickButtonMoreItem();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
        }
    }
}
