/// <summary>
/// Counts enemy kills from zero on each Enter and wins once they reach the level's Condition; for
/// example, Condition 5 wins on the fifth kill. Loss by time-out or crash is still handled by the
/// base class.
/// </summary>
public class KillEnemyByItemConditionState : ConditionStateBase
{
    private int enemyCount = 0;

    public override void Enter(WinConditionManager entityType)
    {
        base.Enter(entityType);
        enemyCount = 0;
        GameEvent.EventBase<NotifyUserKillEnemy>.AddEventListener(OnNotifyUserKillEnemy);
    }

    public override void Exit(WinConditionManager entityType)
    {
        base.Exit(entityType);
        GameEvent.EventBase<NotifyUserKillEnemy>.RemoveEventListener(OnNotifyUserKillEnemy);
    }

    private void OnNotifyUserKillEnemy(NotifyUserKillEnemy e)
    {
        enemyCount++;
        if (enemyCount >= target.LevelConfigData.Condition)
        {
            GameOver(true);
        }
    }
}
