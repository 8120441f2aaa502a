/*
 * Passes explosion requests to the generic pool: get one by matching id, push one back.
 */
namespace Unit.Explosion
{
	public class ExplosionSpawner : ObjectPool<ExplosionSpawner, BaseExplosion>
	{
		public BaseExplosion GetExplosion(int id)
		{
			return Get(e => e.id == id);
		}

		public void PushExplosion(BaseExplosion explosion)
		{
			Push(explosion);
		}
	}
}
