/*
 * Event type whose only payload is a float CurrentTime.
 */
using UnityEngine;

public class NotifyCurrentTime : GameEvent.EventBase<NotifyCurrentTime>
{
    public float CurrentTime { get; set; }
}
