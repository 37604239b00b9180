namespace GoogleMobileAds.Api
{
    // Represents a mutually exclusive set of gender types that can be specified in an
    // AdRequest's extras.
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset gender reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }

    // Represents a possible position for an AdView object when calling the
    // CreateAdView function.
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        /// <summary>
        /// Center is 6 and has no counterpart in EasyMobile's BannerAdPosition.
        /// </summary>
        Center
    }

    // Represents a type of native ad.
    public enum NativeAdType
    {
        CustomTemplate,           // The Custom Template native ad format.
    }
}
