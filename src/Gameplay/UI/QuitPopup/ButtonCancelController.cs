/*
 * Closes the quit popup only while the end board has no transition running. Once Home has started,
 * the press is ignored entirely, sound included.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.UI.QuitPopup {
    public class ButtonCancelController : BaseButton {
        public EndGameBoard end;
        public override void OnClick() {
            if(!end.playing) {
                base.OnClick();
                UIManager.Instance.HideQuitPopup();
                SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
            }
        }
    }
}
