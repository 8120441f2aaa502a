/*
 * Option-menu home button: opens the quit confirmation popup through UIManager and plays the click
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.UI.Option {
    public class ButtonHomeController : BaseButton {
        public override void OnClick() {
            base.OnClick();
            UIManager.Instance.ShowQuitPopup();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
        }
    }
}
