/*
 * Loads the mission list from a JSON text asset, picks one mission by index and copies its fields
 * into the GameData singleton. Waves become per-wave enemy lists and set TotalWave. ResetMission
 * then restarts the counters from the new totals, and ReadMissionDataDone is invoked only after
 * that.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gameplay.Data
{
	/// <summary>
	/// Reads a mission from Resources/Data/Mission into GameData.
	/// </summary>
	public static class ReadMapData
	{
		public static void ReadMapByID(int id)
		{
			// An id outside the missions array throws before anything is copied.
			MissionData mission = JsonUtility.FromJson<MissionList>(Resources.Load<TextAsset>("Data/Mission").text).missions[id];
			GameData data = Singleton<GameData>.Instance;
			data.TotalHealth = mission.health;
			data.StartGold = mission.gold;
			data.rate3Star = mission.rate3Star;
			data.rate2Star = mission.rate2Star;
			data.TimeAutoNextWave = mission.timeAutoNextWave;
			data.TimeShowButtonNextWave = mission.timeShowButtonNextWave;
			data.itemLock = mission.itemLock;
			data.listEnemy = mission.waves.Select(w => w.enemies).ToList();
			data.TotalWave = mission.waves.Length;
			data.ResetMission();
			ApplicationEvent.ReadData.ReadMissionDataDone.Invoke();
		}

		class MissionList
		{
			public MissionData[] missions;
		}

		class MissionData
		{
			public int health;
			public int gold;
			public int rate3Star;
			public int rate2Star;
			public int timeAutoNextWave;
			public int timeShowButtonNextWave;
			public bool[] itemLock;
			public Wave[] waves;
		}

		class Wave
		{
			public List<EnemyStartInfo> enemies;
		}
	}
}
