namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the types of native ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// As the only member, it is 0 and also the default.
        /// </summary>
        CustomTemplate
    }
}
