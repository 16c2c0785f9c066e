/*
 * Checks every frame and wins only once the battlefield's TimeBackTime is strictly greater than
 * the level's Condition; an equal value is not enough.
 */
using UnityEngine;

public class UseTimeBackWithEnoughTimeConditionState : ConditionStateBase
{
    public override void Update(WinConditionManager entityType)
    {
        base.Update(entityType);
        if(SingletonBehaviour<BattleFieldManager>.instance.TimeBackTime > target.LevelConfigData.Condition)
        {
            GameOver(true);
        }
    }
}
