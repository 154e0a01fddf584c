/*
 * Contract for a platform ad loader: LoadAd starts a request, whose result comes back through the
 * failure event or the custom native loaded event.
 */
using System;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
