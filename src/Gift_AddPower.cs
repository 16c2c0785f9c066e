/*
 * Pickup that, while time runs forward, is removed when it reaches the play-area bound. On
 * touching the player it adds 2.5 seconds to the rewind reserve, clamped at MaxTimeBack, and goes
 * back to the pool.
 */
using UnityEngine;

public class Gift_AddPower : BulletEntity
{
    protected override void OnTriggerEnter(Collider other)
    {
        if(isTimeGoOn && other.CompareTag("Bound"))
        {
            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
            GameObjectPool.Instance.Despawn(trans);
        }

        if(isTimeGoOn && other.CompareTag("Player"))
        {
            Singleton<GameData>.instance.SetCurrentTimeBackChange(2.5f);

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
