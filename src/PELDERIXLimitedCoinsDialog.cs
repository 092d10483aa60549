/*
 * Closes the not-enough-coins popup, or replaces it with the store menu.
 */
using UnityEngine;

public class PELDERIXLimitedCoinsDialog : MonoBehaviour {

	public void HideDialog( ) {
		Destroy ( this.gameObject );
	}
	
	public void showStore() {
		Destroy ( this.gameObject );
		PELDERIXStore.Instance.showStore(null);
	}
}
