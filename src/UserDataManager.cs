using System.IO;
using UnityEngine;

/// <summary>
/// Reads the saved user data on Awake, before any Start uses it, and saves it under
/// Application.persistentDataPath.
/// </summary>
public class UserDataManager : SingletonMonoBehaviour<UserDataManager>
{
	string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "userdata.json"); }
	}

	void Awake()
	{
		UserData saved = File.Exists(FilePath) ? JsonUtility.FromJson<UserData>(File.ReadAllText(FilePath)) : new UserData();
		UserData data = Singleton<UserData>.Instance;
		data.Gem = saved.Gem;
		data.UserDataMission = saved.UserDataMission;
		data.UserItemData = saved.UserItemData;
		data.pTowerData = saved.pTowerData;
	}

	public void WriteMissionData()
	{
		Write();
	}

	public void WriteItemData()
	{
		Write();
	}

	void Write()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(FilePath, JsonUtility.ToJson(Singleton<UserData>.Instance));
	}
}
