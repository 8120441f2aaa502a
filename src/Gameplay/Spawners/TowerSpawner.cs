using System;
using Unit.Tower;

namespace Gameplay.Spawners
{
	public class TowerSpawner : ObjectPool<TowerSpawner, BaseTower>
	{
		public BaseTower GetTower(int id, int level, int branch)
		{
			return Get(Match(id, level, branch));
		}

		public void PushTower(BaseTower tower)
		{
			Push(tower);
		}

		/// <summary>
		/// The prefab of that tower, or null where there is none, such as past the last level.
		/// </summary>
		public BaseTower GetPrefab(int id, int level, int branch)
		{
			return Array.Find(prefabs, Match(id, level, branch));
		}

		static Predicate<BaseTower> Match(int id, int level, int branch)
		{
			return t => t.id == id && t.level == level && t.branch == branch;
		}
	}
}
