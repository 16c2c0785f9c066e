/*
 * Event filled at game over with the mode, the result, the score and the level id.
 */
using UnityEngine;


public class NotifyGameOver : GameEvent.EventBase<NotifyGameOver>
{
    public bool Normal { get; set; }

    public bool Win { get; set; }

    public float Score { get; set; }

    public int LevelId { get; set; }
}
