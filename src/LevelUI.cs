/*
 * Builds and drives the level-select screen. LevelUI creates one LevelItem per configured level at
 * Awake, locking any level whose id is above GameData.CurrentLevel. Clicking an item raises
 * NotifySelectLevel, which LevelUI answers by filling and opening the info panel. Starting a level
 * sends NotifyStartLevel with a copy of the chosen data, which closes the list and stores that
 * data. A restart replays the stored level, and an endless request picks a random configured
 * level, forces its win condition to Endless and starts it. DOTween scale and mask-fade tweens
 * animate every open and close.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour 
{
    [SerializeField] private Button m_Button;
    [SerializeField] private Text m_Text;
    [SerializeField] private GameObject m_Lock;
    private LevelConfigData m_LevelData;

    /// <summary>
    /// index is the 1-based label shown; Lock both shows the lock overlay and disables the button,
    /// so locked items cannot raise a selection.
    /// </summary>
    public void Init(int index , LevelConfigData data , bool Lock = true)
    {
        this.m_Text.text = index.ToString();
        // Copies the five fields into a fresh LevelConfigData, and the click event later carries
        // that copy rather than the config entry.
        LevelConfigData newData = new LevelConfigData();
        newData.LevelId = data.LevelId;
        newData.WinCondition = data.WinCondition;
        newData.LevelEnemyCreaterConfigDataType = data.LevelEnemyCreaterConfigDataType;
        newData.Condition = data.Condition;
        newData.Condition2 = data.Condition2;
        this.m_LevelData = newData;
        this.m_Lock.gameObject.SetActive(Lock);
        this.m_Button.interactable = !Lock;
    }

    /// <summary>
    /// Raises the selection event with this item's data; LevelUI's listener shows it in the info
    /// panel.
    /// </summary>
    public void OnClick()
    {
        NotifySelectLevel notifySelectLevel = GameEvent.EventBase<NotifySelectLevel>.Build();
        notifySelectLevel.LevelData = this.m_LevelData;
        notifySelectLevel.Trigger();
    }


}
public class LevelUI : MonoBehaviour 
{
    [SerializeField] private LevelItem m_Item;
    [SerializeField] private GameObject m_Root;
    [SerializeField] private GameObject m_UI;
    [SerializeField] private GameObject m_LevelInfo;
    [SerializeField] private Text m_HighSocre;
    [SerializeField] private Text m_Level;
    [SerializeField] private Text m_WinCondition;
    [SerializeField] private Image m_mask;
    /// <summary>
    /// Data for the last selected, started or endless level; StartLevel and restarts read it.
    /// </summary>
    private LevelConfigData m_LevelData;
    private List<LevelItem> m_Items = new List<LevelItem>();

    [SerializeField] private float m_openAnimationDuration = 0.4f;
    [SerializeField] private float m_closeAnimationDuration = 0.2f;

    /// <summary>
    /// Items are built before the listeners are added; the listeners are never removed in this
    /// class.
    /// </summary>
    void Awake()
    {
        this.InitLevelData();
        GameEvent.EventBase<NotifyOpenLevelUI>.AddEventListener(msg=>{
            this.OpenLevelUI();
        });

        GameEvent.EventBase<NotifySelectLevel>.AddEventListener(msg=>{
            this.RefreshInfo(msg.LevelData);
            this.OpenLevelInfo();
        });

        // Stores the started level's data, so a later NotifyGameRestart replays that exact level,
        // including the endless copy set below.
        GameEvent.EventBase<NotifyStartLevel>.AddEventListener(msg=>{
            this.CloseLevelUI();
            this.m_LevelData = msg.LevelData;
        });

        GameEvent.EventBase<NotifyGameRestart>.AddEventListener(msg=>{
            this.StartLevel();
        });

        GameEvent.EventBase<NotifyEndlessGame>.AddEventListener(msg=>{

            LevelConfigDataJson levelConfig = Singleton<GameData>.instance.LevelConfig;
            // Integer Range excludes the upper bound, so index runs from 0 to Length - 1; an empty
            // config would leave no valid index.
            int index = UnityEngine.Random.Range(0,levelConfig.Data.Length);
            LevelConfigData data = levelConfig.Data[index];
            LevelConfigData newData = new LevelConfigData();
            newData.LevelId = data.LevelId;
            // Keeps the random level's enemy setup and conditions, but replaces the win condition
            // with Endless.
            newData.WinCondition = WinTypeEnum.Endless;
            newData.LevelEnemyCreaterConfigDataType = data.LevelEnemyCreaterConfigDataType;
            newData.Condition = data.Condition;
            newData.Condition2 = data.Condition2;
            this.m_LevelData = newData;

            // Normal is false here; the NotifyStartLevel listener above then closes the list and
            // stores newData again.
            NotifyStartLevel notifyStartLevel = GameEvent.EventBase<NotifyStartLevel>.Build();
            notifyStartLevel.Normal = false;
            notifyStartLevel.LevelData = newData;
            notifyStartLevel.Trigger();
        });
    }

    private void InitLevelData()
    {
        LevelConfigDataJson levelConfig = Singleton<GameData>.instance.LevelConfig;
        for (int i = 0; i < levelConfig.Data.Length; i++)
        {
            LevelItem levelItem = Instantiate(this.m_Item);
            // A level is locked when its id exceeds CurrentLevel: with CurrentLevel 3, ids 1 to 3
            // are playable and id 4 is locked.
            levelItem.Init(i+1 , levelConfig.Data[i] , (levelConfig.Data[i].LevelId > Singleton<GameData>.instance.CurrentLevel));
            levelItem.transform.SetParent(this.m_Root.transform);
            levelItem.transform.localScale = Vector3.one;
            levelItem.gameObject.SetActive(true);
            this.m_Items.Add(levelItem);
        }
        // Starts the list hidden; the close tween ends by deactivating the UI and mask.
        this.CloseLevelUI();
    }

    public void CloseLevelUI()
    {
        Color c = this.m_mask.color;
        c.a = 0.0f;
        // Shrinking the panel and fading the mask's alpha to 0 run together; objects are
        // deactivated only once both finish.
        Sequence seq = DOTween.Sequence();
        seq.Append(this.m_UI.transform.DOScale(0.0f , this.m_closeAnimationDuration));
        seq.Join(this.m_mask.DOColor(c , this.m_closeAnimationDuration));
        seq.onComplete += () =>{
            this.UIState(false);
        };
    }

    public void OpenLevelUI()
    {
        this.UIState(true);
        // A level won since the list was made is unlocked now.
        LevelConfigDataJson levelConfig = Singleton<GameData>.instance.LevelConfig;
        // Re-runs Init on the existing items with fresh lock flags, indexing the config by item
        // position, so the config must still hold at least as many entries.
        for (int i = 0; i < this.m_Items.Count; i++)
        {
            this.m_Items[i].Init(i+1 , levelConfig.Data[i] , (levelConfig.Data[i].LevelId > Singleton<GameData>.instance.CurrentLevel));
        }
        // The mask starts fully transparent and fades to alpha 0.55 while the panel grows from
        // zero to full scale.
        Color c = this.m_mask.color;
        c.a = 0.0f;
        this.m_mask.color = c;
        c.a = 0.55f;
        this.m_mask.DOColor(c , this.m_openAnimationDuration);
        this.m_UI.transform.localScale = Vector3.zero;
        this.m_UI.transform.DOScale(1.0f , this.m_openAnimationDuration);
    }

    void UIState(bool state)
    {
        this.m_UI.gameObject.SetActive(state);
        this.m_mask.gameObject.SetActive(state);
    }

    /// <summary>
    /// The info panel always grows from zero, so reopening it replays the animation even if it was
    /// already visible.
    /// </summary>
    public void OpenLevelInfo()
    {
        this.m_LevelInfo.transform.localScale = Vector3.zero;
        this.m_LevelInfo.gameObject.SetActive(true);
        this.m_LevelInfo.transform.DOScale(1.0f , this.m_openAnimationDuration);
    }

    public void CloseLevelInfo()
    {
        this.m_LevelInfo.transform.DOScale(0.0f , this.m_closeAnimationDuration)
        .OnComplete(() => {
            this.m_LevelInfo.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// The high score is looked up by the level's enemy-creator type, not its id.
    /// </summary>
    void RefreshInfo(LevelConfigData levelData)
    {
        this.m_LevelData = levelData;
        this.m_HighSocre.text = Singleton<GameData>.instance.LeveScore(levelData.LevelEnemyCreaterConfigDataType).ToString();
        // The "00" format pads to two digits: id 7 shows "LEVEL 07", id 12 shows "LEVEL 12".
        this.m_Level.text = "LEVEL " + levelData.LevelId.ToString("00");
        // EludeAndSurvive's localized text takes two values, Condition and Condition2; every other
        // win condition passes only Condition.
        if(this.m_LevelData.WinCondition == WinTypeEnum.EludeAndSurvive)
        {
            var str = string.Format(Singleton<Localization>.instance.GetLable(this.m_LevelData.WinCondition.ToString()),
                                        this.m_LevelData.Condition.ToString(), this.m_LevelData.Condition2.ToString());
            this.m_WinCondition.text = str;
        }
        else
        {
            this.m_WinCondition.text = Singleton<Localization>.instance.GetLable(this.m_LevelData.WinCondition.ToString(), this.m_LevelData.Condition.ToString());
        }
    }

    /// <summary>
    /// Hides the list at once, without the close animation, and shrinks the info panel away.
    /// </summary>
    public void StartLevel()
    {
        this.UIState(false);
        this.CloseLevelInfo();
        // Sends a copy, so listeners that keep or change the payload never share m_LevelData
        // itself.
        LevelConfigData newData = new LevelConfigData();
        newData.LevelId = this.m_LevelData.LevelId;
        newData.WinCondition = this.m_LevelData.WinCondition;
        newData.LevelEnemyCreaterConfigDataType = this.m_LevelData.LevelEnemyCreaterConfigDataType;
        newData.Condition = this.m_LevelData.Condition;
        newData.Condition2 = this.m_LevelData.Condition2;
        NotifyStartLevel notifyStartLevel = GameEvent.EventBase<NotifyStartLevel>.Build();
        // Derived from the stored data, so a restart of an endless run again reports Normal as
        // false.
        notifyStartLevel.Normal = newData.WinCondition != WinTypeEnum.Endless;
        notifyStartLevel.LevelData = newData;
        notifyStartLevel.Trigger();
    }
}
