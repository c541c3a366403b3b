using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // IAdLoaderClient provides an interface for AdLoader's internal
    // implementation.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a load request fails.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised for each custom native template ad that loads.
        /// </summary>
        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        // Loads the native ad specifed by the client.
        void LoadAd(AdRequest request);
    }
}
