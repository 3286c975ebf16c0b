/*
 * Holds the catalogue of nine products and reads the kept upgrades from PlayerPrefs. Each
 * consumable entry adds keys or energy to GlobalValues when its purchase action runs. Each upgrade
 * entry carries a PlayerPrefs name with default 0 and an action that writes 1 there. IsKept
 * compares the stored value with 1, so any other stored value counts as not bought. The three Is
 * helpers look up an entry by its enum and read its flag; IsAdActive is the inverse of the
 * remove-ads flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Com.Services.InApp
{
    /// <summary>
    /// The store's products, one per InAppProductType. Keys and energy are added at once; addHearts,
    /// energyMultiplier and removeAds are upgrades kept in PlayerPrefs, 1 once bought.
    /// </summary>
    public static class InAppDictionary
    {
        /// <summary>
        /// Every entry gets this currency at first. StartInit replaces it with the store's currency
        /// code for each product the store returns.
        /// </summary>
        private const string Currency = "RUB";
        private const string HeartsUpgradePrefs = "HEALTHUPGRADE";
        private const string EnergyMultiplierPrefs = "ENERGYUPGRADEMULT";
        private const string RemoveAdsPrefs = "REMOVEADS";

        public static readonly List<InAppData> InApps = new List<InAppData>
        {
            new InAppData(InAppProductType.keys50, "keys_50", true, () => GlobalValues.Key += 50, "KEYS50_PRICE", 75, Currency, "keys_50"),
            new InAppData(InAppProductType.keys100, "keys_100", true, () => GlobalValues.Key += 100, "KEYS100_PRICE", 149, Currency, "keys_100"),
            new InAppData(InAppProductType.keys200, "keys_200", true, () => GlobalValues.Key += 200, "KEYS200_PRICE", 229, Currency, "keys_200"),
            new InAppData(InAppProductType.energyPack1, "energy_1500", true, () => GlobalValues.Energy += 1500, "ENERGY1500_PRICE", 75, Currency, "energy_1500"),
            new InAppData(InAppProductType.energyPack2, "energy_5000", true, () => GlobalValues.Energy += 5000, "ENERGY5000_PRICE", 149, Currency, "energy_5000"),
            new InAppData(InAppProductType.energyPack3, "energy_10000", true, () => GlobalValues.Energy += 10000, "ENERGY10000_PRICE", 229, Currency, "energy_10000"),
            new InAppData(InAppProductType.addHearts, "add_hearts", false, HeartsUpgradePrefs, 0, () => Keep(HeartsUpgradePrefs), "ADDHEARTS_PRICE", 149, Currency, "add_hearts"),
            new InAppData(InAppProductType.energyMultiplier, "energy_multiplier", false, EnergyMultiplierPrefs, 0, () => Keep(EnergyMultiplierPrefs), "ENERGYMULT_PRICE", 149, Currency, "energy_multiplier"),
            new InAppData(InAppProductType.removeAds, "remove_ads", false, RemoveAdsPrefs, 0, () => Keep(RemoveAdsPrefs), "REMOVEADS_PRICE", 149, Currency, "remove_ads")
        };

        /// <summary>
        /// Writes 1, the value IsKept looks for. Nothing in this class sets the flag back to 0.
        /// </summary>
        private static void Keep(string prefsName)
        {
            PlayerPrefs.SetInt(prefsName, 1);
        }

        /// <summary>
        /// Whether a kept upgrade has been bought.
        /// </summary>
        public static bool IsKept(InAppData inApp)
        {
            // Before any purchase the key is missing, so the default 0 comes back and the upgrade
            // counts as not bought.
            return PlayerPrefs.GetInt(inApp.PrefsName, inApp.PrefsDefaultValue) == 1;
        }

        public static InAppData GetInAppDataByEnum(InAppProductType inApp)
        {
            return InApps.Find(a => a.InApp == inApp);
        }

        public static bool IsHeartsUpgrade()
        {
            return IsKept(GetInAppDataByEnum(InAppProductType.addHearts));
        }

        public static bool IsEnergyMultiplier()
        {
            return IsKept(GetInAppDataByEnum(InAppProductType.energyMultiplier));
        }

        public static bool IsAdActive()
        {
            // Ads stay active until remove_ads is kept; a stored 1 gives false here, and a missing
            // key gives true.
            return !IsKept(GetInAppDataByEnum(InAppProductType.removeAds));
        }
    }
}
