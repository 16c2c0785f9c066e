/// <summary>
/// Checks every frame and wins once battle time reaches the level's Condition; losses come from the
/// base class's time-out or crash event.
/// </summary>
public class SurviveConditionState : ConditionStateBase
{
    public override void Update(WinConditionManager entityType)
    {
        base.Update(entityType);
        if (SingletonBehaviour<BattleFieldManager>.instance.CurrentTime >= entityType.LevelConfigData.Condition)
        {
            GameOver(true);
        }
    }
}
