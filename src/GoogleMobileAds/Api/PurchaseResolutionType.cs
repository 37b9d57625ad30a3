namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Resolution type for custom in-app purchase requests as supplied to
    /// <see cref="ICustomInAppPurchase.RecordResolution"/>.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The in-app purchase request could not be processed because of a
        /// failure or timeout.
        /// </summary>
        Failure = 0,
        /// <summary>
        /// The in-app purchase request has succeed and is being delivered to the
        /// user.
        /// </summary>
        Success = 1,
        /// <summary>
        /// The user or developer cancelled the in-app purchase request.
        /// </summary>
        Cancelled = 2,
        /// <summary>
        /// The product identified by the custom in-app purchase id is invalid.
        /// </summary>
        InvalidProduct = 3
    }
}
