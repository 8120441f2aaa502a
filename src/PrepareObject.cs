/*
 * Warms the spawners at scene load. For each listed tower, enemy, bullet, explosion and item, it
 * takes one object from the matching spawner and pushes it straight back, then opens the cloud
 * transition.
 */
using UnityEngine;

public class PrepareObject : SingletonMonoBehaviour<PrepareObject>
{
    public Unit.Tower.BaseTower[] AllTower;
    public Unit.Enemy.EnemyController[] AllEnemy;
    public Unit.Bullet.BaseBullet[] AllBullet;
    public Unit.Explosion.BaseExplosion[] AllExplosion;
    public Unit.Item.BaseItem[] AllItem;

    public GameObject range;
    void Awake()
    {
        for (int i = 0; i < AllTower.Length; i++)
        {
            // Towers are looked up by id, level and branch, so each variant needs its own entry in
            // AllTower.
            Unit.Tower.BaseTower t = Gameplay.Spawners.TowerSpawner.Instance.GetTower(AllTower[i].id, AllTower[i].level, AllTower[i].branch);
            Gameplay.Spawners.TowerSpawner.Instance.PushTower(t);
        }

        for (int i = 0; i < AllEnemy.Length; i++)
        {
            Unit.Enemy.EnemyController t = Unit.Enemy.EnemySpawner.Instance.GetEnemy(AllEnemy[i].id);
            Unit.Enemy.EnemySpawner.Instance.PushEnemy(t);
        }

        for (int i = 0; i < AllBullet.Length; i++)
        {
            Unit.Bullet.BaseBullet t = BulletSpawner.Instance.GetBullet(AllBullet[i].id);
            BulletSpawner.Instance.PushBullet(t);
        }

        for (int i = 0; i < AllExplosion.Length; i++)
        {
            Unit.Explosion.BaseExplosion t = Unit.Explosion.ExplosionSpawner.Instance.GetExplosion(AllExplosion[i].id);
            Unit.Explosion.ExplosionSpawner.Instance.PushExplosion(t);
        }

        // Stops every coroutine tagged "explode" once all listed explosions are back in their
        // spawner.
        MovementEffects.Timing.KillCoroutines("explode");

        for (int i = 0; i < AllItem.Length; i++)
        {
            Unit.Item.BaseItem t = ItemSpawner.Instance.GetItem(AllItem[i].id);
            ItemSpawner.Instance.PushItem(t);
        }

        // The transition opens only after every spawner step above has run in this Awake.
        ChangeSceneEffect.Instance.OpenCloud();
    }
    
    
}
