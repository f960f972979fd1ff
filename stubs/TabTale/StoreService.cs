// Stand-in for the store (in-app purchases) of TabTale's SDK. It answers unpaid: nothing is purchased and every
// purchase fails. Only a test's own call (SetPurchasedForTest) may mark a product as purchased.
using System;
using System.Collections.Generic;

namespace TabTale
{
    public static class StoreService
    {
        static readonly HashSet<string> s_Purchased = new HashSet<string>();

        public static bool IsPurchased(string productId) => s_Purchased.Contains(productId);

        /// <summary>Asks to buy the product; the answer, false, comes back through onResult.</summary>
        public static void Purchase(string productId, Action<bool> onResult)
        {
            Console.Out.WriteLine($"Store: purchase of {productId} failed (unpaid)");
            onResult?.Invoke(false);
        }

        /// <summary>For tests only: marks a product as purchased, or not.</summary>
        public static void SetPurchasedForTest(string productId, bool purchased)
        {
            if (purchased) s_Purchased.Add(productId);
            else s_Purchased.Remove(productId);
        }
    }

    /// <summary>Stand-in for the SDK's network check; the game only has it injected.</summary>
    public class NetworkCheck { }
}
