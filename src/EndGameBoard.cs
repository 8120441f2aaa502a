/*
 * Runs the end-of-mission board. OnWinAnimFinish reveals the earned stars one by one and then
 * shows the gem count, while OnLoseAnimFinish only shows the gems. Replay, Home and NextMission
 * each close the cloud effect, wait one second and then switch mission or scene. The public
 * playing flag keeps a second transition from starting while one runs, and the popup cancel
 * buttons read it too.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using MovementEffects;
using Stores;
using Gameplay;

public class EndGameBoard : BasePopup
{
	/// <summary>
	/// Number of stars AddStar reveals, set by UIManager.ShowVictoryBoard; stars and soundStar need
	/// at least this many entries.
	/// </summary>
	public int numOfStar;
	public GameObject[] stars;
	public bool playing;
	public ParticleSystem starEffect;
	public Text gemText;
	public ShopPopupController shop;
	public AudioSource[] soundStar;

	private void OnWinAnimFinish()
	{
		Timing.RunCoroutine(AddStar(), Segment.SlowUpdate);
	}

	private void OnLoseAnimFinish()
	{
		gemText.text = SingletonMonoBehaviour<GameplayManager>.Instance.gemEarned.ToString();
	}

	/// <summary>
	/// Each star waits 0.1s before its particle burst and 0.4s after it, so three stars take 0.1 +
	/// 3 × 0.5 = 1.6s before the gem text appears.
	/// </summary>
	IEnumerator<float> AddStar()
	{
		yield return Timing.WaitForSeconds(0.1f);
		for(int i = 0; i < numOfStar; i++) 
		{
			stars[i].SetActive(true);
			stars[i].GetComponent<Animator>().Play("star_win");
			// The single shared particle system moves onto the current star before it plays.
			starEffect.transform.position = stars[i].transform.position;
			soundStar[i].Play();
			yield return Timing.WaitForSeconds(0.1f);
			starEffect.Play();
			yield return Timing.WaitForSeconds(0.4f);
		}
		gemText.text = SingletonMonoBehaviour<GameplayManager>.Instance.gemEarned.ToString();
	}

	IEnumerator<float> CloseCloudAndRestart()
	{
		SingletonMonoBehaviour<ChangeSceneEffect>.Instance.CloseCloud();
		// The one-second wait lets the cloud close before the mission reloads, and playing is
		// cleared only afterwards, so clicks in between are ignored.
		yield return Timing.WaitForSeconds(1f);
		SingletonMonoBehaviour<GameplayManager>.Instance.RestartMission();
		playing = false;
	}

	IEnumerator<float> CloseCloudAndNextMission()
	{
		SingletonMonoBehaviour<ChangeSceneEffect>.Instance.CloseCloud();
		yield return Timing.WaitForSeconds(1f);
		SingletonMonoBehaviour<GameplayManager>.Instance.NextMission();
		playing = false;
	}

	IEnumerator<float> CloseCloudAndGoHome()
	{
		SingletonMonoBehaviour<ChangeSceneEffect>.Instance.CloseCloud();
		// Stops the coroutine tagged "IESpawnEnemy" before the scene changes.
		Timing.KillCoroutines("IESpawnEnemy");
		yield return Timing.WaitForSeconds(1f);
		SceneManager.LoadScene(Constant.SceneName.WorldMap);
		// The shop and pause button set time scale to 0, and Time.timeScale is global, so it is
		// set back to 1 here.
		Time.timeScale = 1;
		playing = false;
	}

	public void Replay()
	{
		if(!playing) {
			playing = true;
			Timing.RunCoroutine(CloseCloudAndRestart(), Segment.SlowUpdate);
		}
		// The click sound plays even when a transition is already running and the press does
		// nothing else.
		SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
	}

	public void Home()
	{
		if(!playing) {
			playing = true;
			Timing.RunCoroutine(CloseCloudAndGoHome(), Segment.SlowUpdate);
		}
		SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
	}

	public void NextMission()
	{
		Debug.Log(Singleton<GameData>.Instance.MapId);
		// When MapId is 9 or more the method returns at once, with no transition and no click
		// sound.
		if(Singleton<GameData>.Instance.MapId >= 9) {
			return;
		}

		if(!playing) {
			playing = true;
			Timing.RunCoroutine(CloseCloudAndNextMission(), Segment.SlowUpdate);
		}
		SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
	}

	public void Shop()
	{
		shop.Show();
	}

	public void  OnClickButtonRate() {
		Application.OpenURL(Constant.Link.Rate);
		SingletonMonoBehaviour<UISoundManager>.Instance.PlaySFXUIClick();
	}
	public override void Hide()
	{
		// Exactly three stars are turned off, so stars needs at least three entries.
		for(int i = 0; i < 3; i++) {
			stars[i].SetActive(false);
		}
		gemText.text = string.Empty;
		base.Hide();
	}
}
