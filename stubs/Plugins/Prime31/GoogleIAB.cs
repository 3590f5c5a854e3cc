// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager's events, GooglePurchase).
// This phone never pays: purchaseProduct ends in purchaseFailedEvent and queryInventory reports nothing owned.
// The one way a purchase succeeds is a test's own call to GoogleIAB.CompletePurchaseForTest.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GooglePurchase
{
    public string productId, orderId, purchaseToken, signature, originalJson;
    // A purchase record as Google sends it; originalJson is built from the fields. Nobody signs it here.
    public GooglePurchase(string productId, string orderId, string purchaseToken)
    {
        this.productId = productId; this.orderId = orderId; this.purchaseToken = purchaseToken; signature = "";
        originalJson = System.Text.Json.JsonSerializer.Serialize(new Dictionary<string, object>
        {
            ["orderId"] = orderId, ["productId"] = productId, ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            ["purchaseState"] = 0, ["purchaseToken"] = purchaseToken,
        });
    }
    public override string ToString() => "GooglePurchase(" + productId + ", order " + orderId + ")";
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent, consumePurchaseFailedEvent;
    public static event Action<List<GooglePurchase>> queryInventorySucceededEvent;

    internal static void BillingSupported() => billingSupportedEvent?.Invoke();
    internal static void Purchase(GooglePurchase p, string error) { if (p != null) purchaseSucceededEvent?.Invoke(p); else purchaseFailedEvent?.Invoke(error); }
    internal static void Consume(GooglePurchase p, string error) { if (p != null) consumePurchaseSucceededEvent?.Invoke(p); else consumePurchaseFailedEvent?.Invoke(error); }
    internal static void Inventory(List<GooglePurchase> owned) => queryInventorySucceededEvent?.Invoke(owned);
}

public static class GoogleIAB
{
    static string publicKey;
    static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
    static void Log(string s) => Debug.Log("[GoogleIAB] " + s);

    public static void init(string key)
    {
        Log("init (public key of " + (key ?? "").Length + " characters)");
        publicKey = key ?? "";
        // The stub raises billingSupportedEvent after 0.1 s for any key, including null or empty,
        // and never checks it; with the real plug-in, the phone's Google Play billing service
        // decides whether billing is supported.
        PluginCallbacks.Later(0.1f, GoogleIABManager.BillingSupported);
    }

    public static void purchaseProduct(string sku)
    {
        Log("purchaseProduct " + sku);
        string error = publicKey == null ? "billing is not set up: GoogleIAB.init has not been called"
                                         : "purchase of " + sku + " was not paid (no payment is possible on this phone)";
        PluginCallbacks.Later(0.5f, () => { Log("purchase failed: " + error); GoogleIABManager.Purchase(null, error); });
    }

    public static void consumeProduct(string sku)
    {
        Log("consumeProduct " + sku);
        var p = owned.FirstOrDefault(o => o.productId == sku);
        PluginCallbacks.Later(0.2f, () =>
        {
            bool ok = p != null && owned.Remove(p);
            Log(ok ? "consumed " + sku : "consume failed: " + sku + " is not owned");
            GoogleIABManager.Consume(ok ? p : null, sku + " is not owned");
        });
    }

    public static void queryInventory(string[] skus)
    {
        Log("queryInventory " + string.Join(", ", skus ?? new string[0]));
        var found = owned.Where(o => skus != null && skus.Contains(o.productId)).ToList();
        PluginCallbacks.Later(0.2f, () =>
        {
            Log("inventory: " + (found.Count == 0 ? "nothing owned" : string.Join(", ", found.Select(f => f.productId))));
            GoogleIABManager.Inventory(found);
        });
    }

    // For tests only: the test itself completes a purchase; it becomes owned and purchaseSucceededEvent is raised now.
    public static void CompletePurchaseForTest(GooglePurchase purchase)
    {
        if (purchase == null) throw new ArgumentNullException(nameof(purchase));
        Log("purchase completed by a test: " + purchase.productId);
        owned.Add(purchase);
        GoogleIABManager.Purchase(purchase, null);
    }
}
