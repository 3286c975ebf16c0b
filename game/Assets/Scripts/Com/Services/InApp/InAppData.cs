/*
 * Describes one store product: its enum value, store id, optional preference key and default,
 * statistics id and purchase callback. Price, integer price and currency code are cached in
 * PlayerPrefs under keys built from InAppCachedPricePrefs. They fall back to the constructor's
 * defaults until a value is stored, so the last known store price survives restarts.
 */
using System;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Com.Services.InApp
{
    public class InAppData
    {
        public InAppProductType InApp;

        public string InAppId;

        public string PrefsName;
        public int PrefsDefaultValue;
        public string StatisticId;

        public bool Consumable;

        public Action OnPurchaseAction;

        public string InAppCachedPricePrefs;
        private string DefaultPrice;
        public string Price
        {
            get
            {
                return PlayerPrefs.GetString(InAppCachedPricePrefs, this.DefaultPrice);
            }
            set
            {
                PlayerPrefs.SetString(InAppCachedPricePrefs, value);
            }
        }

        /// <summary>
        /// Stored under the price key plus _PRICE_INT, so it does not clash with the string price.
        /// </summary>
        private int DefaultPriceInt;
        public int PriceInt
        {
            get
            {
                return PlayerPrefs.GetInt(string.Format("{0}_PRICE_INT", InAppCachedPricePrefs), this.DefaultPriceInt);
            }
            set
            {
                PlayerPrefs.SetInt(string.Format("{0}_PRICE_INT", InAppCachedPricePrefs), value);
            }
        }

        /// <summary>
        /// Has no default: reads an empty string until a code is saved under the key plus _CODE.
        /// </summary>
        public string CurrencyCode
        {
            get
            {
                return PlayerPrefs.GetString(string.Format("{0}_CODE", InAppCachedPricePrefs), string.Empty);
            }
            set
            {
                PlayerPrefs.SetString(string.Format("{0}_CODE", InAppCachedPricePrefs), value);
            }
        }

		/// <summary>
		/// DefaultPrice joins number and currency with no space, e.g. 99 and "$" give "99$".
		/// </summary>
		public InAppData(InAppProductType inApp, string inAppId, bool consumable, string prefsName, int prefsDefaultValue, Action onPurchaseAction, string inAppCachedPricePrefs, int defaultPrice, string defaultCurrency, string statisticId)
        {
            InApp = inApp;
            InAppId = inAppId;

            PrefsName = prefsName;
            PrefsDefaultValue = prefsDefaultValue;

            InAppCachedPricePrefs = inAppCachedPricePrefs;
            DefaultPrice = string.Format("{0}{1}", defaultPrice, defaultCurrency);

            DefaultPriceInt = defaultPrice;

            OnPurchaseAction = onPurchaseAction;

            StatisticId = statisticId;
        }

		/// <summary>
		/// Variant without a preference key; PrefsName stays null and PrefsDefaultValue 0.
		/// </summary>
		public InAppData(InAppProductType inApp, string inAppId, bool consumable, Action onPurchaseAction, string inAppCachedPricePrefs, int defaultPrice, string defaultCurrency, string statisticId)
		{
			InApp = inApp;
			InAppId = inAppId;
			
			InAppCachedPricePrefs = inAppCachedPricePrefs;
			DefaultPrice = string.Format("{0}{1}", defaultPrice, defaultCurrency);
			
			DefaultPriceInt = defaultPrice;
			
			OnPurchaseAction = onPurchaseAction;
			
			StatisticId = statisticId;
		}
    }
}
