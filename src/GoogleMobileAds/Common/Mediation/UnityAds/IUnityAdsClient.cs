using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.UnityAds;

namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    /// <summary>
    /// Exposes only one call, forwarding the GDPR consent choice as a boolean.
    /// </summary>
    public interface IUnityAdsClient
    {
        /// <summary>
        /// Sets the GDPR consent MetaData.
        /// </summary>
        void SetGDPRConsentMetaData(bool consent);
    }
}
