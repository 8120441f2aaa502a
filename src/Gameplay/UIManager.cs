/*
 * Runs the gameplay HUD and its popups. The text setters write the mission name, wave, health and
 * crystal labels. The Show and Hide pairs pass each popup to the base ShowPopup, HidePopup or
 * TogglePopup. Reset closes every popup and the end board, then restores the pause icon and the
 * start-wave button. ShowVictoryBoard and ShowDefeatBoard open the end board and play its win or
 * lose animation with a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay.UI.Option;
using Gameplay.UI.QuitPopup;
using Gameplay.UI.RestartPopup;
using Gameplay.UI.VictoryPopup;
using Gameplay.UI.DefeatPopup;
using UnityEngine.SceneManagement;

namespace Gameplay
{
	public class UIManager : UIManagerSingleton<UIManager>
	{
		public Text textMissionName;
		public Text textWaveStatus;
		public Text textHealthStatus;
		public Text textCrystal;
		public OptionController option;
		public QuitPopupController quitPopup;
		public RestartPopupController restartPopup;
		public MoreItemPopupController moreItem;
		public UnitInfomationController unitInfomation;
		public ButtonPauseController buttonPause;
		public GameObject buttonStartWave;
		public EndGameBoard endGameBoard;
		/// <summary>
		/// These are cached by the two-argument overloads so the one-argument ones reuse them:
		/// SetTextWaveStatus(1, 10) followed by SetTextWaveStatus(2) shows "Wave 2/10". Before any
		/// two-argument call the totals are 0.
		/// </summary>
		int totalWave;
		int totalHealth;

		public void SetTextMissionName(int missionId)
		{
			textMissionName.text = "Mission " + missionId.ToString();
		}

		public void SetTextWaveStatus(int currentWave, int totalWave)
		{
			this.totalWave = totalWave;
			textWaveStatus.text = "Wave " + currentWave.ToString() + "/" + totalWave.ToString();
		}

		public void SetTextWaveStatus(int currentWave)
		{
			SetTextWaveStatus(currentWave, totalWave);
		}

		/// <summary>
		/// Only the current health is displayed; the total is stored for the one-argument overload.
		/// </summary>
		public void SetHealthStatus(int currentHealth, int totalHealth)
		{
			this.totalHealth = totalHealth;
			textHealthStatus.text = currentHealth.ToString();
		}

		public void SetHealthStatus(int currentHealth)
		{
			SetHealthStatus(currentHealth, totalHealth);
		}

		public void SetCrystal(int crystal)
		{
			textCrystal.text = crystal.ToString();
		}

		public void ShowOptionPopup()
		{
			ShowPopup(option);
		}

		public void HideOptionPopup()
		{
			HidePopup(option);
		}

		public void ShowQuitPopup()
		{
			ShowPopup(quitPopup);
		}

		public void HideQuitPopup()
		{
			HidePopup(quitPopup);
		}

		public void ShowRestartPopup()
		{
			ShowPopup(restartPopup);
		}

		public void HideRestartPopup()
		{
			HidePopup(restartPopup);
		}

		public void ShowMoreItemPopup()
		{
			ShowPopup(moreItem);
		}

		public void HideMoreItemPopup()
		{
			HidePopup(moreItem);
		}
		/// <summary>
		/// Toggles rather than shows, so a second press of the more-item button closes the popup.
		/// </summary>
		public void OnClickButtonMoreItem()
		{
			TogglePopup(moreItem);
		}

		public void ShowUnitInfoPopup()
		{
			ShowPopup(unitInfomation);
		}

		public void HideUnitInfoPopup()
		{
			HidePopup(unitInfomation);
		}

		public void Reset()
		{
			HideMoreItemPopup();
			HideOptionPopup();
			HideQuitPopup();
			HideRestartPopup();
			endGameBoard.Hide();
			// Puts the pause icon back on the pause button.
			buttonPause.SetSprite(buttonPause.spritePause);
			buttonStartWave.SetActive(true);
		}

		public void ShowVictoryBoard(int star)
		{
			endGameBoard.Show();
			// The star count is set before the win animation; AddStar reads it once
			// OnWinAnimFinish starts it.
			endGameBoard.numOfStar = star;
			endGameBoard.myAnim.Play("win");
		  	SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIVictory();
		}

		public void ShowDefeatBoard()
		{
			endGameBoard.Show();
			// On a loss, OnLoseAnimFinish fills in the gem count once the animation ends.
			endGameBoard.myAnim.Play("lose");
			SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIDefeat();
		}
	}
}
