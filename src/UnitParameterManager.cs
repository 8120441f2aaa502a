using UnityEngine;

/// <summary>
/// Unit parameters read from Resources/Data.
/// </summary>
public class UnitParameterManager : SingletonMonoBehaviour<UnitParameterManager>
{
	public MainTowerParameter[] mainTower;

	/// <summary>
	/// The main tower choices and their costs.
	/// </summary>
	public void ReadMainTowerData()
	{
		mainTower = JsonUtility.FromJson<MainTowerList>(Resources.Load<TextAsset>("Data/MainTower").text).mainTower;
		ApplicationEvent.ReadData.ReadTowerParameterDone.Invoke();
	}

	class MainTowerList
	{
		public MainTowerParameter[] mainTower;
	}
}

public class MainTowerParameter
{
	public int id;
	public int branch;
	public int cost;
}
