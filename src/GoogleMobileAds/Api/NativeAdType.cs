namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum that represents the type of native ad that can be loaded.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Native ad with a custom defined template.
        /// </summary>
        CustomTemplate
    }
}
