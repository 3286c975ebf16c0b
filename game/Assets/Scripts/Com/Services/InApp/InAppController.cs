/*
 * Static front for in-app purchases. A lazily created store manager, started from Start, does the
 * work. This class offers purchase and restore calls, the product-list event, the
 * connection-to-store overlay and top-up dialogs for keys and energy. The top-up calls pick a pack
 * from the shortfall, remember it in a static field and show a confirm dialog whose Yes buys that
 * pack. Restored transactions are checked after a short coroutine delay.
 */
using Assets.Scripts.Com;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Services.InApp
{
    public class InAppController : SingletonMonoBehaviour<InAppController>
    {
        /// <summary>
        /// Seconds CheckRestoredTransaction waits before asking the manager.
        /// </summary>
        public const float YieldRestoreTime = 1.5f;

        public static event Action onProductListReceived;

        [SerializeField]
        private GameObject _connectionToStore;

        public static NativeWindowLabels SuccesBuy = new NativeWindowLabels("Внимание!", "Покупка совершена", new[] { "OK" });
        public static NativeWindowLabels SuccesRestore = new NativeWindowLabels("Внимание!", "Восстановление покупок прошло успешно", new[] { "OK" });
        public static NativeWindowLabels NothingToRestore = new NativeWindowLabels("Внимание!", "Нет покупок доступных для восстановления", new[] { "OK" });
        public static NativeWindowLabels AlreadyRestore = new NativeWindowLabels("Внимание!", "Все доступные для восстановления покупки уже сделаны", new[] { "OK" });

        public static MobileSystemDialog WantToBuyKeyDialog = new MobileSystemDialog("У вас мало ключей!", "Хотите докупить {0} ключей за {1}?", "Да", "Нет");
        public static MobileSystemDialog WantToBuyEnergyDialog = new MobileSystemDialog("У вас мало энергии!", "Хотите докупить {0} энергии за {1}?", "Да", "Нет");

        /// <summary>
        /// Pack chosen by the last TryToBuyKeys or TryToBuyEnergy, and Buy reads it. A second
        /// dialog opened before the first is answered replaces it.
        /// </summary>
        private static InAppData _cachedInApp;

        /// <summary>
        /// Makes Show and Hide idempotent, so repeated calls toggle the overlay only once.
        /// </summary>
        private static bool _isShowedConnectionToStore = false;

        public static void DebugInApp(string message)
        {
        }

        private static AbstractInAppManager _inAppManager;
        /// <summary>
        /// Created on first use; every static purchase call goes through it.
        /// </summary>
        private static AbstractInAppManager InAppManager
        {
            get
            {
                if (_inAppManager == null)
                    _inAppManager = new GoogleInAppManager();
                return _inAppManager;
            }
        }

        void Start()
        {
            InAppManager.StartInit();
        }

        public static void PurchaseProduct(InAppProductType productType)
        {
            InAppManager.PurchaseProduct(productType);
        }

        public static void RestorePurchases()
        {
            InAppManager.RestorePurchases();
        }

        public static void ProductListReceived()
        {
            if (onProductListReceived != null)
                onProductListReceived();
        }

        /// <summary>
        /// Needs the singleton instance and its assigned overlay object.
        /// </summary>
        public static void ShowConnectionToStore()
        {
            if (!_isShowedConnectionToStore)
            {
                _isShowedConnectionToStore = true;
                Instance._connectionToStore.SetActive(true);
            }
        }

        public static void HideConnectionToStore()
        {
            if (_isShowedConnectionToStore)
            {
                _isShowedConnectionToStore = false;
                Instance._connectionToStore.SetActive(false);
            }
        }

        public static void ShowMessage(NativeWindowLabels message)
        {
            message.Show();
        }

        /// <summary>
        /// Picks the smallest pack covering the shortfall: up to 50 keys, up to 100, or more.
        /// Example: price 120 with 30 keys leaves 90, so keys100. A shortfall of zero or less still
        /// picks keys50. The dialog text gets the pack count and the cached store price.
        /// </summary>
        public static void TryToBuyKeys(int price, Action onCancel)
        {
            var needEnoughKeys = price - GlobalValues.Key;

            var finalPrice = string.Empty;

            if (needEnoughKeys <= 50)
            {
                _cachedInApp = InAppDictionary.GetInAppDataByEnum(InAppProductType.keys50);
                finalPrice = "50";
            }
            else if (needEnoughKeys > 50 && needEnoughKeys <= 100)
            {
                _cachedInApp = InAppDictionary.GetInAppDataByEnum(InAppProductType.keys100);
                finalPrice = "100";
            }
            else if (needEnoughKeys > 100)
            {
                _cachedInApp = InAppDictionary.GetInAppDataByEnum(InAppProductType.keys200);
                finalPrice = "200";
            }

            WantToBuyKeyDialog.Show(Buy, onCancel, new[] { finalPrice, _cachedInApp.Price });
        }

        private static void Buy()
        {
            PurchaseProduct(_cachedInApp.InApp);
        }

        /// <summary>
        /// Same rule with tiers of up to 1500, up to 5000 and above. Example: price 2000 with 100
        /// energy leaves 1900, giving energyPack2 and the text 5000; above 5000 it offers 10000.
        /// </summary>
        public static void TryToBuyEnergy(int price, Action onCancel)
        {
            var needEnoughEnergy = price - GlobalValues.Energy;

            var finalPrice = string.Empty;

            if (needEnoughEnergy <= 1500)
            {
                _cachedInApp = InAppDictionary.GetInAppDataByEnum(InAppProductType.energyPack1);
                finalPrice = "1500";
            }
            else if (needEnoughEnergy > 1500 && needEnoughEnergy <= 5000)
            {
                _cachedInApp = InAppDictionary.GetInAppDataByEnum(InAppProductType.energyPack2);
                finalPrice = "5000";
            }
            else if (needEnoughEnergy > 5000)
            {
                _cachedInApp = InAppDictionary.GetInAppDataByEnum(InAppProductType.energyPack3);
                finalPrice = "10000";
            }

            WantToBuyEnergyDialog.Show(Buy, onCancel, new[] { finalPrice, _cachedInApp.Price });
        }

        public static void StartCheckRestoredTransaction()
        {
            // Runs on the instance because static code cannot start coroutines.
            Instance.StartCoroutine(Instance.CheckRestoredTransaction());
        }

        private IEnumerator CheckRestoredTransaction()
        {
            yield return new WaitForSeconds(YieldRestoreTime);

            InAppManager.CheckRestoredTransaction();
        }
    }
}
