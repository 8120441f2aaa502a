/*
 * Popup with no logic of its own; UIManager shows and hides it to confirm going home.
 */
using UnityEngine;

namespace Gameplay {
    public class QuitPopupController : BasePopup {

    }
}
