/*
 * Drives the store menu: it hides the remove-ads button once ads are removed, turns a tapped
 * item's object name into a SKU for the store singleton, closes itself, and forwards the
 * watch-video request.
 */
using UnityEngine;

public class PELDERIXStoreListener : MonoBehaviour {	
	public GameObject inAppSheet;
	public GameObject removeAdsBtn;
	
	void Start() {
		removeAdsBtn.SetActive(! ConsoliPELDERIXUtills.areAdsRemoved() );
	}
	
	public void Buy(GameObject pGO) {
		// The SKU is the bundle identifier, a dot and the object name, so an object named
		// coins5000 would credit 5000 coins through PurchaseSuccessful.
		string sku = ConsoliAds.Instance.bundleIdentifier + "." + pGO.name;
		PELDERIXStore.Instance.PurchaseItem(sku, inAppSheet, removeAdsBtn );
	}
	
	public void hideStore() {
		Destroy (this.gameObject);
	}
	
	public void WatchVideoToGetSurrikenArrow() {
		PELDERIXStore.Instance.WatchVideo();
	}
}
