/*
 * Closes the restart popup only while the end board has no transition running. Once Replay has
 * started, the press is ignored entirely, sound included.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.UI.RestartPopup {
    public class ButtonCancelController : BaseButton {
        public EndGameBoard end;

        public override void OnClick() {
            if(!end.playing) {
                base.OnClick();
                UIManager.Instance.HideRestartPopup();
                SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
            }
        }
    }
}
