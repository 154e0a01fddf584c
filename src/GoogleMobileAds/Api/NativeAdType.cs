using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native Ad Type - Used to define the kind of native ad type which is used by 
    /// native client.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// As the only member and equal to 0, this is also the enum's default value.
        /// </summary>
        CustomTemplate = 0
    }
}
