// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no network; it prints what the
// player would see and raises the plug-in's events at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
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

    public class BannerView
    {
        private string adUnitId;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { Debug.Log("[ad] banner loaded: " + adUnitId); }
        public void Show() { Debug.Log("[ad] banner shown"); }
        public void Hide() { Debug.Log("[ad] banner hidden"); }
    }

    public class InterstitialAd
    {
        private string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            if (OnAdOpening != null)
                OnAdOpening(this, EventArgs.Empty);
            Debug.Log("[ad] interstitial shown: " + adUnitId);
            // OnAdClosed fires inside Show, straight after OnAdOpening, whereas the plug-in raises
            // it only when the player dismisses the ad; loaded also stays true, so the same ad can
            // show again.
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }

    /// <summary>Show, once loaded, rewards with what SetReward set for the ad unit.</summary>
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;
        private static Dictionary<string, Reward> rewards = new Dictionary<string, Reward>();
        private string loadedUnit;

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<Reward> OnAdRewarded;

        public static void SetReward(string adUnitId, string type, double amount)
        {
            rewards[adUnitId] = new Reward { Type = type, Amount = amount };
        }

        internal static void ResetInstance()
        {
            instance = null;
            rewards.Clear();
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loadedUnit = adUnitId;
            if (OnAdLoaded != null)
                OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loadedUnit != null; }

        public void Show()
        {
            if (loadedUnit == null)
                return;
            Reward reward;
            rewards.TryGetValue(loadedUnit, out reward);
            Debug.Log("[ad] rewarded video shown: " + loadedUnit);
            // The reward comes only from SetReward, not from the ad unit's own setting, so a unit
            // never given one rewards nothing.
            if (reward != null && OnAdRewarded != null)
                OnAdRewarded(this, reward);
        }
    }
}
