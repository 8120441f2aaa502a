/*
 * Confirms restarting: EndGameBoard.Replay closes the cloud and restarts the mission, then the
 * confirm sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.UI.RestartPopup {
    public class ButtonAcceptController : BaseButton {
        public EndGameBoard end;
        public override void OnClick() {
            base.OnClick();
            end.Replay();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIConfirm();
        }
    }
}
