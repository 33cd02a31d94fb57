// Stand-in for the OpenIAB billing plugin (OnePF): answers unpaid. Init reports billing supported for a known store;
// an inventory query lists the requested SKUs' details; there are no purchases and a purchase fails, unless a test's
// own call marks a SKU owned (BillingStandIn.MarkOwned). Answers come on the next frame through OpenIABEventManager.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OpenIABEventManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<OnePF.Inventory> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<OnePF.Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<OnePF.Purchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
    public static event Action restoreSucceededEvent;
    public static event Action<string> restoreFailedEvent;
    public static event Action<string> transactionRestoredEvent;

    static OpenIABEventManager()
    {
        Host.Resetting += () =>
        {
            billingSupportedEvent = null;
            billingNotSupportedEvent = null;
            queryInventorySucceededEvent = null;
            queryInventoryFailedEvent = null;
            purchaseSucceededEvent = null;
            purchaseFailedEvent = null;
            consumePurchaseSucceededEvent = null;
            consumePurchaseFailedEvent = null;
            restoreSucceededEvent = null;
            restoreFailedEvent = null;
            transactionRestoredEvent = null;
        };
    }

    internal static void BillingSupported(bool supported)
    {
        if (supported && billingSupportedEvent != null) billingSupportedEvent();
        if (!supported && billingNotSupportedEvent != null) billingNotSupportedEvent("Billing service unavailable on device.");
    }

    internal static void InventoryQueried(OnePF.Inventory inventory)
    {
        if (inventory != null && queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory);
        if (inventory == null && queryInventoryFailedEvent != null) queryInventoryFailedEvent("Billing is not set up.");
    }

    internal static void Purchased(OnePF.Purchase purchase, string sku)
    {
        if (purchase != null && purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
        if (purchase == null && purchaseFailedEvent != null) purchaseFailedEvent(6, "Purchase of '" + sku + "' was not paid.");
    }

    internal static void Consumed(OnePF.Purchase purchase, bool consumed)
    {
        if (consumed && consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
        if (!consumed && consumePurchaseFailedEvent != null) consumePurchaseFailedEvent("Item not owned.");
    }
}

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING, VERIFY_SKIP, VERIFY_ONLY_KNOWN }

    public enum SearchStrategy { INSTALLER, BEST_FIT, INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public SearchStrategy storeSearchStrategy;
        public string[] availableStoreNames;
        public string[] prefferedStoreNames;
        public Dictionary<string, string> storeKeys;
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
        public const string STORE_AMAZON = "com.amazon.apps";
        public const string STORE_SAMSUNG = "com.samsung.apps";
        public const string STORE_NOKIA = "com.nokia.nstore";
        public const string STORE_SKUBIT = "com.skubit.android";
        public const string STORE_SKUBIT_TEST = "net.skubit.android";
        public const string STORE_YANDEX = "com.yandex.store";
        public const string STORE_APPLAND = "Appland";
        public const string STORE_SLIDEME = "SlideME";
        public const string STORE_APTOIDE = "cm.aptoide.pt";

        internal static readonly string[] All = { STORE_GOOGLE, STORE_AMAZON, STORE_SAMSUNG, STORE_NOKIA, STORE_SKUBIT, STORE_SKUBIT_TEST, STORE_YANDEX, STORE_APPLAND, STORE_SLIDEME, STORE_APTOIDE };
    }

    public class SkuDetails
    {
        public string Sku;
        public string Title;
        public string Description;
        public string Price;
    }

    public class Purchase
    {
        public string Sku;
    }

    public class Inventory
    {
        private readonly List<SkuDetails> m_skus;
        private readonly List<Purchase> m_purchases;

        internal Inventory(List<SkuDetails> skus, List<Purchase> purchases)
        {
            m_skus = skus;
            m_purchases = purchases;
        }

        public List<SkuDetails> GetAllAvailableSkus() { return m_skus; }

        public List<Purchase> GetAllPurchases() { return m_purchases; }
    }

    /// <summary>The store's side of the stand-in (stand-in only): which SKUs this account owns, set by a test's own call.</summary>
    public static class BillingStandIn
    {
        internal static readonly HashSet<string> Owned = new HashSet<string>();

        static BillingStandIn()
        {
            Host.Resetting += () =>
            {
                Owned.Clear();
                OpenIAB.s_setUp = false;
            };
        }

        public static void MarkOwned(string sku)
        {
            Owned.Add(sku);
        }
    }

    public static class OpenIAB
    {
        internal static bool s_setUp;

        public static void init(Options options)
        {
            // Billing counts as supported here only when a preferred store name is one of the
            // listed store constants; the other options are ignored, and no store service on the
            // device is bound as the real plugin does.
            var supported = options.prefferedStoreNames != null && options.prefferedStoreNames.Any(s => OpenIAB_Android.All.Contains(s));
            Host.NextFrame(() =>
            {
                s_setUp = supported;
                OpenIABEventManager.BillingSupported(supported);
            });
        }

        public static void queryInventory(string[] skus)
        {
            // Details are built from the SKU names alone, with a fixed price of 0.99, where the
            // real plugin asks the store for them; a SKU appears among the purchases only after
            // BillingStandIn.MarkOwned.
            Host.NextFrame(() => OpenIABEventManager.InventoryQueried(!s_setUp ? null : new Inventory(
                skus.Select(s => new SkuDetails { Sku = s, Title = s, Description = s, Price = "0.99" }).ToList(),
                skus.Where(BillingStandIn.Owned.Contains).Select(s => new Purchase { Sku = s }).ToList())));
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            // No purchase flow opens: the purchase succeeds only for a SKU already marked owned,
            // and the developer payload is ignored.
            Host.NextFrame(() => OpenIABEventManager.Purchased(s_setUp && BillingStandIn.Owned.Contains(sku) ? new Purchase { Sku = sku } : null, sku));
        }

        public static void consumeProduct(Purchase purchase)
        {
            Host.NextFrame(() => OpenIABEventManager.Consumed(purchase, s_setUp && BillingStandIn.Owned.Remove(purchase.Sku)));
        }

        public static void unbindService()
        {
            s_setUp = false;
        }
    }
}
