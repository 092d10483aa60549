/*
 * Keeps the player's coin balance in PlayerPrefs and handles coin purchases, level rewards,
 * rewarded-video payouts and real-money purchase results. One instance survives scene loads and is
 * reached through Instance. Callers pass themselves as a context, which is kept as the static
 * IGSSStore receiver for later callbacks. A coin purchase starts in showConfirmationDialog, which
 * stores the item, price and ID in fields. The dialog's confirm button then calls the
 * parameterless BuyItemByCoins, which replays them. Price tables for vehicles, ninjas and swords
 * are built in Awake and indexed from item ID 1.
 */
using UnityEngine;

using UnityEngine.UI;

public class PELDERIXStore : MonoBehaviour, IGSSInAppPurchases{
	
	/// <summary>
	/// Items sold for coins; None marks that no purchase is pending.
	/// </summary>
	public enum ItemNameUnlockByCoins
	{
		SingleLevel,
		Levels,
		SingleEpisode,
		Episodes,
		SingleVehicle,
		Vehicles,
		DamageRepair,
		Get5Arrows,
		Get10Arrows,
		Get50Arrows,
		Get5Surriken,
		Get10Surriken,
		Get50Surriken,
		SingleNinja,
		Ninjas,
		Claw,
		UpMask,
		DownMask,
		Sword,
		None
	}
	
	public GameObject limitedCoinsDialog;
	public GameObject confirmationDialog;
	/// <summary>
	/// Balance that getCoins returns when no coin value has been saved yet.
	/// </summary>
	public const int Default_Coins_In_Hand = 999;
	/// <summary>
	/// Coins counted as one dollar; it is also the base vehicle price and the base of
	/// level-complete bonuses.
	/// </summary>
	public const int Coins_Per_Doller = 2000;
	public const int Total_Locked_Levels_Per_Episode = 9;	
	public const int Total_Locked_Vehicles_In_Game = 4;
	public const int Total_Locked_Episode_In_Game = 2;
	public const int Total_Locked_Ninjas_In_Game = 4;
	public const int Total_Locked_Sword_In_Game = 5;
	
	public const int Episode_Unlock_Price_In_Doller = 2;
	public const int Vehicles_Unlock_Price_In_Doller = 4;
	public const int Ninjas_Unlock_Price_In_Doller = 3;
	public const int Sword_Unlock_Price_In_Doller = 3;
	public const float Damage_Repair_Price_In_Doller = 0.25f;
	
    /// <summary>
    /// The single live instance, set by the first Awake and read through Instance.
    /// </summary>
    public static PELDERIXStore gssstore;
	
	ItemNameUnlockByCoins currentItemSelected = ItemNameUnlockByCoins.None;

	int[] vehiclePrices, ninjaPrices, swordsPrices;
	
	/// <summary>
	/// Object hidden after a successful purchase; every coin purchase overwrites it, and
	/// PurchaseSuccessful hides it too.
	/// </summary>
	GameObject hideItemAfterPurcheded = null;
	GameObject removeAdsBtn = null;
	/// <summary>
	/// Pending-confirmation state written by showConfirmationDialog and replayed by the
	/// parameterless BuyItemByCoins.
	/// </summary>
	int RequiredCoins = 0;
	/// <summary>
	/// Sheet shown while a store purchase is in progress and hidden on success or cancel.
	/// </summary>
	GameObject hideObjAfterPurchased = null;
	int CurrentItem = 0;
	/// <summary>
	/// Receiver of purchase, reward and video callbacks. It is replaced only when a non-null
	/// context is passed, and the as cast leaves it null if that context does not implement
	/// IGSSStore.
	/// </summary>
	static IGSSStore callbackObj;
	public GameObject storeMenu;
			
	PELDERIXStore(){
		 
	}
	
	public static PELDERIXStore Instance
	{
        get { return gssstore; }
    }
	
	public const string Coins_PP_Name = "coinsInHand";
	
	/// <summary>
	/// Returns each listed item's fixed or table price and ignores the coins passed in; unlisted
	/// items such as Get5Arrows return the passed value unchanged. Table lookups use pCurrentItem -
	/// 1, so IDs start at 1 and ID 0 throws.
	/// </summary>
	int getItemPrice(ItemNameUnlockByCoins pItemName, int coins, int pCurrentItem){
		switch( pItemName ) {
            case ItemNameUnlockByCoins.SingleLevel:
                coins = 444;
                break;
			case ItemNameUnlockByCoins.SingleEpisode:
                coins = 4000;
				break;
			case ItemNameUnlockByCoins.SingleVehicle:
				coins =  vehiclePrices[pCurrentItem - 1];
				break;
			case ItemNameUnlockByCoins.Vehicles:
                coins = 8000;
				break;
			case ItemNameUnlockByCoins.Episodes:
                coins = 8000;
				break;
			case ItemNameUnlockByCoins.Levels:
                 coins = 3556;
				break;
			case ItemNameUnlockByCoins.DamageRepair:
                coins = 8000;
				break;
			case ItemNameUnlockByCoins.SingleNinja:
		 		coins =  ninjaPrices[pCurrentItem - 1];
				break;
			case ItemNameUnlockByCoins.Ninjas:
				// Sums the prices of every locked ninja, skipping characterUnlocked[0] and mapping
				// character i to ninjaPrices[i - 1]. With table values near 1200, 1350, 1650 and
				// 1800, locking characters 1 and 3 gives about 1200 + 1650 = 2850.
				coins = 0;
	 
				for (int i = 1; i < GameConstants.characterUnlocked.Length; i++) {
						if ( GameConstants.characterUnlocked [i] ==false ) {
							coins = coins + ninjaPrices [i - 1];
					}
				}
				break;
			case ItemNameUnlockByCoins.Claw:
                coins = 1000;
				break;
			case ItemNameUnlockByCoins.UpMask:
                coins = 1000;
				break;
			case ItemNameUnlockByCoins.DownMask:
                coins = 666;
				break;
			case ItemNameUnlockByCoins.Sword:
				coins =  swordsPrices[pCurrentItem - 1];
				break;
        }
		
		return coins;
	}

	/// <summary>
	/// Builds the question using the same price rules as getItemPrice, so the amount shown matches
	/// what BuyItemByCoins charges; any price change must be made in both. Unlisted items get the
	/// generic text with the passed pCoins.
	/// </summary>
	string getDialogText(ItemNameUnlockByCoins pItemName, int pCoins, int pCurrentItem){
		
		string diloagText = "Do you want to buy this item by "+pCoins+" coins?";
		
		switch( pItemName ) {
            case ItemNameUnlockByCoins.SingleLevel:
                 pCoins = 444;
                diloagText = "Do you want to unlock this level by "+pCoins+" coins?";
                break;
			case ItemNameUnlockByCoins.SingleEpisode:
				pCoins = 4000;
				diloagText = "Do you want to unlock this episode by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.SingleVehicle:
				pCoins =  vehiclePrices[pCurrentItem - 1];
				diloagText = "Do you want to unlock this vehicle by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.Vehicles:
				pCoins = 8000;
                diloagText = "Do you want to unlock all vehicles by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.Episodes:
                pCoins = 8000;
                    
                diloagText = "Do you want to unlock all episodes by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.Levels:
                pCoins = 3556;
                diloagText = "Do you want to unlock all levels by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.DamageRepair:
                pCoins = 8000;
                diloagText = "Do you want to repair by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.SingleNinja:
		 		pCoins =  ninjaPrices[pCurrentItem - 1];
				diloagText = "Do you want to unlock this ninja by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.Ninjas:
				pCoins = 0;
	 
				for (int i = 1; i < GameConstants.characterUnlocked.Length; i++) {
						if ( GameConstants.characterUnlocked [i] ==false ) {
							pCoins = pCoins + ninjaPrices [i - 1];
					}
				}
					
				diloagText = "Do you want to unlock all ninjas by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.Claw:
                pCoins = 1000;
				diloagText = "Do you want to unlock this Claw by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.UpMask:
                pCoins = 1000;
				diloagText = "Do you want to unlock this Head Mask by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.DownMask:
                pCoins = 666;
				diloagText = "Do you want to unlock this Mouth Mask by "+pCoins+" coins?";
				break;
			case ItemNameUnlockByCoins.Sword:
				pCoins =  swordsPrices[pCurrentItem - 1];
				diloagText = "Do you want to unlock this sword by "+pCoins+" coins?";
				break;
        }
		
		return diloagText;
		
	}
	
	/// <summary>
	/// While enabled, a rewarded-video event grants coins; unsubscribing on disable keeps a
	/// disabled or destroyed copy from paying out as well.
	/// </summary>
	void OnEnable() {
		ConsoliAds.onRewardedVideoAdShownEvent += showRewardedVideo;
	}
		
	void OnDisable() {
		ConsoliAds.onRewardedVideoAdShownEvent -= showRewardedVideo;
	}
		
	// Use this for initialization
	void Awake () {
        // The first instance becomes the singleton and any later one destroys its own object.
        // Destroy is deferred, so the rest of Awake still runs for the duplicate in this frame.
        if (gssstore == null){
			gssstore = this;
		}else if(gssstore != this){
			Destroy(gameObject);
		}
		
		// Survives scene loads so the balance callbacks and the pending purchase state persist.
		DontDestroyOnLoad(gameObject);
		// The tables must exist before any price lookup or confirmation dialog, because those
		// index them directly.
		InitializeVehiclesPrices();
		InitializeNinjasPrices();
		InitializeSwordPrices();		
	}

	/// <summary>
	/// Opens a fresh store menu at the origin; a null context keeps the previous receiver.
	/// </summary>
	public void showStore(MonoBehaviour context){
	
		if ( context != null ) {
			callbackObj = context as IGSSStore;
		}
		
		Instantiate(storeMenu, new Vector3(0, 0, 0), Quaternion.identity);
	}
	
	/// <summary>
	/// Stores the pending purchase so the confirm button can finish it later, then opens the dialog
	/// with the matching question.
	/// </summary>
	public void showConfirmationDialog(int pCoins, MonoBehaviour pContext, ItemNameUnlockByCoins pItemName, GameObject pHideObjectAfterPurchased, int pCurrentItem){
		if ( pContext != null ) {
			callbackObj = pContext as IGSSStore;
		}
		
		RequiredCoins = pCoins;
		currentItemSelected = pItemName;
		hideItemAfterPurcheded = pHideObjectAfterPurchased;
		CurrentItem = pCurrentItem;
		
		string dialogText = getDialogText(pItemName, pCoins, pCurrentItem);
		
		GameObject dialog = (GameObject) Instantiate(confirmationDialog, new Vector3(0, 0, 0), Quaternion.identity);
		// The label is found by a fixed child path (child 0, its child 0, its child 1), so the
		// dialog prefab must keep that hierarchy.
		dialog.transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text = dialogText;
	}
	
	/// <summary>
	/// The null context keeps whatever receiver showConfirmationDialog set.
	/// </summary>
	public void BuyItemByCoins(){
		BuyItemByCoins(RequiredCoins, null, currentItemSelected, hideItemAfterPurcheded, CurrentItem);
	}
	
	/// <summary>
	/// If the balance covers the price, it charges that price, hides the optional object and
	/// reports success with the new balance; otherwise it opens the limited-coins dialog and
	/// reports nothing. Example: the default 999 coins minus a SingleLevel at 444 leaves 555.
	/// </summary>
	public void BuyItemByCoins(int pCoins, MonoBehaviour pContext, ItemNameUnlockByCoins pItemName, GameObject pHideObjectAfterPurchased = null, int pCurrentItemID = 0){
				
		if ( pContext != null ) {
			callbackObj = pContext as IGSSStore;
		}
		
		// The charged amount always comes from getItemPrice; pCoins only counts for items it
		// doesn't list.
		pCoins = getItemPrice( pItemName, pCoins, pCurrentItemID );
		hideItemAfterPurcheded = pHideObjectAfterPurchased;
		
		int coins = getCoins();
		if( coins >= pCoins){
			// A negative amount subtracts and saves, returning the new balance.
			coins = AddCoins( - pCoins );
			
			if( hideItemAfterPurcheded != null ) {
				hideItemAfterPurcheded.SetActive(false);
			}
			
            callbackObj.BuyItemSuccess(pItemName, true, coins);
		}
		else {
			//show limited Coins dialog
			Instantiate(limitedCoinsDialog, new Vector3(0, 0, 0), Quaternion.identity);
		}
	}
	
	public void GiveRewardOnLevelComplete( MonoBehaviour context, bool isDungeonMode ){
	
		if ( context != null ) {
			callbackObj = context as IGSSStore;
		}
		
		// Integer Random.Range excludes its upper bound, so the rate is 7, 8 or 9 percent of 2000,
		// about 140 to 180 coins.
		int bonusCoins = (int)(Coins_Per_Doller * ((float) UnityEngine.Random.Range(7, 10)/100));
		
		// Dungeon mode replaces that bonus with 300, 400 or 500, since Range(0,3) yields 0 to 2.
		if( isDungeonMode ) {
			switch (UnityEngine.Random.Range(0,3) ) {
				case 0: bonusCoins = 300;break;
				case 1: bonusCoins = 400;break;
				case 2: bonusCoins = 500;break;
			}
		}
		
		int totalCoins = AddCoins( bonusCoins );
		
		callbackObj.ShowLevelReward(true, bonusCoins, totalCoins);
	}
	
	/// <summary>
	/// Falls back to Default_Coins_In_Hand (999) until a balance has been saved.
	/// </summary>
	public int getCoins() {
	    return PlayerPrefs.GetInt(Coins_PP_Name,Default_Coins_In_Hand );
	}
	
	/// <summary>
	/// Adds a signed amount with no lower bound, which is why BuyItemByCoins checks the balance
	/// before passing a negative price.
	/// </summary>
	int AddCoins( int pCoins ) {
		return setCoins( getCoins() + pCoins );
	}
	
	/// <summary>
	/// Saving straight away writes the balance to disk rather than waiting for a normal quit.
	/// </summary>
	int setCoins( int coins ) {
		
		PlayerPrefs.SetInt(Coins_PP_Name, coins);
		PlayerPrefs.Save();
		
		return coins;
	}
	
	/// <summary>
	/// IDs start at 1, so ID n reads index n - 1; the other price getters work the same way.
	/// </summary>
	public int getVehiclePrice( int pVehicleID ){
		return vehiclePrices[pVehicleID - 1];
	}
	
	public int getNinjaPrice( int pNinjaID ){
		return ninjaPrices[pNinjaID - 1];
	}
	
	public int getSwordPrice( int pSword ){
		return swordsPrices[pSword - 1];
	}
	
	/// <summary>
	/// Every episode costs the same, matching SingleEpisode in getItemPrice.
	/// </summary>
	public int getEpisodePrice( int pEpisodeID ) {
		return 4000;
	}
	
	/// <summary>
	/// Shows the optional waiting sheet and remembers the remove-ads button, then hands the SKU to
	/// the in-app purchase layer with this store as the listener for PurchaseSuccessful and
	/// PurchaseCanceled.
	/// </summary>
	public void PurchaseItem( string sku, GameObject pHideItem, GameObject pRemoveAdsBtn) {
		
		if( pHideItem != null ) {
			hideObjAfterPurchased = pHideItem;
			hideObjAfterPurchased.SetActive(true);
		}
			
		removeAdsBtn = pRemoveAdsBtn;
		PELDERIXInAppPurchases.PurchaseItem(sku, gssstore);
	}
	
	public void WatchVideo() {
		ConsoliPELDERIXUtills.showRewardedVideo();
	}
	
	/// <summary>
	/// Grants 200, 250 or 300 coins as integer Range(0, 3) picks 0, 1 or 2, then reports the new
	/// balance if a receiver is set.
	/// </summary>
	public void showRewardedVideo() {
		switch ( UnityEngine.Random.Range(0, 3) ) {
			case 0: AddCoins(200);break;
			case 1: AddCoins(250);break;
			case 2: AddCoins(300);break;
            case 3: AddCoins(400);break;
		}
		
		if ( callbackObj != null ){
			callbackObj.ShowVideoReward( getCoins() );
		}
	}

	/// <summary>
	/// Branches on the SKU. The literal "restored" and the remove-ads SKU remove ads. A SKU
	/// containing "coins" credits the number after it. The unlock-all SKU removes ads and saves an
	/// unlockall flag. Any other SKU only hides objects and notifies.
	/// </summary>
	public void PurchaseSuccessful(string sku) {
		if( hideObjAfterPurchased != null ) {
			hideObjAfterPurchased.SetActive(false);
		}
		
		int coins = getCoins();
		if ( sku == "restored" ) {
			ConsoliPELDERIXUtills.removeAds();
		 	PlayerPrefs.Save();
		}
		else if ( sku.Contains ( "coins" ) ) {
			// Takes the text after the first "coins": a SKU ending in coins5000 adds 5000, and
			// int.Parse throws if anything other than digits follows.
			int idx = sku.IndexOf("coins") + "coins".Length;
			int length = sku.Length - idx;
			int coinsInSKU = int.Parse( sku.Substring(idx, length ) );
			
			Debug.Log("Coins " + coinsInSKU + " Added in your hand.");
			
			coins = AddCoins( coinsInSKU );
		}
		else if( sku == (ConsoliAds.Instance.bundleIdentifier + ".removeads" ) ) {
			ConsoliPELDERIXUtills.removeAds();
			PlayerPrefs.Save();
			if( removeAdsBtn != null ) {
				removeAdsBtn.SetActive(false);
			}
		}
		else if( sku == (ConsoliAds.Instance.bundleIdentifier + ".unlockall" ) ) {
			ConsoliPELDERIXUtills.removeAds();
			PlayerPrefs.SetInt("unlockall", 1);
			PlayerPrefs.Save();
		}
		
		// Also hides the object left from the last coin purchase, then reports the possibly
		// updated balance.
		if( hideItemAfterPurcheded != null ) {
			hideItemAfterPurcheded.SetActive(false);
		}
		if ( callbackObj != null ) {
			callbackObj.PurchaseCompleted(sku, true, coins);
		}
	}
	 
	/// <summary>
	/// Hides only the waiting sheet and reports failure with the unchanged balance.
	/// </summary>
	public void PurchaseCanceled(string sku){
		if( hideObjAfterPurchased != null ) {
			hideObjAfterPurchased.SetActive(false);
		}
		
		if ( callbackObj != null ){
			callbackObj.PurchaseCompleted(sku, false, getCoins());
		}
	}
	
	public void restorePurchases() {
		PELDERIXInAppPurchases.restorePurchases(gssstore);
	}
	
	/// <summary>
	/// Reports the literal "restored" SKU as successful whatever success holds, and
	/// PurchaseSuccessful isn't called from here.
	/// </summary>
	public void onRestoreTransactionsFinished (bool success) {
		if ( callbackObj != null ) {
			callbackObj.PurchaseCompleted("restored", true, getCoins());
		}
	}
	
	/// <summary>
	/// Prices are set around Coins_Per_Doller: index 0 is 20% below, index 1 is 10% below, then
	/// each later index rises by another 10%, giving about 1600, 1800, 2200 and 2400 after
	/// truncation to int.
	/// </summary>
	void InitializeVehiclesPrices() {
		//all prices relate to default price which is Coins_Per_Doller value(That is 1$)
		vehiclePrices = new int[Total_Locked_Vehicles_In_Game];
		
		int defaultPrice = Coins_Per_Doller;
		
		int len = vehiclePrices.Length;
		int j = 1;
		for(int i = 0; i < len; i++) {
			if(i < 2) { 
				//set price for that car, where the discount is 10% and i is car id start form 0
				vehiclePrices[i] = (int)(defaultPrice - ( 10* (2 - i )/100.0f*defaultPrice ) );
			}
			else{
				vehiclePrices[i] = (int)(defaultPrice + 10*j/100.0f*defaultPrice);
				j++;
			}
		}
	}
	
	/// <summary>
	/// Same scheme on a 1500 base gives about 1200, 1350, 1650 and 1800.
	/// </summary>
	void InitializeNinjasPrices() {
		ninjaPrices = new int[Total_Locked_Ninjas_In_Game];
		
		int defaultPrice = 1500;
		
		int len = ninjaPrices.Length;
		int j = 1;
		for(int i = 0; i < len; i++) {
			if(i < 2) { 
				ninjaPrices[i] = (int)(defaultPrice - ( 10* (2 - i )/100.0f*defaultPrice ) );
			}
			else{
				ninjaPrices[i] = (int)(defaultPrice + (10*j/100.0f*defaultPrice));
				j++;
			}
		}
	}
	
	/// <summary>
	/// On a 1200 base with five swords, the result is about 960, 1080, 1200, 1320 and 1440.
	/// </summary>
	void InitializeSwordPrices() {
		swordsPrices = new int[Total_Locked_Sword_In_Game];
		
		int defaultPrice = 1200;
		
		int len = swordsPrices.Length;
		int j = 1;
		
		for(int i = 0; i < len; i++) {
			if(i < 2) { 
				swordsPrices[i] =  (int)(defaultPrice - ( 10* (2 - i )/100.0f*defaultPrice ) );
			}
			else if ( i > 2) {
				swordsPrices[i] = (int)(defaultPrice + (10*j/100.0f*defaultPrice) );
				j++;
			}
			else
				swordsPrices[i] =  defaultPrice;
		}
	}
}
