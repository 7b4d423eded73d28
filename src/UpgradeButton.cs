/*
 * Drives the shop's upgrade button for whichever of three planes CURRENT_PLANE_NO selects.
 * showUpgradeCoins reads the plane's level from PlayerPrefs, sets the price in cost and updates
 * the button, labels and cursor. When the stored coins cover cost, onClick spends them through
 * upgradePlanes and refreshes afterwards; otherwise it opens the shop panel. The second and third
 * planes start locked at level 0 and are unlocked for a fixed price, and every plane caps at level
 * 13.
 */
using UnityEngine;
using UnityEngine.UI;

//通过这个点击按钮进行升级，属性都已经发生了变化
public class UpgradeButton : MonoBehaviour {
		
	public GameObject shopPanel;
	public GameObject startPriceButton;
	public GameObject[] planes;
	public PlaneScrollPanel planeScrollPanel;
	public AudioSource upgradeSound;
	public AudioSource buyPlaneSound;
	public Sprite noUpgradeSprite;
	public Sprite upgradeSprite;
	public Text levelText;
	public Text CoinsText;
	public Text unlockText;

	private Text upgradeCoinsText;
	private int plevel;
	/// <summary>
	/// Holds a copy of CURRENT_COINS, reread in onClick; showCursor compares it against cost.
	/// </summary>
	private int currentCoins;
	
	/// <summary>
	/// The price in coins; it is cast to int when coins are taken off.
	/// </summary>
	private float cost;
	private GameObject cursorImage;
	private GameDataForMenu mainGameData;
	
	void Start()
	{
		mainGameData = Camera.main.transform.GetComponent<GameDataForMenu>();
		upgradeCoinsText = transform.GetChild(0).transform.GetComponent<Text>();
		cursorImage = transform.GetChild(1).gameObject;
		currentCoins = PlayerPrefs.GetInt ("CURRENT_COINS");
		showUpgradeCoins ();
	}
	
	public void onClick()
	{
		currentCoins = PlayerPrefs.GetInt ("CURRENT_COINS");
		// Compares the stored int coins with the float cost; at exactly equal, such as 50000
		// against 50000, the upgrade goes through.
		if (currentCoins >= cost) {
			// upgradePlanes spends the cost set by the last showUpgradeCoins, so that call has to
			// have run for the current plane first.
			upgradePlanes ();
			// Refreshing afterwards picks the price for the new level and updates the cursor.
			showUpgradeCoins ();
		} else {
			shopPanel.SetActive(true);
		}
	}
	
	public void showUpgradeCoins()
	{
		if (PlayerPrefs.GetInt ("CURRENT_PLANE_NO") == 0) {
			plevel = PlayerPrefs.GetInt ("PLANE_1_LEVEL");
			startPriceButton.SetActive(false);
			// The first plane has no locked state; levels under 13 read the next upgrade price
			// from the plane data, and at 13 the button is disabled and cost is left unchanged.
			if (plevel < 13 ) {
				this.GetComponent<Button>().interactable = true;
				this.GetComponent<Image>().sprite = upgradeSprite;
				cost = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 1, 17);
				unlockText.text = LocalizationPlugin.getLocalString("Upgrade");
				upgradeCoinsText.gameObject.SetActive (true);
				upgradeCoinsText.text = "" + cost;
			} else {
				cursorImage.gameObject.SetActive (false);
				upgradeCoinsText.gameObject.SetActive (false);
				this.GetComponent<Button>().interactable = false;
				this.GetComponent<Image>().sprite = noUpgradeSprite;
			}
			levelText.text = "" + plevel;
		} else if (PlayerPrefs.GetInt ("CURRENT_PLANE_NO") == 1) {
			plevel = PlayerPrefs.GetInt ("PLANE_2_LEVEL");
			// Level 0 is the locked state: the price is the fixed 50000 unlock fee, also shown on
			// startPriceButton.
			if (plevel == 0){
				this.GetComponent<Button>().interactable = true;
				this.GetComponent<Image>().sprite = upgradeSprite;
				cost = 50000;
				startPriceButton.SetActive(true);
				startPriceButton.transform.GetChild(0).GetComponent<Text>().text = "" + cost;
				unlockText.text = LocalizationPlugin.getLocalString("Unlock");
				upgradeCoinsText.gameObject.SetActive (true);
				upgradeCoinsText.text = "" + cost;
			} else {
				startPriceButton.SetActive(false);
				if (plevel < 13 ) {
					this.GetComponent<Button>().interactable = true;
					this.GetComponent<Image>().sprite = upgradeSprite;
					cost = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 2, 17);
					unlockText.text = LocalizationPlugin.getLocalString("Upgrade");
					upgradeCoinsText.gameObject.SetActive (true);
					upgradeCoinsText.text = "" + cost;
				} else {
					cursorImage.gameObject.SetActive (false);
					upgradeCoinsText.gameObject.SetActive (false);
					this.GetComponent<Button>().interactable = false;
					this.GetComponent<Image>().sprite = noUpgradeSprite;
				}
			}
			levelText.text = "" + plevel;
		} else if (PlayerPrefs.GetInt ("CURRENT_PLANE_NO") == 2) {
			plevel = PlayerPrefs.GetInt ("PLANE_3_LEVEL");
			// Works the same as the second plane, with a 100000 unlock fee.
			if (plevel == 0){
				this.GetComponent<Button>().interactable = true;
				this.GetComponent<Image>().sprite = upgradeSprite;
				cost = 100000;
				startPriceButton.SetActive(true);
				startPriceButton.transform.GetChild(0).GetComponent<Text>().text = "" + cost;
				unlockText.text = LocalizationPlugin.getLocalString("Unlock");
				upgradeCoinsText.gameObject.SetActive (true);
				upgradeCoinsText.text = "" + cost;
			} else {
				startPriceButton.SetActive(false);
				if (plevel < 13 ) {
					this.GetComponent<Button>().interactable = true;
					this.GetComponent<Image>().sprite = upgradeSprite;
					cost = mainGameData.readDataForLevel ((int)GameDataFile.PlaneInGame, 3, 17);
					unlockText.text = LocalizationPlugin.getLocalString("Upgrade");
					upgradeCoinsText.gameObject.SetActive (true);
					upgradeCoinsText.text = "" + cost;
				} else {
					cursorImage.gameObject.SetActive (false);
					upgradeCoinsText.gameObject.SetActive (false);
					this.GetComponent<Button>().interactable = false;
					this.GetComponent<Image>().sprite = noUpgradeSprite;
				}
			}
			levelText.text = "" + plevel;
		}
		// Runs last because it needs the plevel and cost set above.
		showCursor ();	
	}
	
	private void showCursor()
	{
		// The cursor shows only below level 13 and when the coins last read cover cost; a locked
		// plane at level 0 counts as below 13.
		if (plevel < 13) {
			if(currentCoins >= cost){
				cursorImage.SetActive(true);
			}
			else{
				cursorImage.SetActive(false);
			}
		} else {
			cursorImage.SetActive(false);
		}
	}
	
	private void upgradePlanes()
	{
		//先停止原来的特效
		planes [0].GetComponent<ImagePlane1> ().stopAttackEffect1 ();
		planes [1].GetComponent<ImagePlane2> ().stopAttackEffect2 ();
		planes [2].GetComponent<ImagePlane3> ().stopAttackEffect3 ();
		if (PlayerPrefs.GetInt ("CURRENT_PLANE_NO") == 0) {
			plevel = PlayerPrefs.GetInt ("PLANE_1_LEVEL");
			if (plevel < 13 ) {
				plevel ++;
				upgradeSound.Play ();
				planes [0].GetComponent<ImagePlane1>().showAttackEffect1();
				// The float cost is truncated to int here, so 1250.7 would take 1250 coins; the
				// new balance is saved and shown at once.
				currentCoins = currentCoins - (int)cost;
				PlayerPrefs.SetInt ("CURRENT_COINS", currentCoins);
				this.CoinsText.text = "" + currentCoins;
			} else {
				// At the cap the level is clamped and no coins are taken.
				plevel = 13;
			}
			PlayerPrefs.SetInt("PLANE_1_LEVEL", plevel);
			// For this plane the upgrade event is logged on every call, including at the cap.
			FlurryPlugin.logEventWithParameter ("UPGRADE_PLANE1", "" + plevel);
		} else if (PlayerPrefs.GetInt ("CURRENT_PLANE_NO") == 1) {
			plevel = PlayerPrefs.GetInt ("PLANE_2_LEVEL");
			// Unlocking moves a plane from 0 to level 1 with the purchase sound and logs an unlock
			// event; with 60000 coins and the 50000 fee, 10000 remain.
			if (plevel == 0){
				plevel  = 1;
				buyPlaneSound.Play ();
				planes [1].GetComponent<ImagePlane2>().showAttackEffect2();
				currentCoins = currentCoins - (int)cost;
				PlayerPrefs.SetInt ("CURRENT_COINS", currentCoins);
				this.CoinsText.text = "" + currentCoins;
				FlurryPlugin.logEvent ("UNLOCK_PLANE2");
			}
			else if (plevel < 13 ) {
				plevel ++;
				upgradeSound.Play ();
				planes [1].GetComponent<ImagePlane2>().showAttackEffect2();
				currentCoins = currentCoins - (int)cost;
				PlayerPrefs.SetInt ("CURRENT_COINS", currentCoins);
				this.CoinsText.text = "" + currentCoins;
				FlurryPlugin.logEventWithParameter ("UPGRADE_PLANE2", "" + plevel);
			} else {
				plevel = 13;
			}
			// The level is written back on every call for this plane, whichever branch ran.
			PlayerPrefs.SetInt("PLANE_2_LEVEL", plevel);
		} else if (PlayerPrefs.GetInt ("CURRENT_PLANE_NO") == 2) {
			plevel = PlayerPrefs.GetInt ("PLANE_3_LEVEL");
			if (plevel == 0){
				plevel  = 1;
				buyPlaneSound.Play ();
				planes [2].GetComponent<ImagePlane3>().showAttackEffect3();
				currentCoins = currentCoins - (int)cost;
				PlayerPrefs.SetInt ("CURRENT_COINS", currentCoins);
				this.CoinsText.text = "" + currentCoins;
				FlurryPlugin.logEvent ("UNLOCK_PLANE3");
			}
			else if (plevel < 13 ) {
				plevel ++;
				upgradeSound.Play ();
				planes [2].GetComponent<ImagePlane3>().showAttackEffect3();
				currentCoins = currentCoins - (int)cost;
				PlayerPrefs.SetInt ("CURRENT_COINS", currentCoins);
				this.CoinsText.text = "" + currentCoins;
				FlurryPlugin.logEventWithParameter ("UPGRADE_PLANE3", "" + plevel);
			} else {
				plevel = 13;
			}
			PlayerPrefs.SetInt("PLANE_3_LEVEL", plevel);
		}
	}
	
}
