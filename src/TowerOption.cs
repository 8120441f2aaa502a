using Gameplay;
using Gameplay.Map;
using Gameplay.Spawners;
using Message;
using Unit.Tower;
using UnityEngine;

/// <summary>
/// The panel at a tower point: build, upgrade and sell on a normal point, the main tower choices
/// and functions on the main one. Costs and refunds go through ChangeGoldMessage.
/// </summary>
public class TowerOption : MonoBehaviour
{
	/// <summary>
	/// buttons holds one button per action, in this order.
	/// </summary>
	public enum ButtonAction { BUILD1, BUILD2, UPGRADE, SELL, MAIN1, MAIN2 }

	public static TowerOption instance;
	public TowerPointController tpc;
	public bool isMainAction;
	/// <summary>
	/// What BUILD1 and BUILD2 build.
	/// </summary>
	public BaseTower[] towers;
	public TowerButton[] buttons;
	public MainTowerFunction[] functions;

	void Awake()
	{
		instance = this;
		gameObject.SetActive(false);
	}

	public void CallTowerOption(TowerPointController point)
	{
		tpc = point;
		isMainAction = false;
		HideButtons();
		if(!point.tower) {
			for(int i = 0; i < towers.Length; i++) {
				ShowButton(ButtonAction.BUILD1 + i, towers[i].price, false);
			}
		} else {
			BaseTower next = Target(ButtonAction.UPGRADE);
			ShowButton(ButtonAction.UPGRADE, next ? next.price : 0, !next);
			ShowButton(ButtonAction.SELL, Refund(), false);
		}
	}

	/// <summary>
	/// A choice is locked unless the player owns that tower.
	/// </summary>
	public void CallMainTowerOption(TowerPointController point)
	{
		tpc = point;
		isMainAction = true;
		HideButtons();
		MainTowerParameter[] choices = SingletonMonoBehaviour<UnitParameterManager>.Instance.mainTower;
		for(int i = 0; i < choices.Length; i++) {
			bool owned = Singleton<UserData>.Instance.pTowerData[choices[i].id * 2 + choices[i].branch - 1];
			ShowButton(ButtonAction.MAIN1 + i, choices[i].cost, !owned);
		}
	}

	public void HideButtons()
	{
		foreach(TowerButton button in buttons) {
			button.gameObject.SetActive(false);
		}
		foreach(MainTowerFunction function in functions) {
			function.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Cost and lock are set before the button shows, since its OnEnable reads them.
	/// </summary>
	void ShowButton(ButtonAction action, int cost, bool locked)
	{
		TowerButton button = buttons[(int)action];
		button.isLock = locked;
		button.SetCost(cost);
		button.gameObject.SetActive(true);
	}

	BaseTower Target(ButtonAction action)
	{
		if(action == ButtonAction.UPGRADE) {
			return TowerSpawner.Instance.GetPrefab(tpc.tower.id, tpc.tower.level + 1, tpc.tower.branch);
		}
		if(action >= ButtonAction.MAIN1) {
			MainTowerParameter choice = MainChoice(action);
			return TowerSpawner.Instance.GetPrefab(choice.id, 1, choice.branch);
		}
		return towers[(int)action];
	}

	MainTowerParameter MainChoice(ButtonAction action)
	{
		return SingletonMonoBehaviour<UnitParameterManager>.Instance.mainTower[action - ButtonAction.MAIN1];
	}

	int Refund()
	{
		return tpc.tower.price / 2;
	}

	public void SelectAction(ButtonAction action)
	{
		if(action == ButtonAction.SELL) {
			ActionDescription.Instance.ShowTitle("Sell for " + Refund());
		} else {
			ActionDescription.Instance.ShowTower(Target(action));
		}
	}

	public void MakeAction(ButtonAction action)
	{
		if(action == ButtonAction.SELL) {
			ChangeGold(Refund());
			TowerSpawner.Instance.PushTower(tpc.tower);
			tpc.Reset2();
		} else {
			BaseTower target = Target(action);
			ChangeGold(-target.price);
			if(tpc.tower) {
				TowerSpawner.Instance.PushTower(tpc.tower);
			}
			tpc.Build(target.id, target.level, target.branch);
		}
		Close();
	}

	public void SelectMainAction(ButtonAction action)
	{
		ActionDescription.Instance.ShowTower(Target(action));
	}

	public void MakeMainAction(ButtonAction action)
	{
		MainTowerParameter choice = MainChoice(action);
		ChangeGold(-choice.cost);
		tpc.Build(choice.id, 1, choice.branch);
		Close();
	}

	public void OnSelectMainTowerFunction(int id)
	{
		ActionDescription.Instance.ShowTitle(((MainTower)tpc.tower).functionName[id]);
	}

	public void ChangeMainTowerFunction(int id)
	{
		((MainTower)tpc.tower).currentFunction = id;
		((MainTower)tpc.tower).ShowOption(this);
	}

	public void ShowNotEnoughGoldNotification()
	{
		ActionDescription.Instance.ShowTitle("Not enough gold");
	}

	public void ShowLockNotification()
	{
		ActionDescription.Instance.ShowTitle("Locked");
	}

	/// <summary>
	/// Opens the panel again for the same point, after the shop may have unlocked a choice.
	/// </summary>
	public void Reload()
	{
		tpc.OnMouseClick();
	}

	void ChangeGold(int gold)
	{
		SingletonMonoBehaviour<MessageManager>.Instance.Send(new ChangeGoldMessage(gold));
	}

	void Close()
	{
		gameObject.SetActive(false);
		ActionDescription.Instance.Hide();
		if(tpc.range) {
			tpc.range.SetActive(false);
		}
	}
}
