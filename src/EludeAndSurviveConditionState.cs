/// <summary>
/// Wins when battle time reaches the level's Condition while crashes stay below Condition2, and
/// loses as soon as crashes reach Condition2; for example, Condition2 = 2 ends the game on the
/// second crash. The crash count starts at zero because WinConditionManager creates a new instance
/// for each level start.
/// </summary>
public class EludeAndSurviveConditionState : ConditionStateBase
{
    private int crashTimes;

    public override void Enter(WinConditionManager entityType)
    {
        base.Enter(entityType);
        GameEvent.EventBase<NotifyUserCrashEnemy>.AddEventListener(OnNotifyUserCrashEnemy);
    }

    public override void Exit(WinConditionManager entityType)
    {
        base.Exit(entityType);
        GameEvent.EventBase<NotifyUserCrashEnemy>.RemoveEventListener(OnNotifyUserCrashEnemy);
    }

    public override void Update(WinConditionManager entityType)
    {
        base.Update(entityType);
        if (SingletonBehaviour<BattleFieldManager>.instance.CurrentTime >= entityType.LevelConfigData.Condition && crashTimes < target.LevelConfigData.Condition2)
        {
            GameOver(true);
        }
    }

    private void OnNotifyUserCrashEnemy(NotifyUserCrashEnemy e)
    {
        crashTimes++;
        if (crashTimes >= target.LevelConfigData.Condition2)
        {
            GameOver(false);
        }
    }
}
