using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Advertisements;

public class exampleScript : MonoBehaviour, IGSSInAppPurchases {
	
	private bool purchaseSuccess = false;
	
	// Use this for initialization
	void Start () {
		// These are static events, so each handler added here is removed in OnDestroy. Otherwise
		// the events would keep calling into a destroyed object.
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoAdCompleted;		
		ConsoliPELDERIXUtills.showBanner();
		 
		GooglePlayCenterWrapper.onSignInSucceededEvent += signinSuccess;
		GooglePlayCenterWrapper.onSignInFailedEvent += signinFail;					
	}

	void OnDestroy () {
		ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoAdCompleted;
		GooglePlayCenterWrapper.onSignInSucceededEvent -= signinSuccess;
		GooglePlayCenterWrapper.onSignInFailedEvent -= signinFail;
	}

	// Update is called once per frame
	void Update () {
	}
		
	/// <summary>
	/// OnGUI can run several times per frame, but GUI.Button returns true only for the event that
	/// completes the click. Each action therefore fires once per click.
	/// </summary>
	void OnGUI(){
		
		if(GUI.Button(new Rect(10, 130, 150, 100),"Show Exit Ad")){										
			ConsoliPELDERIXUtills.showExitAd();
			ConsoliPELDERIXUtills.logScreen("showExitAd");
		}
		
		if(GUI.Button(new Rect(10, 230, 150, 100),"Show Rewarded Ad")){			
			ConsoliPELDERIXUtills.showRewardedVideo();			
		}
		
		if(GUI.Button(new Rect(10, 330, 150, 100),"Purchase Item")){
            // PURCHASE ADS REMOVAL
			PELDERIXInAppPurchases.PurchaseItem("com.example.game.removeads", this);
		}
		
		if ( GUI.Button(new Rect(10, 430, 150, 100),"Login Game Center") ) {			
			GooglePlayCenterWrapper.beginSignIn();
		}
		
		if ( GUI.Button(new Rect(170, 130, 150, 100),"Show Leaderboard") ) {			
			GooglePlayCenterWrapper.showLeaderboard( "YOUR_LEADERBOARD_ID" );
		}
		
		if(GUI.Button(new Rect(170, 230, 150, 100),"Log Event")){			
			ConsoliPELDERIXUtills.logScreen("MainMenu");
		}
		
		if(GUI.Button(new Rect(170, 330, 150, 100),"Show Ad")){
			// The argument is passed straight to the ad utility.
			ConsoliPELDERIXUtills.showAd(2);
		}
		
		if(GUI.Button(new Rect(170, 430, 150, 100),"Hide Banner")){
			Debug.Log("Hiding Banner.");
			ConsoliPELDERIXUtills.hideBanner();
		}
		
		if(GUI.Button(new Rect(170, 530, 150, 100),"Show Banner")){
			Debug.Log("Showing Banner.");
			ConsoliPELDERIXUtills.showBanner();
		}
	}

    // CALLBACK WHEN AN IN-APP PURCHASE HAS BEEN COMPLETED
	public void PurchaseSuccessful(string sku) {
		this.purchaseSuccess = true;
		Debug.Log("Purchase Success with SKU::" + sku);
	}
	
    // CALLBACK WHEN AN IN-APP PURCHASE HAS BEEN CANCELLED
	public void PurchaseCanceled(string sku) {
		Debug.Log("Purchase Cancelled with SKU::" + sku);
	}
	
    // CALLBACK WHEN REWARDED AD HAS BEEN COMPLETED WATCHING
	public void onRewardedVideoAdCompleted(){
		Debug.Log("Rewarded Video Ad Shown...");
	}	
		
	// CALLBACK WHEN GOOGLE PLAY SERVICES HAS BEEN REGISTERED		
	public void signinSuccess() {
		Debug.Log("Google Game Center SIgned in Success Client.");
	}
	
	// CALLBACK WHEN GOOGLE PLAY SERVICES FAILED TO REGISTER
	public void signinFail() {
		Debug.Log("Google Game Center SIgned in FAIL Client.");
	}
}
