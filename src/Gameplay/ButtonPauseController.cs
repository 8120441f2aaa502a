/*
 * Toggles the shared IsGamePaused flag: pausing swaps in the resume sprite, opens the option popup
 * and freezes time, and resuming does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay {
    public class ButtonPauseController : BaseButton {
        public Sprite spritePause;
        public Sprite spriteResume;

        Image image;

        void Start() {
            // The Image is cached here, so a SetSprite call made before Start would find it null.
            image = GetComponent<Image>();
        }

        public override void OnClick() {
            base.OnClick();
            GameData.Instance.IsGamePaused = !GameData.Instance.IsGamePaused;

            // The flag is flipped first, so this branch runs on the press that pauses.
            if (GameData.Instance.IsGamePaused) {
                image.sprite = spriteResume;
                UIManager.Instance.ShowOptionPopup();
                Time.timeScale = 0;
            } else {
                Time.timeScale = 1;
                image.sprite = spritePause;
                UIManager.Instance.HideOptionPopup();
            }
            SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
        }

        /// <summary>
        /// Used by UIManager.Reset to put the pause icon back.
        /// </summary>
        public void SetSprite(Sprite s) {
            image.sprite = s;
        }
    }
}
