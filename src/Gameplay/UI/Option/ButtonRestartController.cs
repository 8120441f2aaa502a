/*
 * Option-menu restart button: opens the restart confirmation popup through UIManager and plays the
 * click sound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.UI.Option {
    public class ButtonRestartController : BaseButton {
        public override void OnClick() {
            base.OnClick();
            UIManager.Instance.ShowRestartPopup();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
        }
    }
}
