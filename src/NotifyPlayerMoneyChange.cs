/*
 * Event that SetPlayerMoney sends with the new balance, which is never negative.
 */
using UnityEngine;

public class NotifyPlayerMoneyChange : GameEvent.EventBase<NotifyPlayerMoneyChange>
{
    
    public int Money { get; set; }
}
