// Stand-ins for Unity Ads (UnityEngine.Advertisements, an ad service) and Unity IAP
// (UnityEngine.Purchasing, a billing service), neither to be had here. An ad is always ready and
// plays to its end at once; of IAP only the types the purchase handlers take exist, and no store
// ever reports a purchase, so the player stays unpaid.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad played: " + (string.IsNullOrEmpty(placementId) ? "default placement" : placementId));
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Finished);
            }
        }
    }
}

namespace UnityEngine.Purchasing
{
    public class Product
    {
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }
}
