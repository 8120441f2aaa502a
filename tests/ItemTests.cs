/*
 * Drives a fresh Game through text commands and checks the HUD text it returns, the pooled unit
 * objects and the saved file for the item bar. Each test starts from its own save folder through
 * Play.Start, so item quantities begin at one.
 */
using System.Linq;
using Unit.Bullet;
using Unit.Enemy;
using Unit.Explosion;
using Unit.Item;
using Unit.Tower;
using UnityEngine;
using Xunit;

public class ItemTests
{
    [Fact]
    public void PrepareObjectFillsEveryPoolAndOpensTheCloud()
    {
        Play.Start();
        // Passing true also counts inactive objects, so these are the pool sizes: 5 towers, 2
        // enemies, 1 bullet, 1 explosion and 5 items.
        Assert.Equal((5, 2, 1, 1, 5), (Object.FindObjectsOfType<BaseTower>(true).Length, Object.FindObjectsOfType<EnemyController>(true).Length,
            Object.FindObjectsOfType<BaseBullet>(true).Length, Object.FindObjectsOfType<BaseExplosion>(true).Length, Object.FindObjectsOfType<BaseItem>(true).Length));
        // Without the true argument only active objects are found, so every pooled explosion must
        // still be inactive after start.
        Assert.Empty(Object.FindObjectsOfType<MonoBehaviour>().OfType<BaseExplosion>());
        Assert.Equal("open", ChangeSceneEffect.Instance.myAnim.state);
    }

    [Fact]
    public void TheMoreItemButtonTogglesTheItemPopup()
    {
        Game game = Play.Start();
        Assert.Contains("shown: moreitems", game.Run("moreitem"));
        // The same command a second time hides the popup again.
        Assert.DoesNotContain("moreitems", game.Run("moreitem"));
    }

    [Fact]
    public void AnItemIsPlacedWhereItIsDroppedAndUsedUp()
    {
        Game game = Play.Start();
        // Items 3 and 4 show as locked, and selecting an item switches the camera to TARGET and
        // shows the cover.
        Assert.Contains("items: 1 1 1 locked locked | camera TARGET | cover", game.Do("moreitem", "item0"));
        Assert.Contains("Item0 at (2, 2, 0)\n", game.Do("down 1 1", "drag 2 2"));
        // Releasing uses one item0, so its count goes from 1 to 0 and the camera returns to FREE.
        Assert.Contains("items: 0 1 1 locked locked | camera FREE\nItem0 at (2, 2, 0) working", game.Run("up"));
        // The locked slots still save a quantity of 1 each.
        Assert.Contains("\"quantityOfItem\":[0,1,1,1,1]", Play.SaveFile);
        // After 3.1 seconds the placed item no longer appears in the HUD.
        Assert.DoesNotContain("Item0", game.Run("wait 3.1"));
    }

    [Fact]
    public void AnItemButtonDeselectsIgnoresALockAndSendsAnEmptyItemToTheShop()
    {
        Game game = Play.Start();
        Assert.Contains("camera FREE\n", game.Do("moreitem", "item1", "item1"));
        Assert.Contains("camera FREE\n", game.Run("item3"));
        // Emptying slot 2 directly in user data makes its button open the item shop instead of
        // selecting it.
        Singleton<UserData>.Instance.UserItemData.quantityOfItem[2] = 0;
        Assert.Contains("shoppopup itemshop", game.Run("item2"));
    }

    [Fact]
    public void RestartReturnsEveryUnitToItsPoolAndReloadsTheItemBar()
    {
        Game game = Play.Start();
        game.Do("point", "build1", "build1", "startwave", "wait 1.2", "moreitem", "item0", "down 1 1", "up");
        // A bullet and an explosion are taken from their pools so the restart also has active ones
        // of these kinds to return.
        BulletSpawner.Instance.GetBullet(0);
        ExplosionSpawner.Instance.GetExplosion(0);
        string hud = game.Do("pause", "restart", "restartaccept", "wait 1.1");
        Assert.Empty(Object.FindObjectsOfType<MonoBehaviour>().Where(b => b is BaseTower || b is EnemyController || b is BaseBullet || b is BaseExplosion || b is BaseItem));
        Assert.Contains("point: empty", hud);
        // Restart does not give back the used item0, so its count stays 0.
        Assert.Contains("items: 0 1 1 locked locked", game.Run("moreitem"));
    }
}
