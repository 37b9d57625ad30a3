namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Model for information about a successful in-app purchase using the
    /// default client-side in-app purchase interface provided by the Google
    /// Mobile Ads SDK.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product identifier, also known as the sku.
        /// </summary>
        /// <value>The product identifier.</value>
        string ProductId { get; }

        /// <summary>
        /// Finishs the purchase. Clients should NEVER call Purchaser.ConfirmPendingPurchase
        /// and rather call this method when ready to acknowldege that a purchase
        /// has been processed.
        /// </summary>
        void FinishPurchase();
    }
}
