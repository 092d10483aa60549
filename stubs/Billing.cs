// Stand-in for the billing service (not its code): no store is reachable here, so every purchase
// answers unpaid and a restore finds nothing. Only a test's own call may set answerPaid.
using UnityEngine;

public static class PELDERIXInAppPurchases
{
	public static bool answerPaid;

	public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
	{
		Debug.Log("Billing: " + sku + (answerPaid ? " paid" : " unpaid"));
		if (answerPaid) listener.PurchaseSuccessful(sku);
		else listener.PurchaseCanceled(sku);
	}

	public static void restorePurchases(PELDERIXStore store)
	{
		Debug.Log("Billing: restore");
		store.onRestoreTransactionsFinished(answerPaid);
	}
}
