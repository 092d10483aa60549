/// <summary>
/// What the billing service answers a purchase with.
/// </summary>
public interface IGSSInAppPurchases {
	void PurchaseSuccessful(string sku);
	void PurchaseCanceled(string sku);
}
