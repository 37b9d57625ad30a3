namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for receiving notifications about in-app purchases initiated
    /// by the user with creatives that include the Google Mobile Ads SDK's
    /// custom in-app purchase macro.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID associated with the in-app purchase request.
        /// </summary>
        /// <returns>Product ID</returns>
        string ProductId { get; }

        /// <summary>
        /// Records the resolution of this in-app purchase request. In-app
        /// purchase clients should call this method to notify the Google Mobile
        /// Ads SDK of the final resolution of an in-app purchase request.
        /// </summary>
        /// <param name="resolution">In-app purchase request resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
