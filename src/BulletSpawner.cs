/*
 * Pools bullets, reusing a free one or instantiating by id.
 */
using Unit.Bullet;

public class BulletSpawner : ObjectPool<BulletSpawner, BaseBullet>
{
	public BaseBullet GetBullet(int id)
	{
		return Get(b => b.id == id);
	}

	public void PushBullet(BaseBullet bullet)
	{
		Push(bullet);
	}
}
