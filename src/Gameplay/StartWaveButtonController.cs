/*
 * Starts the next wave early and pays the remaining early-start bonus into gold.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gameplay
{
    public class StartWaveButtonController : BaseButton
    {
        public Text goldBonusText;
        public Animator myAnim;

        public override void OnClick()
        {
            base.OnClick();
            // StartWave runs first because it cancels the bonus countdown, so the value shown and
            // added here cannot drop mid-click.
            GameplayManager.Instance.StartWave();
            goldBonusText.text = "+" + GameplayManager.Instance.earlyGoldBonus;
            Singleton<GameData>.Instance.Gold += GameplayManager.Instance.earlyGoldBonus;
            UIManager.Instance.SetCrystal(Singleton<GameData>.Instance.Gold);
            myAnim.Play("up");
            UISoundManager.Instance.PlaySFXUIClick();
        }
    }
}
