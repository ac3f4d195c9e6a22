// Stand-in for the publisher's in-app purchase kit (a billing service: not rebuilt). The store
// answers unpaid; only a test's own call may set it to pay.
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseFailed(string id);
}

public static class GSSInAppPurchases
{
    internal static bool pays;

    public static void PurchaseItem(string id, IGSSInAppPurchases receiver)
    {
        Debug.Log("Purchase requested " + id);
        if (pays) receiver.PurchaseSuccessful(id);
        else receiver.PurchaseFailed(id);
    }
}
