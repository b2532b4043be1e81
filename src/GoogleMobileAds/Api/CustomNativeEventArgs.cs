using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event data that carries the custom native template ad raised.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or  sets the native ad.
        /// </summary>
        /// <value>The native ad.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
