namespace GoogleMobileAds.Common
{
    using System;

    using GoogleMobileAds;
    using GoogleMobileAds.Api;

    /// This interface defines the client API for AdLoader. This represents a client that is used to
    /// load ads and notify callbacks using many different ad formats.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Results arrive through these events; subscribe before calling LoadAd so neither a
        /// failure nor a loaded ad is missed.
        /// </summary>
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Load an ad with the given ad request.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
