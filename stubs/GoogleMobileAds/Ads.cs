// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ads load when the device is online and "show" at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>Every ad shown: "banner" (when it loads), "interstitial", "video". Cleared on reset.</summary>
        public static readonly List<string> Shown = new List<string>();

        static MobileAds()
        {
            Engine.Resetting += () => Shown.Clear();
        }

        public static void Initialize(string appId) => Record("Initialize " + appId);

        public static void SetiOSAppPauseOnBackground(bool pause) => Record("SetiOSAppPauseOnBackground " + pause);

        internal static void Record(string call)
        {
            Console.WriteLine("[Ads] " + call);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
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

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>What the three ad kinds share: a request loads when online, Show raises opening, (video events,) closed.</summary>
    public abstract class AdBase
    {
        internal readonly string kind, adUnitId;
        private bool loaded, destroyed;

        internal AdBase(string kind, string adUnitId)
        {
            this.kind = kind;
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning disable 67 // nobody taps an ad here
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 67

        public bool IsLoaded() => loaded && !destroyed;

        public void Destroy()
        {
            destroyed = true;
            MobileAds.Record("Destroy " + kind);
        }

        internal void Load(string unitId)
        {
            // Loading is decided at once from reachability, and its events fire inside the LoadAd
            // call, whereas the real SDK requests the ad over the network and raises them later.
            bool online = Application.internetReachability != NetworkReachability.NotReachable;
            MobileAds.Record("Load " + kind + " " + unitId + (online ? "" : ": failed, offline"));
            loaded = online;
            if (!online)
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
                return;
            }
            if (kind == "banner")
            {
                MobileAds.Shown.Add(kind);    // a banner shows itself once loaded
                MobileAds.Record("Show banner");
            }
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        internal void ShowAd()
        {
            if (!IsLoaded())
            {
                MobileAds.Record("Show " + kind + ": not loaded");
                return;
            }
            loaded = false;
            MobileAds.Shown.Add(kind);
            MobileAds.Record("Show " + kind);
            // Opening, the video's started and rewarded events, and closed all fire before Show
            // returns, whereas with the real SDK the ad stays on screen until the user dismisses
            // it.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Showing();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        internal virtual void Showing()
        {
        }
    }

    public class BannerView : AdBase
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("banner", adUnitId + " " + position)
        {
        }

        public void LoadAd(AdRequest request) => Load(adUnitId);
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId) : base("interstitial", adUnitId)
        {
        }

        public void LoadAd(AdRequest request) => Load(adUnitId);

        public void Show() => ShowAd();
    }

    public class RewardBasedVideoAd : AdBase
    {
        private static RewardBasedVideoAd instance;

        static RewardBasedVideoAd()
        {
            Engine.Resetting += () => instance = null;
        }

        private RewardBasedVideoAd() : base("video", null)
        {
        }

        /// <summary>The shared video ad; a new one after Engine.Reset.</summary>
        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);

        public void Show() => ShowAd();

        internal override void Showing()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // Always a reward of type "reward" and amount 1, whereas the real SDK passes the
            // reward set for the ad unit.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    /// <summary>The Unity Ads mediation adapter; the game only imports its namespace.</summary>
    public static class UnityAds
    {
    }
}
