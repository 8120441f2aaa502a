using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace Unit.Enemy
{
	/// <summary>
	/// Walks one of GameData's lines at its speed on scaled time. At the line's end it leaks: the
	/// mission loses health and the enemy goes back to its pool.
	/// </summary>
	public class EnemyController : MonoBehaviour
	{
		public int id;
		public float speed = 1;
		static int spawned;
		List<Vector3> line;
		int nextNode;

		/// <summary>
		/// Puts it at the start of a line, taking the lines in turn, and counts it active.
		/// </summary>
		public void Init()
		{
			line = Singleton<GameData>.Instance.linePoints[spawned++ % Singleton<GameData>.Instance.NumberOfLine];
			transform.position = line[0];
			nextNode = 1;
			Singleton<GameData>.Instance.NumberOfEnemyActive++;
		}

		void Update()
		{
			if(line == null) {
				return;
			}
			transform.position = Vector3.MoveTowards(transform.position, line[nextNode], speed * Time.deltaTime);
			if(transform.position == line[nextNode] && ++nextNode == line.Count) {
				line = null;
				SingletonMonoBehaviour<GameplayManager>.Instance.OnEnemyCompletedMission();
				Singleton<GameData>.Instance.NumberOfEnemyActive--;
				EnemySpawner.Instance.PushEnemy(this);
			}
		}
	}
}
