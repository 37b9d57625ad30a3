namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Processed In-App Purchases from the default client in-app purchase
    /// (also known as "IAB") interface provided by the Google Mobile Ads SDK.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Called when a purchase has completed.
        /// </summary>
        /// <param name="result">Completed purchase result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Gets a value indicating whether the specified sku is a valid purchase.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets the Android public key.
        /// </summary>
        /// <value>The Android public key.</value>
        string AndroidPublicKey { get; }
    }
}
