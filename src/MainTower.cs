using Unit.Tower;

/// <summary>
/// The tower on the main tower point. It works by one of its functions at a time.
/// </summary>
public class MainTower : BaseTower
{
	public string[] functionName;
	public int currentFunction;

	/// <summary>
	/// Shows the function buttons on the panel, the current one selected.
	/// </summary>
	public void ShowOption(TowerOption option)
	{
		option.isMainAction = true;
		option.HideButtons();
		foreach(MainTowerFunction function in option.functions) {
			function.isSelected = function.id == currentFunction;
			function.gameObject.SetActive(true);
			if(function.isSelected) {
				function.icon.sprite = function.SelectedImage;
			}
		}
	}
}
