using UnityEngine;

/// <summary>
/// The cloud that covers the screen between missions and scenes.
/// </summary>
public class ChangeSceneEffect : SingletonMonoBehaviour<ChangeSceneEffect>
{
	public Animator myAnim;

	public void CloseCloud()
	{
		myAnim.Play("close");
	}

	public void OpenCloud()
	{
		myAnim.Play("open");
	}
}
