/*
 * Runs an in-game store panel that sells three upgrades for coins at one shared, persisted price.
 * It also sells coin packs through IAPManager and offers a reward video through AdManager. Awake
 * and OnDestroy pair up the listeners for money changes, purchase results and video loading.
 * OnEnable refreshes the price, balance and video button each time the panel is shown. Each coin
 * upgrade checks the balance, deducts currentPrice, then raises it via AddPrice, which saves the
 * new value and redraws every price label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using LnToolProject;

public class StoreUI : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key that keeps the upgrade price across sessions.
    /// </summary>
    private const string CURRENT_PRICE_KEY = "CURRENT_PRICE_KEY";
    /// <summary>
    /// One price shared by all three upgrades, so buying any of them makes the others cost more
    /// too.
    /// </summary>
    private int currentPrice;

    [SerializeField]
    private Text[] priceText;
    [SerializeField]
    private Text currentMoney;
    [SerializeField]
    private GameObject purchaseButton;
    [SerializeField]
    private GameObject watchVideoButton;

    private void Awake()
    {
        // Keeps the balance label current while the panel exists, including money changes made
        // outside the store.
        GameEvent.EventBase<NotifyPlayerMoneyChange>.AddEventListener(OnNotifyPlayerMoneyChange);
        IAPManager.instance.HandlePurchaseSuc += OnHandlePurchaseSuc;
        IAPManager.instance.HandlePurchaseFail += OnHandlePurchaseFail;
        if(AdManager.Instance.UseAd)
            AdManager.Instance.HandleRewardBasedVideoIsLoaded += Instance_HandleRewardBasedVideoIsLoaded;
        // Hides the real-money purchase button when the platform has no IAP backend.
        if(PlatformController.instance.IapEnum == PlatformController.IapPlatform.None)
        {
            purchaseButton.SetActive(false);
        }
        else
        {
            purchaseButton.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        GameEvent.EventBase<NotifyPlayerMoneyChange>.RemoveEventListener(OnNotifyPlayerMoneyChange);
        IAPManager.instance.HandlePurchaseSuc -= OnHandlePurchaseSuc;
        IAPManager.instance.HandlePurchaseFail -= OnHandlePurchaseFail;
        AdManager.Instance.HandleRewardBasedVideoIsLoaded -= Instance_HandleRewardBasedVideoIsLoaded;
    }

    private void OnNotifyPlayerMoneyChange(NotifyPlayerMoneyChange e)
    {
        if(currentMoney != null)
        {
            // Uses the same label format as OnEnable, so both writers of this text agree.
            currentMoney.text = Localization.instance.GetLable("Coins") + " : " + e.Money.ToString();
        }
    }

    private void OnHandlePurchaseFail(string str, object obj)
    {
        Debug.Log("Purchase Fail + " + str);
    }

    /// <summary>
    /// Shows the video button again once a reward video has loaded, after OnClickWatchAd hid it.
    /// </summary>
    private void Instance_HandleRewardBasedVideoIsLoaded()
    {
        watchVideoButton.SetActive(true);
    }

    /// <summary>
    /// Grants 2000 coins for the smaller pack and 12000 for the larger one, and ignores any other
    /// product ID. These IDs must match the ones passed to Purchase below.
    /// </summary>
    private void OnHandlePurchaseSuc(string str, object obj)
    {
        if(str.Equals("com.galdevex.coins"))
        {
            GameData.instance.SetPlayerMoney(GameData.instance.PlayerMoney + 2000);
        }
        else if(str.Equals("com.galdevex.alotofcoins"))
        {
            GameData.instance.SetPlayerMoney(GameData.instance.PlayerMoney + 12000);
        }
    }

    // Use this for initialization
    void OnEnable ()
    {
       
        // A saved price takes priority, so only a first run starts at 500 and writes it out.
        if(PlayerPrefs.HasKey(CURRENT_PRICE_KEY))
        {
            currentPrice = PlayerPrefs.GetInt(CURRENT_PRICE_KEY);
            if(priceText != null)
            {
                foreach(var v in priceText)
                {
                    v.text = currentPrice.ToString() + " " + Localization.instance.GetLable("Coins");
                }
            }
        }
        else
        {
            currentPrice = 500;
            SetCurrentPrice();
        }
        if(currentMoney != null)
        {
            currentMoney.text = Localization.instance.GetLable("Coins") + " : " + GameData.instance.PlayerMoney.ToString();
        }
        // When ads are off, the video button's current state is left unchanged.
        if(AdManager.Instance.UseAd)
        {
            if(AdManager.Instance.IsLoadRewardVideoAd())
            {
                watchVideoButton.SetActive(true);
            }
            else
            {
                watchVideoButton.SetActive(false);
            }
        }
	}

    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {

	}

    public void OnClickSpeedUp()
    {
        // The check uses <=, so the player can spend the exact balance down to zero.
        if(currentPrice <= GameData.instance.PlayerMoney)
        {
            GameData.instance.SetPlayerSpeed(0.002f);
            GameData.instance.SetPlayerMoney(GameData.instance.PlayerMoney - currentPrice);
            AddPrice();
        }
    }

    public void OnClickPowerUp()
    {
        if (currentPrice <= GameData.instance.PlayerMoney)
        {
            GameData.instance.SetMaxTimeBack(0.12f);
            GameData.instance.SetPlayerMoney(GameData.instance.PlayerMoney - currentPrice);
            AddPrice();
        }
    }

    public void OnClickRecoverySpeedUp()
    {
        if (currentPrice <= GameData.instance.PlayerMoney)
        {
            GameData.instance.SetRecoverSpeed(0.0015f);
            GameData.instance.SetPlayerMoney(GameData.instance.PlayerMoney - currentPrice);
            AddPrice();
        }
    }

    public void OnClickBuyCoins()
    {
        IAPManager.instance.Purchase("com.galdevex.coins", null);
    }

    public void OnClickBuyALotOfCoins()
    {
        IAPManager.instance.Purchase("com.galdevex.alotofcoins", null);
    }

    public void OnClickWatchAd()
    {
        // The button is hidden before the ad starts so it can't be started twice, and the loaded
        // event turns it back on.
        watchVideoButton.SetActive(false);
        AdManager.Instance.ShowRewardVideoAd();
    }

    public void OnClickOpen()
    {
        this.gameObject.SetActive(true);
    }

    public void OnClickClose()
    {
        this.gameObject.SetActive(false);
    }

    private void AddPrice()
    {
        // Integer division truncates before scaling. For example, 500 becomes 700, then 980, then
        // 1372, then 1918 (137*14), so each step adds about 40% and drops the last digit.
        currentPrice = (currentPrice / 10) * 14;
        SetCurrentPrice();
    }

    private void SetCurrentPrice()
    {
        // Saves every price change immediately, so the next OnEnable reads it back.
        PlayerPrefs.SetInt(CURRENT_PRICE_KEY, currentPrice);
        if (priceText != null)
        {
            foreach (var v in priceText)
            {
                v.text = currentPrice.ToString() + " " + Localization.instance.GetLable("Coins");
            }
        }
    }
}
