/// <summary>
/// Counts star pickups from zero on each Enter and wins once the count reaches the level's
/// Condition; for example, Condition 3 wins on the third star. Loss by time-out or crash comes from
/// the base class.
/// </summary>
public class EatStarConditionState : ConditionStateBase
{
    private int starCount;

    public override void Enter(WinConditionManager entityType)
    {
        base.Enter(entityType);
        starCount = 0;
        GameEvent.EventBase<NotifyUserEatStar>.AddEventListener(OnNotifyUserEatStar);
    }

    public override void Exit(WinConditionManager entityType)
    {
        base.Exit(entityType);
        GameEvent.EventBase<NotifyUserEatStar>.RemoveEventListener(OnNotifyUserEatStar);
    }

    private void OnNotifyUserEatStar(NotifyUserEatStar e)
    {
        starCount++;
        if (starCount >= target.LevelConfigData.Condition)
        {
            GameOver(true);
        }
    }
}
