namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Types of native adformats recognized by the Google Mobile Ads SDK.
    /// Currently only custom native templates are supported.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Sole member, value 0, which is also the default of an unset field.
        /// </summary>
        CustomTemplate
    }
}
