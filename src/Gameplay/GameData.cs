using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
	using Data;

	/// <summary>
	/// The mission being played: its data as read by ReadMapData, its paths as MapController
	/// publishes them, and the counters of the attempt under way.
	/// </summary>
	public class GameData : Singleton<GameData>
	{
		public int MapId;
		public int Gold;
		public int StartGold;
		public int CurrentWave;
		public int TotalWave;
		public int CurrentHealth;
		public int TotalHealth;
		public int rate3Star;
		public int rate2Star;
		public int NumberOfEnemyActive;
		public bool IsGameOver;
		public bool IsGamePaused;
		/// <summary>
		/// Milliseconds after the last enemy of a wave spawns.
		/// </summary>
		public int TimeAutoNextWave;
		public int TimeShowButtonNextWave;
		public bool[] itemLock = new bool[5];
		public int NumberOfLine;
		public Dictionary<int, List<Vector3>> linePoints = new Dictionary<int, List<Vector3>>();
		public List<List<EnemyStartInfo>> listEnemy = new List<List<EnemyStartInfo>>();

		public void InsertLinePoint(int line, List<Vector3> points)
		{
			linePoints[line] = points;
		}

		public List<EnemyStartInfo> GetListEnemyStartInfoByWave(int wave)
		{
			return listEnemy[wave];
		}

		public void ClearListEnemy()
		{
			listEnemy.Clear();
		}

		/// <summary>
		/// Back to the mission's start. CurrentWave is -1 so that the first StartWave makes it 0.
		/// </summary>
		public void ResetMission()
		{
			CurrentHealth = TotalHealth;
			Gold = StartGold;
			CurrentWave = -1;
			NumberOfEnemyActive = 0;
			IsGameOver = false;
			IsGamePaused = false;
		}
	}
}
