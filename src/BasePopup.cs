using UnityEngine;

/// <summary>
/// A popup is shown and hidden with its object.
/// </summary>
public class BasePopup : MonoBehaviour
{
	public Animator myAnim;

	public virtual void Show()
	{
		gameObject.SetActive(true);
	}

	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
}
