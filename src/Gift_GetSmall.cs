/*
 * Pickup that shrinks the player to half scale and schedules a shared TimeDelay entry that sets
 * the scale back to 1 after duration.
 */
using UnityEngine;

public class Gift_GetSmall : BulletEntity
{
    [SerializeField]
    private float duration = 6;
    /// <summary>
    /// Static, so all instances use one timer. A later pickup takes the pending entry off TimeDelay
    /// before adding it again, so the shrink is timed from the latest pickup.
    /// </summary>
    private static TimeDelayInfo timeDelayInfo;
    private static System.Action bg;
    protected override void OnTriggerEnter(Collider other)
    {
        if(isTimeGoOn && other.CompareTag("Bound"))
        {
            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
            GameObjectPool.Instance.Despawn(trans);
        }

        if(isTimeGoOn && other.CompareTag("Player"))
        {
            if(timeDelayInfo == null)
            {
                timeDelayInfo = new TimeDelayInfo()
                {
                    action = ()=>{Player.PlayerTrans.localScale = Vector3.one;},
                    duration = duration
                };
            }else
            {
                TimeDelay.Instance.RemoveAction(timeDelayInfo);
            }
            Player.PlayerTrans.localScale = new Vector3(0.5f,0.5f,0.5f);
            timeDelayInfo.duration = duration;
            TimeDelay.Instance.AddAction(timeDelayInfo);

            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
            GameObjectPool.Instance.Despawn(trans);
        }
    }

    protected override void OnTriggerExit(Collider other)
    {
        
    }

    protected override void OnTriggerStay(Collider other)
    {
        
    }
}
