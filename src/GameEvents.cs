/*
 * Declares the game-wide event types; each passes itself as the type argument of EventBase, and
 * other files use that type to add listeners, Build an instance and Trigger it. Types with
 * properties carry a payload that senders fill between Build and Trigger; the rest are plain
 * signals.
 */
using System;
using GameEvent;

public class NotifyGameStart : EventBase<NotifyGameStart> {}

/// <summary>
/// Carries open and close durations plus callbacks for the loading screen's two stages.
/// </summary>
public class NotifyLoadingUI : EventBase<NotifyLoadingUI>
{
    public float Duration_Open{get;set;}
    public float Duration_Close{get;set;}
    public Action OnOpen{get;set;}
    public Action OnLoaded{get;set;}
}

public class NotifyOpenLevelUI : EventBase<NotifyOpenLevelUI> {}

public class NotifyOpenShareUI : EventBase<NotifyOpenShareUI> {}

public class NotifySelectLevel : EventBase<NotifySelectLevel>
{
    public LevelConfigData LevelData{get;set;}
}

public class NotifyStartLevel : EventBase<NotifyStartLevel>
{
    /// <summary>
    /// LevelUI sets this false for endless runs and true for every other win condition.
    /// </summary>
    public bool Normal{get;set;}
    public LevelConfigData LevelData{get;set;}
}

public class NotifyGameRestart : EventBase<NotifyGameRestart> {}

public class NotifyEndlessGame : EventBase<NotifyEndlessGame> {}

public class NotifyUserCrashEnemy : EventBase<NotifyUserCrashEnemy> {}

public class NotifyUserEatStar : EventBase<NotifyUserEatStar> {}

public class NotifyUserKillEnemy : EventBase<NotifyUserKillEnemy> {}

public class NotifyUserTimeOutAndCrash : EventBase<NotifyUserTimeOutAndCrash> {}
