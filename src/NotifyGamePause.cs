/*
 * Event with no payload that GamePause triggers when the game pauses.
 */
using UnityEngine;

public class NotifyGamePause : GameEvent.EventBase<NotifyGamePause>
{
    
}
