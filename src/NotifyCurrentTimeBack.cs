/*
 * Event sent by SetCurrentTimeBackChange with the clamped reserve and its fraction of MaxTimeBack.
 */
using UnityEngine;

public class NotifyCurrentTimeBack : GameEvent.EventBase<NotifyCurrentTimeBack>
{
    public float CurrentTimeBackPercent { get; set; }

    public float CurrentTimeBack{ get; set; }
}
