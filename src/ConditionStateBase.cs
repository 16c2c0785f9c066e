/*
 * A base win-condition state. While entered, it listens for the player running out of time or
 * crashing and ends the game as a loss. GameOver sends the mode, result, current battle time and
 * level id to GameData; subclasses call it for their wins.
 */
using DG.Tweening.Core;
using UnityEngine;

public class ConditionStateBase : EntityState<WinConditionManager>
{
    public override void Enter(WinConditionManager entityType)
    {
        base.Enter(entityType);
        GameEvent.EventBase<NotifyUserTimeOutAndCrash>.AddEventListener(OnNotifyUserTimeOutAndCrash);
    }

    public override void Exit(WinConditionManager entityType)
    {
        base.Exit(entityType);
        GameEvent.EventBase<NotifyUserTimeOutAndCrash>.RemoveEventListener(OnNotifyUserTimeOutAndCrash);
    }

    protected virtual void OnNotifyUserTimeOutAndCrash(NotifyUserTimeOutAndCrash e)
    {
        GameOver(false);
    }

    protected virtual void GameOver(bool win)
    {

        // Reads battle time at the moment of game over, so the recorded time is when the condition
        // fired.
        Singleton<GameData>.instance.GameOver(target.IsNormal,win, SingletonBehaviour<BattleFieldManager>.instance.CurrentTime,target.LevelConfigData.LevelId);
    }
}
