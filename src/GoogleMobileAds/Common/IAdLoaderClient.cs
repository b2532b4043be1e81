namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// Ad loader client.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when custom native template ad is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Occurs when ad request failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Starts loading ad.
        /// </summary>
        /// <param name="request">Ad request.</param>
        void LoadAd(AdRequest request);
    }
}
