/*
 * Holds player progress and run state in a singleton whose constructor loads each saved value or
 * writes its default. Permanent upgrades through the Set methods add to a stat and save it at
 * once. Temp_Set methods add to the same stat in memory only and record the amount so GameOver can
 * subtract it again. The rewind reserve starts full, is clamped to [0, MaxTimeBack] on every
 * change and is broadcast through NotifyCurrentTimeBack. TimeGoOn, TimeBack, GamePause and
 * GameOver switch TimeState, drive SoundManager and raise the matching events.
 */
using UnityEngine;

/// <summary>
/// Upgrades, coins, best score, the unlocked level and the creator types' high scores are kept in
/// PlayerPrefs, with defaults written on first run. The run's rewind reserve, power-up boost and
/// time state live only in memory.
/// </summary>
public class GameData : Singleton<GameData>
{
    private const string MAX_TIMEBACK_KEY = "MAX_TIMEBACK_KEY";
    private const string PLAYER_SPEED_KEY = "PLAYER_SPEED_KEY";
    private const string RECOVER_SPEED_KEY = "RECOVER_SPEED_KEY";
    private const string PLAYER_MONEY_KEY = "PLAYER_MONEY_KEY";
    private const string BEST_SCORE_KEY = "BEST_SCORE_KEY";
    private const string CURRENT_LEVEL_KEY = "CURRENT_LEVEL_KEY";
    /// <summary>
    /// Prefix of the per-type score key; appending the enum gives its name, as LeveScore and
    /// GameOver do.
    /// </summary>
    private const string LEVEL_SCORE_KEY = "LEVEL_SCORE_KEY_";

    private float maxTimeBack;
    public float MaxTimeBack{
        get
        {
            return maxTimeBack;
        }
        
        private set
        {
            maxTimeBack = value;
        }
    }
    public float PlayerSpeed { get; private set; }
    public float RecoverSpeed { get; private set; }
    public int PlayerMoney{ get; private set; }
    public float BestScore { get; private set; }
    public int GameOverTimes { get; private set; }
    public LevelConfigDataJson LevelConfig { get; private set; }
    public int CurrentLevel { get; private set; }

    /// <summary>
    /// The power-up boost of this run, taken off again in GameOver.
    /// </summary>
    private float tempPlayerSpeed, tempMaxTimeBack, tempRecoverSpeed;

    /// <summary>
    /// Seconds of rewind left in this run; SetCurrentTimeBackChange keeps it within 0 to
    /// MaxTimeBack.
    /// </summary>
    private float currentTimeBack;

    public GameData()
    {
        // Everything loads at construction, so PlayerPrefs and the level config json must be
        // readable by the time the instance is built.
        Init();
    }

    private void Init()
    {
        if(PlayerPrefs.HasKey(MAX_TIMEBACK_KEY))
        {
            maxTimeBack = PlayerPrefs.GetFloat(MAX_TIMEBACK_KEY);
        }else
        {
            // A missing key gets its default written straight back, so later runs read the saved
            // value instead.
            maxTimeBack = 6;
            PlayerPrefs.SetFloat(MAX_TIMEBACK_KEY, maxTimeBack);
        }

        if(PlayerPrefs.HasKey(PLAYER_SPEED_KEY))
        {
            PlayerSpeed = PlayerPrefs.GetFloat(PLAYER_SPEED_KEY);
        }else
        {
            PlayerSpeed = 0.07f;
            PlayerPrefs.SetFloat(PLAYER_SPEED_KEY, PlayerSpeed);
        }

        if(PlayerPrefs.HasKey(RECOVER_SPEED_KEY))
        {
            RecoverSpeed = PlayerPrefs.GetFloat(RECOVER_SPEED_KEY);
        }else
        {
            RecoverSpeed = 0.025f;
            PlayerPrefs.SetFloat(RECOVER_SPEED_KEY, RecoverSpeed);
        }

        if(PlayerPrefs.HasKey(PLAYER_MONEY_KEY))
        {
            PlayerMoney = PlayerPrefs.GetInt(PLAYER_MONEY_KEY);
        }else
        {
            PlayerMoney = 800;
            PlayerPrefs.SetInt(PLAYER_MONEY_KEY, PlayerMoney);
        }

        if(PlayerPrefs.HasKey(BEST_SCORE_KEY))
        {
            BestScore = PlayerPrefs.GetFloat(BEST_SCORE_KEY);
        }else
        {
            BestScore = 0;
            PlayerPrefs.SetFloat(BEST_SCORE_KEY, BestScore);
        }

        LevelConfig = ReadJson.GetT<LevelConfigDataJson>(JsonEnum.LevelConfigDataJson.ToString());
        if(PlayerPrefs.HasKey(CURRENT_LEVEL_KEY))
        {
            CurrentLevel = PlayerPrefs.GetInt(CURRENT_LEVEL_KEY);
        }else
        {
            // With no saved level, the first row of the level config counts as unlocked.
            CurrentLevel = LevelConfig.Data[0].LevelId;
            PlayerPrefs.SetInt(CURRENT_LEVEL_KEY, CurrentLevel);
        }

        // A new instance starts with a full rewind reserve and no time state.
        currentTimeBack = MaxTimeBack;

        TimeState = TimeStateEnum.None;
    }

    public TimeStateEnum TimeState { get; set; }

    public bool HasTime()
    {
        // True while at least five fixed steps of rewind remain; with a step of 0.02 that is 0.1
        // seconds.
        return currentTimeBack >= Time.fixedDeltaTime * 5;
    }
    
    /// <summary>
    /// Adds change, which is negative when spending, then clamps the result. Example: with max 6
    /// and current 5, a change of +2.5 gives 6 and a percent of 1. It then fills the shared notify
    /// instance and triggers it.
    /// </summary>
    public void SetCurrentTimeBackChange(float change)
    {
        currentTimeBack += change;
        if(currentTimeBack > MaxTimeBack)
        {
            currentTimeBack = MaxTimeBack;
        }
        if(currentTimeBack < 0)
        {
            currentTimeBack = 0;
        }
        NotifyCurrentTimeBack notify = GameEvent.EventBase<NotifyCurrentTimeBack>.defaultInstance;
        notify.CurrentTimeBack = currentTimeBack;
        notify.CurrentTimeBackPercent = currentTimeBack/MaxTimeBack;
        notify.Trigger();    
    }

    /// <summary>
    /// Permanent upgrades add the argument to the stat and save the new total at once.
    /// </summary>
    public void SetPlayerSpeed(float Speed)
    {
        PlayerSpeed += Speed;
        PlayerPrefs.SetFloat(PLAYER_SPEED_KEY, PlayerSpeed);
    }

    public void SetRecoverSpeed(float recoverSpeed)
    {
        RecoverSpeed += recoverSpeed;
        PlayerPrefs.SetFloat(RECOVER_SPEED_KEY, RecoverSpeed);
    }

    public void SetMaxTimeBack(float time)
    {
        MaxTimeBack += time;
        PlayerPrefs.SetFloat(MAX_TIMEBACK_KEY, MaxTimeBack);
    }

    /// <summary>
    /// Unlike the upgrade setters, this sets an absolute amount; a negative value becomes 0 before
    /// it is saved and announced.
    /// </summary>
    public void SetPlayerMoney(int money)
    {
        PlayerMoney = money;
        if(PlayerMoney < 0)
        {
            PlayerMoney = 0;
        }
        PlayerPrefs.SetInt(PLAYER_MONEY_KEY, PlayerMoney);
        NotifyPlayerMoneyChange notify = GameEvent.EventBase<NotifyPlayerMoneyChange>.defaultInstance;
        notify.Money = PlayerMoney;
        notify.Trigger();
    }

    public void SetBestScore(float score)
    {
        // Only a higher score replaces the best score and is saved.
        if(score > BestScore)
        {
            BestScore = score;
            PlayerPrefs.SetFloat(BEST_SCORE_KEY,BestScore);
        }
    }

    /// <summary>
    /// Run-only boosts change the live stat without saving it and remember the amount for GameOver
    /// to take off.
    /// </summary>
    public void Temp_SetPlayerSpeed(float speed)
    {
        PlayerSpeed += speed;
        tempPlayerSpeed += speed;
    }

    public void Temp_SetRecoverSpeed(float recoverSpeed)
    {
        RecoverSpeed += recoverSpeed;
        tempRecoverSpeed += recoverSpeed;
    }

    public void Temp_SetMaxTimeBack(float time)
    {
        MaxTimeBack += time;
        tempMaxTimeBack += time;
    }

    /// <summary>
    /// The high score kept for a creator type; 0 until one is kept.
    /// </summary>
    public float LeveScore(LevelEnemyCreaterConfigDataEnum type)
    {
        return PlayerPrefs.GetFloat(LEVEL_SCORE_KEY + type);
    }

    /// <summary>
    /// The level after id; the last level (also for an unknown id) answers itself.
    /// </summary>
    public LevelConfigData NextLevelConfigForID(int id)
    {
        // Stops one entry before the last, so Data[i + 1] stays in range.
        for(int i = 0; i < LevelConfig.Data.Length - 1; i++)
        {
            if(LevelConfig.Data[i].LevelId == id)
            {
                return LevelConfig.Data[i + 1];
            }
        }
        return LevelConfig.Data[LevelConfig.Data.Length - 1];
    }

    public void TimeGoOn()
    {
        TimeState = TimeStateEnum.GoOn;
        SingletonBehaviour<SoundManager>.instance.PlayGoOn();
        GameEvent.EventBase<NotifyGameGoOn>.defaultInstance.Trigger();
    }

    public void TimeBack()
    {
        TimeState = TimeStateEnum.GoBack;
        SingletonBehaviour<SoundManager>.instance.PlayBack();
        GameEvent.EventBase<NotifyGameTimeBack>.defaultInstance.Trigger();
    }

    public void GamePause()
    {
        TimeState = TimeStateEnum.Pause;
        SingletonBehaviour<SoundManager>.instance.Pause();
        GameEvent.EventBase<NotifyGamePause>.defaultInstance.Trigger();
    }

    /// <summary>
    /// time is the run's score, kept as the high score of the level's creator type (endless runs
    /// too); a won normal level unlocks the next one.
    /// </summary>
    public void GameOver(bool normal, bool win, float time, int levelId)
    {
        NotifyGameOver notify = GameEvent.EventBase<NotifyGameOver>.defaultInstance;
        notify.Normal = normal;
        notify.Win = win;
        notify.Score = time;
        notify.LevelId = levelId;
        // Only raises CurrentLevel. With CurrentLevel 3, winning level 2 gives next 3, which is
        // not greater than 3, so progress is unchanged.
        LevelConfigData next = NextLevelConfigForID(levelId);
        if(normal && win && next.LevelId > CurrentLevel)
        {
            CurrentLevel = next.LevelId;
            PlayerPrefs.SetInt(CURRENT_LEVEL_KEY, CurrentLevel);
        }
        LevelEnemyCreaterConfigDataEnum type = System.Array.Find(LevelConfig.Data, d => d.LevelId == levelId).LevelEnemyCreaterConfigDataType;
        if(time > LeveScore(type))
        {
            PlayerPrefs.SetFloat(LEVEL_SCORE_KEY + type, time);
        }
        // The overload without parameters triggers the same shared NotifyGameOver instance that
        // was filled above.
        GameOver();
    }

    public void GameOver()
    {
        TimeState = TimeStateEnum.End;
        // Removes this run's boosts and zeroes them, so the next run starts from the saved stats.
        PlayerSpeed -= tempPlayerSpeed;
        MaxTimeBack -= tempMaxTimeBack;
        RecoverSpeed -= tempRecoverSpeed;
        tempPlayerSpeed = tempMaxTimeBack = tempRecoverSpeed = 0;
        // Checked before the increment, so with ads on an interstitial ad shows on the 1st, 3rd,
        // 5th game over and so on.
        if(GameOverTimes % 2 == 0 && AdManager.Instance.UseAd )
        {
            AdManager.Instance.ShowIntersitialAd();
        }
        GameOverTimes ++;
        GameEvent.EventBase<NotifyGameOver>.defaultInstance.Trigger();
        SingletonBehaviour<SoundManager>.instance.Stop();
    }
}
