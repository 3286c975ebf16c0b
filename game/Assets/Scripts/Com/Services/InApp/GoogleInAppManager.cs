/*
 * Connects the store-independent purchase flow to Google Play billing. StartInit asks the store
 * about every product id in InAppDictionary and copies the returned price text, amount and
 * currency onto the matching InAppData, then reports to InAppController. PurchaseProduct applies a
 * product through OnProductPurchased only when the store reports it paid. RestorePurchases feeds
 * each restored id to OnProductRestored and then starts InAppController's restore check.
 */
using System.Linq;

namespace Assets.Scripts.Com.Services.InApp
{
    /// <summary>
    /// In-app purchases through Google Play billing.
    /// </summary>
    public class GoogleInAppManager : AbstractInAppManager
    {
        /// <summary>
        /// Fetches the store prices; products the store does not list keep their cached or
        /// default price.
        /// </summary>
        public override void StartInit()
        {
            GooglePlayBilling.QueryProducts(InAppDictionary.InApps.Select(a => a.InAppId).ToArray(), products =>
            {
                foreach (var product in products)
                {
                    var inApp = FindByStoreId(product.ProductId);
                    inApp.Price = product.Price;
                    inApp.PriceInt = product.PriceAmount;
                    inApp.CurrencyCode = product.CurrencyCode;
                }
                InAppController.ProductListReceived();
            });
        }

        public override void PurchaseProduct(InAppProductType productType)
        {
            var inApp = InAppDictionary.GetInAppDataByEnum(productType);
            GooglePlayBilling.Purchase(inApp.InAppId, isPaid =>
            {
                if (isPaid)
                    OnProductPurchased(inApp);
                else
                    InAppController.DebugInApp("Not bought: " + inApp.InAppId);
            });
        }

        public override void RestorePurchases()
        {
            GooglePlayBilling.Restore(productIds =>
            {
                foreach (var id in productIds)
                {
                    OnProductRestored(FindByStoreId(id));
                }
                // This runs only after every restored id has been queued, so the check sees the
                // whole restore at once.
                InAppController.StartCheckRestoredTransaction();
            });
        }

        /// <summary>
        /// Matches on the store id InAppId, not on the enum, and the first match in InApps wins.
        /// </summary>
        private static InAppData FindByStoreId(string productId)
        {
            return InAppDictionary.InApps.Find(a => a.InAppId == productId);
        }
    }
}
