/*
 * Base for pickup entities that only react while time runs forward: touching a "Bound" collider
 * removes the entity from the battle field and returns it to the pool. Touching the player raises
 * NotifyUserEatStar and then calls the OnCrashPlayer hook, which subclasses override.
 */
using UnityEngine;

public class GiftBase : BulletEntity
{
    #region Unity API Function

    #endregion

    #region Public Function
    public GiftBase():base() {  }
    protected override void OnTriggerEnter(Collider other)
    {
        // isTimeGoOn gates both checks, so contacts made while time runs backwards neither despawn
        // the entity nor count as a pickup.
        if(isTimeGoOn && (other.CompareTag("Bound")))
        {
            SingletonBehaviour<BattleFieldManager>.instance.RemoveEntity(this);
            GameObjectPool.Instance.Despawn(this.trans);
        }
        if(isTimeGoOn && (other.CompareTag("Player")))
        {    
            GameEvent.EventBase<NotifyUserEatStar>.defaultInstance.Trigger();
            this.OnCrashPlayer();
        }
    }
    protected virtual void OnCrashPlayer()
    {
    }
    /// <summary>
    /// Exit and Stay are overridden as empty, so any behaviour BulletEntity defines for them does
    /// not run for gifts.
    /// </summary>
    protected override void OnTriggerExit(Collider other) { }

    protected override void OnTriggerStay(Collider other) { }
    #endregion

    #region Different Functions
    #endregion
}
