/*
 * Passes enemy requests to the generic pool: get by matching id, push back.
 */
namespace Unit.Enemy
{
	public class EnemySpawner : ObjectPool<EnemySpawner, EnemyController>
	{
		public EnemyController GetEnemy(int id)
		{
			return Get(e => e.id == id);
		}

		public void PushEnemy(EnemyController enemy)
		{
			Push(enemy);
		}
	}
}
