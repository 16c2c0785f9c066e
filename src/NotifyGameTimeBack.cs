/*
 * Event with no payload that TimeBack triggers when rewinding starts.
 */
using UnityEngine;

public class NotifyGameTimeBack : GameEvent.EventBase<NotifyGameTimeBack>
{
    
}
