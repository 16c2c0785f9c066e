/*
 * Turns the two on-screen direction buttons into player steering and rewind control, and shows a
 * caution overlay while the game is paused. Awake subscribes three handlers to global game events
 * and gives both buttons the same change callback; OnDestroy removes those same three handlers, so
 * the pair must stay matched. Holding both buttons starts a rewind through the GameData singleton.
 * Holding one button steers left or right, and releasing both steers to the middle. Any input
 * other than both buttons ends a running rewind.
 */
using UnityEngine;

public class DirectionButtonController : MonoBehaviour
{
    [SerializeField] DirectionButton left;
    [SerializeField] DirectionButton right;
    [SerializeField] GameObject cautions;

    #region Unity API Function
    void Awake()
    {
        GameEvent.EventBase<NotifyGamePause>.AddEventListener(OnNotifyGamePause);
        GameEvent.EventBase<NotifyGameTimeBack>.AddEventListener(OnNotifyGameTimeBack);
        GameEvent.EventBase<NotifyGameGoOn>.AddEventListener(OnNotifyGameGoOn);
        // Both buttons share one callback, so Change re-reads both IsDown states whenever either
        // button changes, and the pair is always judged together.
        this.left.change = Change;
        this.right.change = Change;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnDestroy()
    {
        GameEvent.EventBase<NotifyGamePause>.RemoveEventListener(OnNotifyGamePause);
        GameEvent.EventBase<NotifyGameTimeBack>.RemoveEventListener(OnNotifyGameTimeBack);
        GameEvent.EventBase<NotifyGameGoOn>.RemoveEventListener(OnNotifyGameGoOn);
    }
    #endregion

    #region Public Function
    #endregion

    #region Private Function
    void OnNotifyGamePause(NotifyGamePause e)
    {
        this.cautions.SetActive(true);
    }

    void OnNotifyGameTimeBack(NotifyGameTimeBack e)
    {
        this.cautions.SetActive(false);
    }

    void OnNotifyGameGoOn(NotifyGameGoOn e)
    {
        this.cautions.SetActive(false);
    }

    void Change()
    {
        // Only Android and iPhone players react; on any other platform a button change does
        // nothing here.
        if(Application.platform == RuntimePlatform.Android ||
           Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Both held means rewind; this branch sets no direction, so Player.Direction keeps its
            // last value during the rewind.
            if(left.IsDown && right.IsDown)
            {
                // A rewind starts only if one is not already running, the game has not ended, and
                // GameData reports rewind time left.
                if(Singleton<GameData>.instance.TimeState != TimeStateEnum.GoBack && 
                Singleton<GameData>.instance.TimeState != TimeStateEnum.End &&
                Singleton<GameData>.instance.HasTime())
                {
                    Singleton<GameData>.instance.TimeBack();
                }
            }
            else if (left.IsDown)
            {
                // Pressing a single button while rewinding resumes forward time before the new
                // direction is set.
                if(Singleton<GameData>.instance.TimeState != TimeStateEnum.End && 
                Singleton<GameData>.instance.TimeState == TimeStateEnum.GoBack)
                {
                    Singleton<GameData>.instance.TimeGoOn();
                }
                Player.Direction = Direction.Left;
            }
            else if (right.IsDown)
            {
                if(Singleton<GameData>.instance.TimeState != TimeStateEnum.End && 
                Singleton<GameData>.instance.TimeState == TimeStateEnum.GoBack)
                {
                    Singleton<GameData>.instance.TimeGoOn();
                }
                Player.Direction = Direction.Right;
            }
            else
            {
                // Neither button held: the player centres, and a running rewind is ended the same
                // way as in the single-button branches.
                Player.Direction = Direction.Middle;
                if(Singleton<GameData>.instance.TimeState != TimeStateEnum.End && 
                Singleton<GameData>.instance.TimeState == TimeStateEnum.GoBack)
                {
                    Singleton<GameData>.instance.TimeGoOn();
                }
            }
        }
    }
    #endregion
}
