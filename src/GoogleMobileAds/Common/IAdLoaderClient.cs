using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    ///<summary>
    /// IAdLoaderClient interface.
    ///</summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// The custom native template ad has loaded.
        /// This is not called again when the ad auto-refreshes.
        /// This ad may not be valid by the time the Unity user handles
        /// this event, so timely processing is encouraged.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Called if an ad failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Calls the ad loader to start loading ads.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
