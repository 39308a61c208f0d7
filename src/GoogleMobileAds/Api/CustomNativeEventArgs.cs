using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Custom native event arguements.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the native custom template ad.
        /// </summary>
        /// <value>The native ad.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
