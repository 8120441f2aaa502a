/*
 * Presses tower points through HUD commands and checks the panel text, gold, build timing,
 * upgrades, sales, notices and range wording. A panel entry reads name:cost:state, and a first
 * press of an entry only describes it, while a second press acts.
 */
using Gameplay;
using Unit.Tower;
using UnityEngine;
using Xunit;

public class TowerTests
{
    [Fact]
    public void AnEmptyPointBuildsOnTheSecondPress()
    {
        Game game = Play.Start();
        Assert.Contains("panel: build1:50:origin build2:70:origin", game.Run("point"));
        Assert.Contains("gold 100", game.Run("build1"));
        // The first press shows the description and spends no gold.
        Assert.Contains("description: <color=green><b>Archer</b></color>", game.Hud());
        string hud = game.Do("build1", "point");
        Assert.Contains("gold 50", hud);
        Assert.Contains("point: Archer level 1 building", hud);
        // The second press spends 50, starts a build that takes about a second, and closes the
        // panel.
        Assert.DoesNotContain("panel", hud);
        Assert.Contains("point: Archer level 1\n", game.Run("wait 1.1"));
    }

    [Fact]
    public void ABuiltTowerUpgradesAndSells()
    {
        Game game = Play.Start();
        // A level 1 Archer bought for 50 offers an upgrade for 40 and a sale for 25.
        Assert.Contains("panel: upgrade:40:origin sell:25:origin", game.Do("point", "build1", "build1", "wait 1.1", "point"));
        // An upgrade costs 40, so 50 - 40 = 10.
        Assert.Contains("gold 10", game.Do("upgrade", "upgrade", "wait 1.1"));
        Assert.Contains("point: Archer level 2", game.Hud());
        // Selling the upgraded tower raises gold from 10 to 30, so it returns 20.
        Assert.Contains("gold 30", game.Do("point", "sell", "sell"));
        Assert.Contains("point: empty", game.Hud());
    }

    [Fact]
    public void ShortGoldAndALockShowTheirNotices()
    {
        Game game = Play.Start();
        // After the 50-gold build, only 50 is left, which is short of main1's 100.
        Assert.Contains("main1:100:notEnough", game.Do("point", "build1", "build1", "wait 1.1", "mainpoint"));
        Assert.Contains("description: Not enough gold", game.Run("main1"));
        // At level 2 the next upgrade is locked with a cost of 0.
        Assert.Contains("panel: upgrade:0:lock", game.Do("point", "upgrade", "upgrade", "wait 1.1", "point"));
        Assert.Contains("description: Locked", game.Run("upgrade"));
    }

    [Fact]
    public void TheGoldCheckLetsAnEqualCostThroughAndAShortPressConfirmsNothing()
    {
        Game game = Play.Start();
        game.Run("point");
        Singleton<GameData>.Instance.Gold = 50;
        // With exactly 50, build1 at 50 stays available while build2 at 70 is short.
        Assert.Contains("panel: build1:50:origin build2:70:notEnough", game.Do("wait 0.1", "build2"));
        Singleton<GameData>.Instance.Gold = 70;
        // Gold equal to the cost passes the check, and a single press only reaches confirm, so the
        // point stays empty.
        Assert.Contains("build2:70:confirm", game.Do("wait 0.1", "build2"));
        Assert.Contains("point: empty", game.Hud());
    }

    [Fact]
    public void TheMainPointBuildsAnOwnedChoiceAndChangesItsFunction()
    {
        Game game = Play.Start();
        Assert.Contains("panel: main1:100:origin main2:150:lock", game.Run("mainpoint"));
        // A locked main choice opens the tower shop instead.
        Assert.Contains("shoppopup towershop", game.Run("main2"));
        Assert.Contains("description: <color=green><b>Castle</b></color> medium 0s", game.Do("closeshop", "main1"));
        Assert.EndsWith("mainpoint: Castle level 1", game.Do("main1", "wait 1.1"));
        // Once built, the main point shows its range and the selected function in place of build
        // choices.
        Assert.Contains("panel: range 3 function0:selected function1:origin", game.Run("mainpoint"));
        Assert.Contains("function1:confirm\ndescription: Fire", game.Run("function1"));
        // The second press of function1 selects it and clears function0.
        Assert.Contains("function0:origin function1:selected", game.Run("function1"));
    }

    [Fact]
    public void RangeAndSlowReadTheSameInTheDescriptionAndTheUnitInfo()
    {
        Game game = Play.Start();
        Assert.Contains("Archer</b></color> short 1s", game.Do("point", "build1"));
        Assert.Contains("Liquid</b></color> long 2s", game.Run("build2"));
        UnitInfomationController info = UIManager.Instance.unitInfomation;
        // Ranges of 2 and 4 read short and medium, and 4.01 reads long, so 4 is still medium.
        Assert.Equal(("short", "medium", "long"), (info.GetRange(2), info.GetRange(4), info.GetRange(4.01f)));
        // ActionDescription gives the same medium for 4, and the Archer has a 1-second slow while
        // the main tower has 0.
        Assert.Equal(("medium", 1f, 0f), (ActionDescription.Instance.GetRange(4), info.GetSlowTime(Object.FindObjectsOfType<ArcherTower>(true)[0]), info.GetSlowTime(Object.FindObjectsOfType<MainTower>(true)[0])));
    }

    [Fact]
    public void RestartEmptiesBuiltPointsAndStopsBuildsUnderWay()
    {
        Game game = Play.Start();
        // The final upgrade press starts a build that is still under way when the restart happens.
        game.Do("point", "build1", "build1", "wait 1.1", "point", "upgrade", "upgrade");
        string hud = game.Do("pause", "restart", "restartaccept", "wait 1.1");
        Assert.Contains("point: empty", hud);
        // The point offers the build choices again.
        Assert.Contains("panel: build1:50:origin", game.Run("point"));
    }
}
