/// <summary>
/// What the coin store (PELDERIXStore) calls back on the screen that opened it: MainMenu or HUD.
/// </summary>
public interface IGSSStore {
	void PurchaseCompleted(string sku, bool status, int coinsInHand);
	void BuyItemSuccess(PELDERIXStore.ItemNameUnlockByCoins itemName, bool status, int coinsInHand);
	void ShowLevelReward(bool status, int reward, int coinsInHand);
	void ShowVideoReward(int pCoinsInHand);
}
