namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    using GoogleMobileAds;
    using GoogleMobileAds.Api;

    /// <summary>
    /// This interface defines the API for dealing with NativeCustomTemplateAd client objects.The
    /// native program should implement this interface so that the client(Unity) can call methods on
    /// its native object.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the identifier for the natives ad template type.
        /// </summary>
        /// <returns>The template identifier.</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the byte array for the asset as an image where the asset corresponds to the key
        /// passed in.
        /// </summary>
        /// <returns>The image as a byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the list of all available asset names that can be accessed through GetText and
        /// GetImage.
        /// </summary>
        /// <returns>The list of available assets.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text for the item corresponding to the key.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Simulates a click on the native ad corresponding to the string key.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the custom native template impression with the native code.
        /// </summary>
        void RecordImpression();
    }
}
