/*
 * Runs the game-over sequence: it shows the stored best and current scores, reports the best
 * score, logs the distance, then reveals child panels 1 and 2 in timed steps, captures a
 * screenshot and shows an interstitial ad on every fourth run.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameOverPanel : MonoBehaviour {

	public GameObject currentMiles1;
	public Text currentMiles;
	public Text bestMiles;

	private float slideSpeed = 0.15f;

	void Start () {

		currentMiles1.SetActive(false);
		
		bestMiles.text = "" + PlayerPrefs.GetInt("BEST_SCORE");
		currentMiles.text = "" + PlayerPrefs.GetInt("CURRENT_SCORE");


		transform.GetChild(0).gameObject.SetActive(true);
		transform.GetChild(3).gameObject.SetActive(true);
		
		// Each step schedules the next with Invoke, so the panels appear 0.15 s apart.
		Invoke("showGiftPanel", slideSpeed);

		LeaderboardPlugin.reportScore(PlayerPrefs.GetInt("BEST_SCORE"));

		FlurryPlugin.logEventWithParameter("Distance", currentMiles.text);
	}

	void showGiftPanel ()
	{
		transform.GetChild(1).gameObject.SetActive(true);
		
		Invoke("showFreeCoinPanel", slideSpeed);
	}
	
	void showFreeCoinPanel ()
	{
		transform.GetChild(2).gameObject.SetActive(true);

		Invoke("captureScreen", 0.3f);
	}

	void captureScreen ()
	{
		Application.CaptureScreenshot ("Screenshot.png");

		Invoke("showInterstitialAD", 1.0f);
	}

	void showInterstitialAD ()
	{
		int showCount = PlayerPrefs.GetInt("INTER_AD_SHOW_COUNT");
		
		showCount ++;
		
		// The stored counter goes 1, 2, 3; the fourth call resets it to 0 and shows the ad.
		if (showCount > 3) {
			showCount = 0;
			AdPlugin.showInterstitialAd();
		}
		
		PlayerPrefs.SetInt("INTER_AD_SHOW_COUNT", showCount);
	}
}
