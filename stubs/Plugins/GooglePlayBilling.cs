// Stand-in for the Google Play billing service: answers every purchase unpaid unless a test sets AnswerPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Purchases answer AnswerPaid (false unless a test sets it); paid products are owned and come
/// back from Restore. QueryProducts answers the products of Listing that were asked for; the
/// listing is empty unless the host fills it. Host.Resetting clears all three.
/// </summary>
public static class GooglePlayBilling
{
    public class Product
    {
        public string ProductId;
        public string Price;
        public int PriceAmount;
        public string CurrencyCode;
    }

    public static bool AnswerPaid;

    public static readonly List<Product> Listing = new List<Product>();

    private static readonly List<string> _owned = new List<string>();

    static GooglePlayBilling()
    {
        Host.Resetting += () =>
        {
            AnswerPaid = false;
            Listing.Clear();
            _owned.Clear();
        };
    }

    public static void QueryProducts(string[] productIds, Action<List<Product>> onResult)
    {
        Host.Note("Google Play billing: query " + string.Join(", ", productIds));
        onResult(Listing.FindAll(a => Array.IndexOf(productIds, a.ProductId) >= 0));
    }

    public static void Purchase(string productId, Action<bool> onResult)
    {
        bool isPaid = AnswerPaid;
        Host.Note("Google Play billing: purchase " + productId + (isPaid ? " paid" : " not paid"));
        if (isPaid)
            _owned.Add(productId);
        onResult(isPaid);
    }

    public static void Restore(Action<string[]> onResult)
    {
        Host.Note("Google Play billing: restore " + string.Join(", ", _owned));
        onResult(_owned.ToArray());
    }
}
