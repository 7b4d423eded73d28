/*
 * Closes the shop panel, stops the store's background billing service, refreshes upgrade costs and
 * resumes time.
 */
using UnityEngine;
using Soomla.Store;

public class CloseShopButton : MonoBehaviour {
	public UpgradeButton upgradeButton;

	public void onClick(){
		transform.parent.gameObject.SetActive (false);
		SoomlaStore.StopIabServiceInBg ();
		upgradeButton.showUpgradeCoins ();
		Time.timeScale = 1.0f;
	}
}
