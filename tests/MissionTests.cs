/*
 * Plays whole missions through the HUD command text and checks waves, health, gold, gems, the end
 * board, scene changes and saved mission data. Some tests write GameData or GameplayManager fields
 * directly to reach a case quickly.
 */
using Constant;
using Gameplay;
using Gameplay.Map;
using Unit.Enemy;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// GameData is read and written directly for values that the HUD text does not show.
    /// </summary>
    static GameData Data => Singleton<GameData>.Instance;

    [Fact]
    public void PauseShowsTheOptionPopupAndStopsTime()
    {
        Game game = Play.Start();
        Assert.Contains("shown: option", game.Run("pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("option", game.Run("pause"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StartShowsTheMissionAndPublishesTheMap()
    {
        string hud = Play.Start().Hud();
        // Mission index 0 shows as Mission 1, with 2 waves, 10 health, 100 gold and 100 gems.
        Assert.StartsWith("Mission 1 | Wave 0/2 | health 10 | gold 100 | gems 100", hud);
        Assert.Single(Object.FindObjectsOfType<MapController>());
        Assert.Equal(2, Data.NumberOfLine);
        // The second line's second point is read from the published map data.
        Assert.Equal(new Vector3(3, 2), Data.linePoints[1][1]);
    }

    [Fact]
    public void WavesSpawnAndTheEarlyStartPaysTheBonusLeft()
    {
        Game game = Play.Start();
        Assert.Contains("Wave 1/2", game.Run("startwave"));
        game.Run("wait 0.5");
        Assert.Equal(1, Data.NumberOfEnemyActive);
        // 3.9 seconds after the wave starts, the early-start button is still hidden.
        Assert.DoesNotContain("startwave", game.Do("wait 1", "wait 2.4"));
        Assert.Contains("startwave", game.Run("wait 0.2"));
        // Health has fallen from 10 to 8, and the early start of wave 2 leaves gold at 103.
        Assert.Contains("Wave 2/2 | health 8 | gold 103", game.Do("wait 2", "startwave"));
    }

    [Fact]
    public void AnEarlyStartCancelsTheCountdownItCut()
    {
        Game game = Play.Start(4);
        // The final assertion expects Wave 2/3 after a further 16.4 seconds, so the countdown that
        // the early start cut must not start a wave.
        Data.TimeAutoNextWave = 20000;
        Assert.Contains("Wave 2/3", game.Do("startwave", "wait 6.1", "startwave"));
        Assert.Contains("Wave 2/3 | health 8 | gold 196 | gems 100 | scene Gameplay\nshown: startwave", game.Run("wait 16.4"));
    }

    [Fact]
    public void LeaksToZeroHealthShowTheDefeatBoardOnce()
    {
        Game game = Play.Start(1);
        // The current interstitial count is kept so the test checks only the increase, and stops
        // counts music-stop events.
        int ads = ManagerAdsInGame.controls.interstitialsAsked, stops = 0;
        ApplicationEvent.BackgroundMusic.Stop.AddListener(() => stops++);
        // Earned gems are set first, so the lose board shows 5 and the user total becomes 100 + 5
        // = 105.
        GameplayManager.Instance.gemEarned = 5;
        Assert.Contains("health 0 | gold 120 | gems 105", game.Do("startwave", "wait 4.5"));
        Assert.Contains("board: lose stars 0 gems 5", game.Hud());
        Assert.Equal((0f, ads + 1, 1), (Time.timeScale, ManagerAdsInGame.controls.interstitialsAsked, stops));

        Data.CurrentHealth = 1;
        // A further leak after defeat must not ask for a second interstitial or add gems again.
        GameplayManager.Instance.OnEnemyCompletedMission();
        Assert.Equal((ads + 1, 105), (ManagerAdsInGame.controls.interstitialsAsked, Singleton<UserData>.Instance.Gem));
    }

    [Fact]
    public void TheLastWaveWinsWithStarsThatAreSavedAndReadBack()
    {
        Game game = Play.Start();
        Assert.DoesNotContain("board", game.Do("startwave", "wait 12.5"));
        Assert.Equal(1, Data.NumberOfEnemyActive);
        Assert.Contains("health 6", game.Run("wait 1"));
        // The win board first shows 1 star and empty gem text, and 1.2 seconds later it shows 2
        // stars and 0 gems.
        Assert.Contains("board: win stars 1 gems \n", game.Hud());
        Assert.Contains("board: win stars 2 gems 0", game.Run("wait 1.2"));
        Assert.Contains("\"Data\":[2,0,4", Play.SaveFile);
        // A new Game reads the saved file back, and mission 1 stays at MissionState.Zero.
        new Game();
        Assert.Equal(MissionState.Zero, Singleton<UserData>.Instance.UserDataMission.Data[1]);
    }

    [Theory]
    [InlineData(6, 5, 3)]
    [InlineData(8, 7, 1)]
    public void StarsFollowTheRatesWithBoundsIncluded(int rate3Star, int rate2Star, int stars)
    {
        Game game = Play.Start();
        (Data.rate3Star, Data.rate2Star) = (rate3Star, rate2Star);
        // Health ends at 6 here. With rates 6 and 5, 6 reaches the 3-star bound, so it counts as 3
        // stars. With rates 8 and 7, 6 is below both, so it counts as 1 star.
        Assert.Contains($"board: win stars {stars}", game.Do("startwave", "wait 16"));
    }

    [Fact]
    public void HomeAsksFirstThenLeavesForTheWorldMap()
    {
        Game game = Play.Start();
        Assert.Contains("shown: option quit", game.Do("pause", "home"));
        Assert.DoesNotContain("quit", game.Run("quitcancel"));
        game.Do("home", "quitaccept", "wait 1.1");
        // Leaving loads the world map with time running again and the scene effect closed.
        Assert.Equal((SceneName.WorldMap, 1f, "close"), (SceneManager.GetActiveScene().name, Time.timeScale, ChangeSceneEffect.Instance.myAnim.state));
    }

    [Fact]
    public void RestartAsksFirstThenPutsTheMissionBackToItsStart()
    {
        Game game = Play.Start();
        Assert.Contains("shown: option restartpopup", game.Do("startwave", "wait 3.5", "pause", "restart"));
        Assert.DoesNotContain("restartpopup", game.Run("restartcancel"));
        string hud = game.Do("restart", "restartaccept", "wait 1.1");
        Assert.StartsWith("Mission 1 | Wave 0/2 | health 10 | gold 100 | gems 100 | scene Gameplay\nshown: startwave\n", hud);
        // No enemy is left active after the restart, and the next start counts from Wave 1 again.
        Assert.Empty(Object.FindObjectsOfType<EnemyController>());
        Assert.Contains("Wave 1/2", game.Run("startwave"));
    }

    [Fact]
    public void TheEndBoardRatesAndGoesToTheNextMissionUpToTheLast()
    {
        Game game = Play.Start();
        game.Do("startwave", "wait 15", "rate");
        Assert.Equal(Link.Rate, Application.openedURL);
        // Next loads mission index 1, which has 1 wave, 3 health and 120 gold, and replaces the
        // old map.
        Assert.StartsWith("Mission 2 | Wave 0/1 | health 3 | gold 120 | gems 100 | scene Gameplay\nshown: startwave\n", game.Do("next", "wait 1.1"));
        Assert.Single(Object.FindObjectsOfType<MapController>());

        game.board.Show();
        Data.MapId = 9;
        // With MapId at 9, next keeps the board shown and leaves MapId unchanged.
        Assert.Contains("board", game.Do("next", "wait 1.1"));
        Assert.Equal(9, Data.MapId);
    }
}
