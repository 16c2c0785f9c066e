// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service that is not rebuilt:
// loads succeed at once, a show plays through at once, and each load/show prints a line. An
// InterstitialAd is one-time-use: once shown or destroyed it loads no other ad.
using System;
using UnityEngine;

#pragma warning disable 67 // failure and leave-app events are never raised by the stand-in
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("AdMob: initialized " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        // The ad unit's reward configuration (set by the host).
        public static string RewardType = "coins";
        public static double RewardAmount = 100;

        static RewardBasedVideoAd instance;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.loaded = true;
            Debug.Log("AdMob: rewarded video loaded " + adUnitId);
            // OnAdLoaded runs inside LoadAd, before it returns, so handlers run on the caller's
            // stack. The SDK raises it later, once the ad has loaded over the network.
            if (this.OnAdLoaded != null)
                this.OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return this.loaded;
        }

        public void Show()
        {
            if (!this.loaded)
                return;
            this.loaded = false;
            Debug.Log("AdMob: rewarded video shown, reward " + RewardAmount + " " + RewardType);
            if (this.OnAdOpening != null)
                this.OnAdOpening(this, EventArgs.Empty);
            if (this.OnAdStarted != null)
                this.OnAdStarted(this, EventArgs.Empty);
            if (this.OnAdRewarded != null)
                this.OnAdRewarded(this, new Reward { Type = RewardType, Amount = RewardAmount });
            if (this.OnAdClosed != null)
                this.OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, used;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (this.used)
            {
                Debug.Log("AdMob: interstitial already used, nothing loaded " + this.adUnitId);
                return;
            }
            this.loaded = true;
            Debug.Log("AdMob: interstitial loaded " + this.adUnitId);
            if (this.OnAdLoaded != null)
                this.OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return this.loaded;
        }

        public void Show()
        {
            if (!this.loaded)
                return;
            this.loaded = false;
            this.used = true;
            Debug.Log("AdMob: interstitial shown " + this.adUnitId);
            // Opening and closing fire back to back, while in the SDK OnAdClosed waits for the
            // user to dismiss the ad.
            if (this.OnAdOpening != null)
                this.OnAdOpening(this, EventArgs.Empty);
            if (this.OnAdClosed != null)
                this.OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            this.loaded = false;
            this.used = true;
        }
    }
}
