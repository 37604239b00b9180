using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Represents an AdLoader client.
    public interface IAdLoaderClient
    {
        // Executes when a native ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Executes when a custom template native ad loads.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad.
        void LoadAd(AdRequest request);
    }
}
