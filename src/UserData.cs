using System.Linq;

/// <summary>
/// What the player keeps between matches. The initial values are a new player's: mission 0 open,
/// the rest locked.
/// </summary>
public class UserData
{
	public int Gem = 100;
	public UserDataMission UserDataMission = new UserDataMission();
	public UserItemData UserItemData = new UserItemData();
	/// <summary>
	/// Towers owned, at id*2 + branch - 1.
	/// </summary>
	public bool[] pTowerData = { true, false, false, false, false, false, false, false };

	public void SetMissionState(int id, MissionState state)
	{
		UserDataMission.Data[id] = state;
	}
}

public class UserDataMission
{
	public MissionState[] Data = Enumerable.Range(0, 20).Select(i => i == 0 ? MissionState.Zero : MissionState.Lock).ToArray();
}

public class UserItemData
{
	public int[] quantityOfItem = { 1, 1, 1, 1, 1 };
}
