using UnityEngine;

/// <summary>
/// Base of everything that falls on the field. Contacts count only while time goes on: the "Bound"
/// collider below the field starts the bullet's removal countdown, the "Player" is a crash, and the
/// player's shield ("BulletProof") kills the bullet.
/// </summary>
public class BulletBase : EntityBase
{
    [SerializeField]
    protected float speed;
    /// <summary>
    /// Seconds since the bullet met the bound.
    /// </summary>
    protected float time;
    protected bool isBound;
    protected bool isTimeGoOn;

    public override void Init()
    {
        base.Init();
        time = 0;
        isBound = false;
        isTimeGoOn = false;
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if(!isTimeGoOn || !isInit)
            return;
        if(other.CompareTag("Bound"))
        {
            isBound = true;
        }
        else if(other.CompareTag("Player"))
        {
            // Paused first, so a crash that ends the run leaves it ended.
            Singleton<GameData>.instance.GamePause();
            GameEvent.EventBase<NotifyUserCrashEnemy>.defaultInstance.Trigger();
        }
        else if(other.CompareTag("BulletProof"))
        {
            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
            GameObjectPool.Instance.Despawn(trans);
            GameEvent.EventBase<NotifyUserKillEnemy>.defaultInstance.Trigger();
        }
    }

    protected virtual void OnTriggerExit(Collider other)
    {
    }

    protected virtual void OnTriggerStay(Collider other)
    {
    }
}
