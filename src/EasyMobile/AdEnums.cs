namespace EasyMobile
{
    /// <summary>
    /// Supported ad networks.
    /// </summary>
    public enum AdNetwork
    {
        /// <summary>
        /// AdMob by Google.
        /// </summary>
        AdMob = 1,
        /// <summary>
        /// Chartboost.
        /// </summary>
        Chartboost,
        /// <summary>
        /// Heyzap.
        /// </summary>
        Heyzap,
        /// <summary>
        /// UnityAds.
        /// </summary>
        UnityAds,

        /// <summary>
        /// No network is specified.
        /// </summary>
        None = 0
    }

    /// <summary>
    /// Ad types.
    /// </summary>
    public enum AdType
    {
        /// <summary>
        /// Banner ad.
        /// </summary>
        Banner,
        /// <summary>
        /// Interstitial ad.
        /// </summary>
        Interstitial,
        /// <summary>
        /// Rewarded ad.
        /// </summary>
        Rewarded
    }

    /// <summary>
    /// Banner ad positions.
    /// </summary>
    public enum BannerAdPosition
    {
        /// <summary>
        /// Values are implicit, from Top at 0 through BottomRight at 5. There is no Center, unlike
        /// GoogleMobileAds.Api.AdPosition, so the two position enums do not match one to one, and a
        /// cast between them keeps the number but not always the meaning.
        /// </summary>
        Top,
        Bottom,
        /// <summary>
        /// Corner positions follow the two edge positions, so Top and Bottom keep 0 and 1.
        /// </summary>
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    /// <summary>
    /// Supported ad networks serving banner ads.
    /// </summary>
    public enum BannerAdNetwork
    {
        /// <summary>
        /// AdMob by Google.
        /// </summary>
        AdMob = AdNetwork.AdMob,
        /// <summary>
        /// Heyzap.
        /// </summary>
        Heyzap = AdNetwork.Heyzap,

        /// <summary>
        /// No network is specified.
        /// </summary>
        None = AdNetwork.None
    }

    /// <summary>
    /// Supported ad networks serving interstitial ads.
    /// </summary>
    public enum InterstitialAdNetwork
    {
        /// <summary>
        /// AdMob by Google.
        /// </summary>
        AdMob = AdNetwork.AdMob,
        /// <summary>
        /// Chartboost.
        /// </summary>
        Chartboost = AdNetwork.Chartboost,
        /// <summary>
        /// Heyzap.
        /// </summary>
        Heyzap = AdNetwork.Heyzap,
        /// <summary>
        /// UnityAds.
        /// </summary>
        UnityAds = AdNetwork.UnityAds,

        /// <summary>
        /// No network is specified.
        /// </summary>
        None = AdNetwork.None
    }

    /// <summary>
    /// Supported ad networks serving rewarded ads.
    /// </summary>
    public enum RewardedAdNetwork
    {
        /// <summary>
        /// Chartboost.
        /// </summary>
        Chartboost = AdNetwork.Chartboost,
        /// <summary>
        /// Heyzap.
        /// </summary>
        Heyzap = AdNetwork.Heyzap,
        /// <summary>
        /// UnityAds.
        /// </summary>
        UnityAds = AdNetwork.UnityAds,

        /// <summary>
        /// No network is specified.
        /// </summary>
        None = AdNetwork.None
    }
}
