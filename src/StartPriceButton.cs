/*
 * Unlocks a plane by paying coins. The price is read from this button's first child label. If the
 * player lacks coins, the shop panel opens instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartPriceButton : MonoBehaviour {
	public GameObject shopPanel;
    public Text CoinsText;
	public UpgradeButton upgradeButton;

	public AudioSource upgradeSound;
	private int currentCoins;
	private int cost;

	public void onClick(){
		currentCoins = PlayerPrefs.GetInt ("CURRENT_COINS");
		// The label must hold a plain integer, since int.Parse throws on anything else.
		cost = int.Parse(transform.GetChild(0).GetComponent<Text>().text);

		// Example: with 500 coins and a cost of 300, plane 1 unlocks PLANE_2_LEVEL, and 200 is
		// stored and shown.
		if (currentCoins >= cost) {
			if (PlayerPrefs.GetInt ("CURRENT_PLANE_NO") == 1) {
				PlayerPrefs.SetInt ("PLANE_2_LEVEL", 1);
				currentCoins = currentCoins - cost;
				PlayerPrefs.SetInt ("CURRENT_COINS", currentCoins);
				this.CoinsText.text = string.Empty + currentCoins;
			}else if(PlayerPrefs.GetInt ("CURRENT_PLANE_NO") == 2){
				PlayerPrefs.SetInt ("PLANE_3_LEVEL", 1);
				currentCoins = currentCoins - cost;
				PlayerPrefs.SetInt ("CURRENT_COINS", currentCoins);
				this.CoinsText.text = string.Empty + currentCoins;
			}
			upgradeSound.Play ();
			upgradeButton.showUpgradeCoins ();
		} else {
			shopPanel.SetActive (true);
		}
	}
}
