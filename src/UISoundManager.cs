/*
 * Holds five audio sources, set on the object from outside, and offers one method per source that
 * just calls Play on it.
 */
using UnityEngine;

public class UISoundManager : SingletonMonoBehaviour<UISoundManager>
{
	public AudioSource click;
	public AudioSource confirm;
	public AudioSource itemSelect;
	public AudioSource victory;
	public AudioSource defeat;

	public void PlaySFXUIClick()
	{
		click.Play();
	}

	public void PlaySFXUIConfirm()
	{
		confirm.Play();
	}

	public void PlaySFXUIItemSelect()
	{
		itemSelect.Play();
	}

	public void PlaySFXUIVictory()
	{
		victory.Play();
	}

	public void PlaySFXUIDefeat()
	{
		defeat.Play();
	}
}
