/*
 * Confirms quitting: EndGameBoard.Home closes the cloud and loads the world map, then the confirm
 * sound plays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay.UI.QuitPopup {
    public class ButtonAcceptController : BaseButton {
        public EndGameBoard end;
        public override void OnClick() {
            base.OnClick();
            end.Home();
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIConfirm();
        }
    }
}
