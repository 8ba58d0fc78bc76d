// Stand-in for the in-app purchase plug-in (a billing service, not rebuilt here): every purchase
// answers PurchaseFailed (unpaid), unless a test's own call has set that item paid.
using System.Collections.Generic;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseFailed(string id);
}

public class PELDERIXInAppPurchases
{
    public class SKU
    {
        public string ID;
    }

    public static readonly PELDERIXInAppPurchases instance = new PELDERIXInAppPurchases();
    /// <summary>Items paid for; only a test's own call adds one.</summary>
    public static readonly HashSet<string> paid = new HashSet<string>();

    public SKU[] SKUS =
    {
        new SKU { ID = "remove_ads" }, new SKU { ID = "unlock_career_levels" },
        new SKU { ID = "item_2" }, new SKU { ID = "unlock_challenge_levels" },
    };

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        bool isPaid = paid.Contains(id);
        Debug.Log("Purchase " + id + (isPaid ? ": paid" : ": failed, unpaid"));
        if (isPaid) listener.PurchaseSuccessful(id);
        else listener.PurchaseFailed(id);
    }
}
