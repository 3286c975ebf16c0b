using System.Collections.Generic;

namespace Assets.Scripts.Com.Services.InApp
{
    /// <summary>
    /// The store-independent part of in-app purchases: applying bought products and checking what
    /// a restore brought back. Subclasses talk to their store.
    /// </summary>
    public abstract class AbstractInAppManager
    {
        private readonly List<InAppData> _restored = new List<InAppData>();

        public abstract void StartInit();

        public abstract void PurchaseProduct(InAppProductType productType);

        /// <summary>
        /// Implementations pass each restored product to OnProductRestored, then call
        /// InAppController.StartCheckRestoredTransaction.
        /// </summary>
        public abstract void RestorePurchases();

        protected void OnProductPurchased(InAppData inApp)
        {
            inApp.OnPurchaseAction();
            StatisticController.LogEvent("PROFIT", "buy_inapp", inApp.StatisticId, inApp.PriceInt);
            InAppController.ShowMessage(InAppController.SuccesBuy);
        }

        /// <summary>
        /// Only kept upgrades are restored; keys and energy were used up when bought.
        /// </summary>
        protected void OnProductRestored(InAppData inApp)
        {
            if (inApp.PrefsName != null)
                _restored.Add(inApp);
        }

        /// <summary>
        /// Applies the restored upgrades not yet kept on this device and tells the user the result.
        /// </summary>
        public void CheckRestoredTransaction()
        {
            InAppController.HideConnectionToStore();

            if (_restored.Count == 0)
            {
                InAppController.ShowMessage(InAppController.NothingToRestore);
                return;
            }

            var toApply = _restored.FindAll(a => !InAppDictionary.IsKept(a));
            toApply.ForEach(a => a.OnPurchaseAction());
            _restored.Clear();

            InAppController.ShowMessage(toApply.Count > 0 ? InAppController.SuccesRestore : InAppController.AlreadyRestore);
        }
    }
}
