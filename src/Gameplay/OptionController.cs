/*
 * Popup opened by ButtonPauseController on pause, holding a reference back to that button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay {
    public class OptionController : BasePopup {
        public ButtonPauseController pauseButton;
    }
}
