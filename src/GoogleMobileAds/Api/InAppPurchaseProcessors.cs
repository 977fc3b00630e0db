using System;

/// <summary>
/// The type of in-app purchase to be made.
/// </summary>
public enum ProductType
{
    /// <summary>
    /// Consumable comes first, so an unassigned ProductType defaults to it (value 0).
    /// </summary>
    Consumable,
    /// <summary>
    /// NonConsumable is 1. Values are implicit, so inserting a member above shifts any stored
    /// integer meaning.
    /// </summary>
    NonConsumable
}

namespace GoogleMobileAds.Api
{
 
    /// <summary>
    /// Represents the result of an in-app purchase that is attempting to be made.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the identifier of the product being purchased.
        /// </summary>
        string ProductId { get;}

        /// <summary>
        /// Call this method to indicate the purchase has completed successfully or that the
        /// purchase has been deferred, for example due to requiring parental approval.
        /// </summary>
        void FinishPurchase();
    }


     
    /// <summary>
    /// Represents a custom in-app purchase.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the identifier for the item being purchased.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the purchase resolution.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }


   
    /// <summary>
    /// A delegate that processes the result of an in-app purchase to purchase a sku.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Gets the public key for the android app. To obtain the public key, go
        /// to the app's Google Play Developer Console, go to the Services &amp; APIs
        /// tab under "Monetization", and use the key under the "Your license key
        /// for this application" section.
        /// </summary>
        /// <value>The android public key.</value>
        string AndroidPublicKey { get;}

        /// <summary>
        /// Processes the completed in app purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether the sku is a valid purchase.
        /// </summary>
        /// <returns><c>true</c> if is valid purchase the specified sku; otherwise, <c>false</c>.</returns>
        /// <param name="sku">Sku.</param>
        bool IsValidPurchase(string sku);
    }
    
        /// <summary>
        /// A delegate to process custom in-app purchases.
        /// </summary>
        public interface ICustomInAppPurchaseProcessor
        {
            /// <summary>
            /// The purchase object exposes its ProductId and takes the outcome through
            /// RecordResolution.
            /// </summary>
            void ProcessInAppPurchase(ICustomInAppPurchase purchase);
        }

}
