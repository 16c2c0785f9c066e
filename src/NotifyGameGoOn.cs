/*
 * Event with no payload that TimeGoOn triggers when time starts running forward.
 */
using UnityEngine;

public class NotifyGameGoOn : GameEvent.EventBase<NotifyGameGoOn>
{
    
}
