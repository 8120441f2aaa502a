/// <summary>
/// Scene singleton that shows and hides popups.
/// </summary>
public class UIManagerSingleton<T> : SingletonMonoBehaviour<T> where T : UnityEngine.MonoBehaviour
{
	public void ShowPopup(BasePopup popup)
	{
		popup.Show();
	}

	public void HidePopup(BasePopup popup)
	{
		popup.Hide();
	}

	public void TogglePopup(BasePopup popup)
	{
		if(popup.gameObject.activeSelf) {
			popup.Hide();
		} else {
			popup.Show();
		}
	}
}
