/*
 * Starts a purchase of one of five coin packages through the Soomla store, logs an analytics event
 * for it, and then opens a progress panel. The package is chosen by the button's GameObject name.
 * That way one script can sit on all five buttons. CloseProcessButton hides the panel again.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class BuyCoinsButton : MonoBehaviour {
	public GameObject processPanel;

	public void onClick(){
		// The name must match exactly. Any other name buys nothing, but the progress panel still
		// opens below.
		if (name == "coinButton1") {
			StoreInventory.BuyItem (MyStoreAssets.coinPackage1VCP.ItemId);
			FlurryPlugin.logEvent ("BuyCoinPackageButton1");
		} else if (name == "coinButton2") {
			StoreInventory.BuyItem (MyStoreAssets.coinPackage2VCP.ItemId);
			FlurryPlugin.logEvent ("BuyCoinPackageButton2");
		} else if (name == "coinButton3") {
			StoreInventory.BuyItem (MyStoreAssets.coinPackage3VCP.ItemId);
			FlurryPlugin.logEvent ("BuyCoinPackageButton3");
		} else if (name == "coinButton4") {
			StoreInventory.BuyItem (MyStoreAssets.coinPackage4VCP.ItemId);
			FlurryPlugin.logEvent ("BuyCoinPackageButton4");
		} else if (name == "coinButton5") {
			StoreInventory.BuyItem (MyStoreAssets.coinPackage5VCP.ItemId);
			FlurryPlugin.logEvent ("BuyCoinPackageButton5");
		}
		// The panel's first child is shown and its second is hidden, so the panel must have at
		// least two children.
		processPanel.SetActive (true);
		processPanel.transform.GetChild (0).gameObject.SetActive (true);
		processPanel.transform.GetChild (1).gameObject.SetActive (false);
	}
}
