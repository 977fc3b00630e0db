// Stand-ins for the store: PELDERIXInAppPurchases answers every purchase unpaid, through the
// listener's PurchaseCanceled, unless a test has approved the next one. Soomla's refresh is logged.
using UnityEngine;

public static class PELDERIXInAppPurchases
{
    static bool approveNext;

    /// <summary>For tests only: the next purchase is paid.</summary>
    public static void ApproveNextPurchase() => approveNext = true;

    public static void PurchaseItem(string sku, object listener)
    {
        string answer = approveNext ? "PurchaseSuccessful" : "PurchaseCanceled";
        approveNext = false;
        Debug.Log("Store: " + sku + " -> " + answer);
        listener.GetType().GetMethod(answer).Invoke(listener, new object[] { sku });
    }
}

namespace Soomla.Store
{
    public static class SoomlaStore
    {
        public static void RefreshMarketItemsDetails() => Debug.Log("Store: refresh market items");
    }
}

namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType { Success, Failure, Canceled, InvalidProduct }
}
