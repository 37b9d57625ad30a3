namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Allows responding to custom in-app purchases initiated from within a
    /// properly formatted ad as described here:
    /// https://developers.google.com/mobile-ads-sdk/docs/dfp/unity/iap
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Invoked when the ad has indicated an in-app purchase is initiated by the
        /// user. Called on the Unity main thread.
        /// </summary>
        /// <param name="purchase">Purchase request where
        /// <see cref="ICustomInAppPurchase.RecordResolution">RecordResolution</see>
        /// must be called, exactly once.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
