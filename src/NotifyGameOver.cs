using UnityEngine;


/// <summary>
/// Raised by GameData.GameOver after the End state and any interstitial ad.
/// </summary>
public class NotifyGameOver : GameEvent.EventBase<NotifyGameOver>
{
    
}
