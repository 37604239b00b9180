namespace EasyMobile
{
    /// <summary>
    /// Supported Android stores.
    /// </summary>
    public enum IAPAndroidStore
    {
        /// <summary>
        /// Represents Google Play store.
        /// </summary>
        GooglePlay,
        /// <summary>
        /// Represents Amazon AppStore. 
        /// </summary>
        AmazonAppStore,
        /// <summary>
        /// Represents Samsung Apps store.
        /// </summary>
        SamsungApps,

        /// <summary>
        /// No Android store is explicitly specified. This is only for internal use and selecting this option 
        /// will cause the store to be automatically specified.
        /// </summary>
        NotSpecified = 3
    }

    /// <summary>
    /// Values are implicit, from AmazonApps at 0 to WindowsStore at 5. GooglePlay here is 2, but in
    /// IAPAndroidStore it is 0, so convert between the two by name rather than by number.
    /// </summary>
    public enum IAPStore
    {
        AmazonApps,
        AppleAppStore,
        GooglePlay,
        MacAppStore,
        SamsungApps,
        WindowsStore
    }

    /// <summary>
    /// IAP product types.
    /// </summary>
    public enum IAPProductType
    {
        /// <summary>
        /// A type of product that can be purchased repeatedly and is used up.
        /// </summary>
        Consumable = 0,
        /// <summary>
        /// A type of product that users buy one time and own permanently, i.e. they can restore the purchase on a new device.
        /// </summary>
        NonConsumable = 1,
        /// <summary>
        /// A type of product that is automatically renewed until cancelled by a user.
        /// </summary>
        Subscription = 2
    }
}
