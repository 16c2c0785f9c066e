/*
 * Each test builds the game scene with Launch, usually starts a level with Play, then moves it
 * frame by frame through Run scripts such as "hold A 10", "wait 48", "down left" or "click
 * Replay", and through Drop, Park, Rewind and Lose. Results are read from Data, Player, Bullets,
 * Reserve, Now and which named objects are shown. The numbers rest on per-frame rates that the
 * assertions themselves fix: 0.07 of player movement, 0.06 of bullet fall, 0.02 s of game time,
 * and 0.0005 s of reserve refill while time goes on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A run on the field: steering, spawning, rewinding, crashes, gifts and the win conditions.
/// </summary>
public class BattleTests : SceneTest
{
    [Fact]
    public void Steer_KeysMoveThePlayerWithinTheField()
    {
        Launch();
        Play(1);
        Run("hold A 10");
        // Ten held frames at 0.07 each give -0.7; the 4 is the precision in decimal places.
        Assert.Equal(-0.7f, Player.position.x, 4);
        // Another 65 frames would reach -0.7 - 4.55 = -5.25, so the exact -5 shows the position is
        // clamped at the left edge of the field.
        Run("hold A 65");
        Assert.Equal(-5f, Player.position.x);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, TimeStateEnum.GoBack)]
    [InlineData(RuntimePlatform.WindowsPlayer, TimeStateEnum.GoOn)]
    public void DirectionButtons_SteerAndRewindOnMobileOnly(RuntimePlatform platform, TimeStateEnum state)
    {
        Launch();
        Application.platform = platform;
        Play(1);
        // Holding left for these frames moves the player only where the on-screen buttons are
        // active: below 0 on Android, and not at all on Windows.
        Run("down left", "wait 5");
        Assert.Equal(platform == RuntimePlatform.Android, Player.position.x < 0);
        // Left is still held, so pressing right as well makes both buttons held: this rewinds on
        // Android, while on Windows the state stays GoOn.
        Run("down right");
        Assert.Equal(state, Data.TimeState);
    }

    [Fact]
    public void Spawner_FollowsTheTableInterval_BulletsFallFromTheSpawnPoints()
    {
        Launch();
        Play(1);
        // 48 frames is long enough for level 1's spawn interval to produce exactly two bullets.
        Run("wait 48");
        var bullets = Bullets();
        Assert.Equal(2, bullets.Count);
        var first = bullets[0].transform.position;
        Assert.Contains(first.x, new[] { -4f, -2f, 0f, 2f, 4f });
        Assert.InRange(first.y, 4f, 6f);
        Run("wait 10");
        // Ten frames of falling at 0.06 each lower the first bullet by 0.6.
        Assert.Equal(first.y - 0.6f, bullets[0].transform.position.y, 3);
    }

    [Theory]
    [InlineData("Bullet/TargetBullet", 3, 2, -3, -6, 0.06f)]
    [InlineData("Bullet/TargetBullet2", 4, -3, -1, -1, 0.05f)]
    public void BulletKinds_MoveAsTheirClassSays(string path, float x, float y, float dx, float dy, float speed)
    {
        Launch();
        Play(1);
        // The bullet is created directly at a known point, not by the spawner, so its first step
        // can be computed.
        new CreateCommand(new Vector3(x, y), path).Execute();
        var bullet = Bullets().Last().transform;
        Run("wait 1");
        // One frame moves the bullet by speed along the normalised direction. For (3, 2) heading
        // (-3, -6) at 0.06, the unit vector (-0.447, -0.894) gives (2.973, 1.946).
        var expected = new Vector3(x, y) + new Vector3(dx, dy).normalized * speed;
        Assert.Equal(expected.x, bullet.position.x, 4);
        Assert.Equal(expected.y, bullet.position.y, 4);
    }

    [Fact]
    public void Rewind_UndoesMovesAndSpawns_SpendsTheReserve_ThenRefillsGoingOn()
    {
        Launch();
        Play(1);
        // Player x is keyed by tick while moving right, so the position after the rewind can be
        // compared with the one recorded at that same tick.
        var xs = new Dictionary<int, float>();
        Input.Press(KeyCode.D);
        for (int i = 0; i < 40; i++)
        {
            PlayerLoop.RunFrame();
            xs[Tick] = Player.position.x;
        }
        Input.Release(KeyCode.D);
        var bullet = Bullets().Single();
        Assert.Equal(6f, Reserve, 3);

        // Holding left and then right starts the rewind. The down right frame and 29 waits make 30
        // rewinding frames at 0.02 s of reserve each, which spends the 0.6 s, and they also undo
        // the bullet spawned on the way forward.
        Run("down left", "down right", "wait 29");
        Assert.Equal(TimeStateEnum.GoBack, Data.TimeState);
        Assert.Equal(12, Tick);
        Assert.Equal(xs[12], Player.position.x);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.Empty(Bullets());
        Assert.Equal(5.4f, Reserve, 3);

        // Letting go of both returns to GoOn. The 12 frames of up left, up right and ten waits
        // each refill 0.0005 s, 0.006 s in all.
        Run("up left", "up right", "wait 10");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.Equal(5.406f, Reserve, 3);
    }

    [Fact]
    public void Crash_PausesWithTheCautionShown_AndRewindingEscapesIt_TheBgmFollows()
    {
        Launch();
        var bgm = GameScene.Find("SoundManager").GetComponent<AudioSource>();
        Play(1);
        Assert.True(bgm.isPlaying);
        Assert.Equal(1f, bgm.pitch);
        Run("wait 20");
        // The default Drop leads to a crash within two frames, and with reserve left the crash
        // only pauses the run.
        Drop();
        Run("wait 2");
        Assert.Equal(TimeStateEnum.Pause, Data.TimeState);
        Assert.True(On("Caution"));
        Assert.False(bgm.isPlaying);
        // Game time must stand still through the pause, and the crash must not count as a game
        // over.
        float paused = Now;
        Run("wait 20");
        Assert.Equal(paused, Now);
        Assert.Equal(0, Data.GameOverTimes);

        Run("down left", "down right", "wait 5");
        Assert.Equal(TimeStateEnum.GoBack, Data.TimeState);
        Assert.False(On("Caution"));
        Assert.True(Now < paused);
        Assert.True(bgm.isPlaying);
        Assert.Equal(-1f, bgm.pitch);
        Run("up left", "up right");
        Assert.Equal(1f, bgm.pitch);
        // Raising the crash notification directly stops the music even though the run is going on.
        NotifyUserTimeOutAndCrash.defaultInstance.Trigger();
        Assert.False(bgm.isPlaying);
    }

    [Fact]
    public void Crash_WithTheReserveSpent_LosesTheRun_ReplayAndHomeFollow()
    {
        Launch();
        Play(1);
        Lose();
        Assert.Equal(TimeStateEnum.End, Data.TimeState);
        Assert.True(On("SettleNormal"));
        Assert.False(On("SettleEndless"));
        Assert.Equal("Level 01", Text("SettleLevel"));
        Assert.True(On("Lose") && On("Replay"));
        Assert.False(On("Win") || On("NextLevel"));
        Assert.Equal(1, Data.CurrentLevel);

        // Replay restarts the same normal level. Play only starts once the power-up offer is
        // closed, so the run is going on 20 frames later.
        Run("click Replay", "click PowerUpClose", "wait 20");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.False(On("SettleContent"));
        Assert.Equal(1, Win.LevelConfigData.LevelId);
        Assert.True(Win.IsNormal);

        Lose();
        Run("click Home", "wait 20");
        Assert.True(On("LevelPanel"));
    }

    [Fact]
    public void GiftAddPower_AddsTwoAndAHalfSecondsOfReserve_CappedAtTheMaximum()
    {
        Launch();
        Play(1);
        Park();
        // Going 150 frames forward and then 150 back spends 3 s of reserve, which leaves room
        // below the 6 s cap for the first gift's 2.5 s.
        Run("wait 150");
        Rewind(150);
        float reserve = Reserve;
        Drop("Bullet/Gift_AddPower");
        Run("wait 1");
        // The extra 0.0005 is the refill from the one frame waited after the pickup.
        Assert.Equal(reserve + 0.0005f + 2.5f, Reserve, 3);
        Drop("Bullet/Gift_AddPower");
        Run("wait 1");
        // A second 2.5 s would pass 6, so the reserve is clamped at the cap; a picked-up gift
        // leaves no bullet behind.
        Assert.Equal(6f, Reserve);
        Assert.DoesNotContain(Bullets(), b => b is Gift_AddPower);
    }

    [Fact]
    public void GiftGetSmall_HalvesThePlayerForSixSeconds()
    {
        Launch();
        Play(1);
        Park();
        Drop("Bullet/Gift_GetSmall");
        Run("wait 1");
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), Player.localScale);
        // At 0.02 s a frame, 291 frames after the pickup are 5.82 s, so the player is still small;
        // 306 frames are 6.12 s, by which time full size is back.
        Run("wait 290");
        Assert.Equal(0.5f, Player.localScale.x);
        Run("wait 15");
        Assert.Equal(Vector3.one, Player.localScale);
    }

    [Fact]
    public void GiftBulletproof_ShieldGoesOffOnce_SixSecondsAfterTheLatestPickup()
    {
        Launch();
        Play(1);
        Park();
        Drop("Bullet/Gift_Bulletproof");
        Run("wait 1");
        Assert.True(On("Shield"));
        Run("wait 150");
        // The second pickup comes at frame 152 and restarts the six seconds. At frame 442 the
        // shield is still on, although the first pickup's time ran out near frame 301, and it is
        // off by frame 457.
        Drop("Bullet/Gift_Bulletproof");
        Run("wait 1", "wait 290");
        Assert.True(On("Shield"));
        Run("wait 15");
        Assert.False(On("Shield"));
    }

    [Fact]
    public void KillEnemyByItem_ShieldKillsCountUntilTheLevelIsWon_AndTheNextUnlocksInTheList()
    {
        // Launch(4) opens the levels up to 4. With the shield on, each bullet dropped 1.3 above
        // the player is destroyed within five frames instead of pausing the run, and the third
        // such kill wins level 4.
        Launch(4);
        Play(4);
        Drop("Bullet/Gift_Bulletproof");
        Run("wait 1");
        for (int kill = 1; kill <= 3; kill++)
        {
            Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
            Drop(above: 1.3f);
            Run("wait 5");
            Assert.Empty(Bullets());
        }
        Assert.Equal(TimeStateEnum.End, Data.TimeState);
        Assert.True(On("Win") && On("NextLevel"));
        Assert.Equal(5, Data.CurrentLevel);
        // Winning raises the saved current level to 5, which is what lets the list's fifth item be
        // opened afterwards.
        Assert.Equal(5, PlayerPrefs.GetInt("CURRENT_LEVEL_KEY"));
        Run("click Home", "wait 20", "click LevelItem 5", "wait 20");
        Assert.Equal("LEVEL 05", Text("LevelName"));
    }

    [Fact]
    public void Survive_WinsAtTheConditionTime_UnlocksTheNext_NextLevelSelectsIt()
    {
        Launch();
        Play(1);
        // Held through the win: the button lets go when game over hides it.
        Run("down right", "wait 75");
        // These at most 1000 frames, 20 s at 0.02 s each, come after the 75 already run, so the 20
        // s condition is surely reached. The win must then land within 0.03 s of it.
        for (int i = 0; i < 1000 && Data.TimeState != TimeStateEnum.End; i++)
            Run("wait 1");
        Assert.InRange(Now, 20f, 20.03f);
        Assert.True(On("Win") && On("NextLevel"));
        Assert.False(On("Replay"));
        Assert.Equal(2, Data.CurrentLevel);
        Assert.Equal(Now, Data.LeveScore(LevelEnemyCreaterConfigDataEnum.Type01));
        Run("wait 10");
        Assert.Equal(1, Data.GameOverTimes);

        Run("click NextLevel", "wait 20");
        Assert.Equal("LEVEL 02", Text("LevelName"));
        Run("click Start", "click PowerUpClose");
        Assert.Equal(2, Win.LevelConfigData.LevelId);
        Run("down left", "wait 10", "up left");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        Assert.Equal(5f - 11 * Data.PlayerSpeed, Player.position.x, 4);
    }

    [Fact]
    public void UseTimeBackWithEnoughTime_WinsOnceMoreThanTheConditionIsRewound_TheHighScoreShowsItsTime()
    {
        Launch(2);
        Play(2);
        Park();
        // Level 2 is won by rewinding. The 200 forward frames give history to go back through, and
        // 240 rewinding frames at 0.02 s, that is 4.8 s, still fall short. Within 15 more frames
        // the rewound time passes 5 s and the level ends.
        Run("wait 200", "down left", "down right", "wait 240");
        Assert.Equal(TimeStateEnum.GoBack, Data.TimeState);
        Run("wait 15");
        Assert.Equal(TimeStateEnum.End, Data.TimeState);
        Assert.True(On("Win"));
        Assert.InRange(Field.TimeBackTime, 5f, 5.05f);
        Run("click Home", "wait 20", "click LevelItem 2", "wait 20");
        // 27 ticks are 0.54 s, in the level info as saved.
        Assert.Equal("0.54", Text("HighScore"));
    }

    [Fact]
    public void EludeAndSurvive_WonAtTheConditionTimeWithFewerCrashesThanAllowed()
    {
        Launch(3);
        Play(3);
        Park();
        // The crash pauses the run and a 10-frame rewind escapes it. The run then survives to the
        // 30 s condition with one crash, below level 3's limit of fewer than three.
        Drop();
        Run("wait 2");
        Assert.Equal(TimeStateEnum.Pause, Data.TimeState);
        Rewind(10);
        for (int i = 0; i < 2000 && Data.TimeState != TimeStateEnum.End; i++)
            Run("wait 1");
        Assert.InRange(Now, 30f, 30.03f);
        Assert.True(On("Win"));
        Assert.Equal(4, Data.CurrentLevel);
    }

    [Fact]
    public void EludeAndSurvive_TheThirdCrashLosesTheLevel()
    {
        Launch(3);
        Play(3);
        Run("wait 20");
        // After each 10-frame rewind, the next 20 frames end in a crash again. The loop therefore
        // sees Pause, Pause, and then End on the third crash.
        Drop(above: 1.5f);
        for (int crash = 1; crash <= 3; crash++)
        {
            Run("wait 20");
            Assert.Equal(crash < 3 ? TimeStateEnum.Pause : TimeStateEnum.End, Data.TimeState);
            if (crash < 3)
                Rewind(10);
        }
        Assert.True(On("Lose"));
        Assert.Equal(1, Data.GameOverTimes);
    }

    [Fact]
    public void WinConditionManager_EntersTheStateOnGameStart_LeavesItWithItsListenersOnGameOver()
    {
        Launch();
        Run("click Levels", "wait 20", "click LevelItem 1", "wait 20", "click Start");
        // This crash comes before the offer is closed, so it is not counted: closing the offer is
        // what starts the game the win manager waits for. Once the game is over its listeners are
        // gone, so the third trigger counts nothing.
        NotifyUserTimeOutAndCrash.defaultInstance.Trigger();
        Assert.Equal(0, Data.GameOverTimes);

        Run("click PowerUpClose");
        NotifyUserTimeOutAndCrash.defaultInstance.Trigger();
        Assert.Equal(1, Data.GameOverTimes);
        Assert.True(On("Lose"));

        NotifyUserTimeOutAndCrash.defaultInstance.Trigger();
        Assert.Equal(1, Data.GameOverTimes);
    }

    [Fact]
    public void SceneUnloaded_TheWinManagerAndTheCautionHearNoMoreEvents()
    {
        Launch();
        Play(1);
        GameObject caution = GameScene.Find("Caution");
        // Reset ends the scene. The events raised after it, from level start through crash and
        // pause, must reach neither the win manager, which would count a game over, nor the
        // caution, which would show.
        PlayerLoop.Reset();

        NotifyStartLevel start = NotifyStartLevel.Build();
        start.Normal = true;
        start.LevelData = Data.LevelConfig.Data[0];
        start.Trigger();
        NotifyGameStart.defaultInstance.Trigger();
        NotifyUserTimeOutAndCrash.defaultInstance.Trigger();
        NotifyGamePause.defaultInstance.Trigger();
        Assert.Equal(0, Data.GameOverTimes);
        Assert.False(caution.activeSelf);
    }

    [Fact]
    public void Endless_RunsARandomLevelAsEndless_KeepsOnlyAHigherBestScore()
    {
        Launch();
        // Endless starts straight from the menu with a randomly drawn level set to the Endless win
        // condition.
        Run("click Endless", "click PowerUpClose");
        Assert.Equal(WinTypeEnum.Endless, Win.LevelConfigData.WinCondition);
        Assert.False(Win.IsNormal);
        Lose();
        // Losing saves the run's time as the best score, both in Data and in PlayerPrefs.
        float best = Data.BestScore;
        Assert.Equal(Now, best);
        Assert.Equal(best, PlayerPrefs.GetFloat("BEST_SCORE_KEY"));
        Assert.True(On("SettleEndless"));
        Assert.False(On("SettleNormal"));
        Assert.Equal(best.ToString("0.00"), Text("BestScore"));

        Run("click ReplayEndless", "click PowerUpClose", "wait 20");
        Assert.Equal(TimeStateEnum.GoOn, Data.TimeState);
        // Crashing right after the replay gives a shorter time, so the saved best and its
        // two-decimal text stay as they were.
        NotifyUserTimeOutAndCrash.defaultInstance.Trigger();
        Assert.True(On("SettleEndless"));
        Assert.Equal(best, Data.BestScore);
        Assert.Equal(best.ToString("0.00"), Text("BestScore"));
    }
}
