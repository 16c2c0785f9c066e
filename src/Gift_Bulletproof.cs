/*
 * Pickup that turns on the player's shield for duration seconds through a TimeDelay entry that
 * turns it off again; its triggers do nothing while isTimeGoOn is false.
 */
using UnityEngine;

public class Gift_Bulletproof : BulletEntity
{
    [SerializeField]
    private float duration = 6;
    /// <summary>
    /// Shared by every instance, so there is only one timer. A pickup while the shield is already
    /// on removes the pending entry and adds it again with duration reset, which restarts the time
    /// instead of adding to it.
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
                    action = ()=>{Player.PlayerTrans.GetComponent<Player>().BulletProof(false);},
                    duration = duration
                };
            }else
            {
                TimeDelay.Instance.RemoveAction(timeDelayInfo);
            }
            Player.PlayerTrans.GetComponent<Player>().BulletProof(true);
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
