/*
 * Runs a 20-hour cooldown for a gift button. The remaining seconds are kept in PlayerPrefs, so the
 * countdown also advances while the app is closed. A click opens the gift panel and restarts the
 * full wait. A repeating one-second refresh then subtracts the time elapsed since the last
 * refresh, both stored as Unix seconds. It also switches the button between a live state and a
 * disabled one that shows the countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftButton : MonoBehaviour {
	public Text waitTimeText;
	public Sprite giftWaitingSprite;
	public Sprite giftButton;

	public GameObject giftPanel;

	private int cooldownTime;
	private int waitTime;

	// Use this for initialization
	void Start () {
		// 60*60*20 = 72000 seconds.
		cooldownTime = 60 * 60 * 20;
		waitTime = PlayerPrefs.GetInt ("WAITING_TIME");
		showTimer (waitTime);
		InvokeRepeating("refreshGiftButton", 0f, 1f);
	}

    public void onClick(){
		PlayerPrefs.SetInt ("GIFT_OPTION", 0);
		giftPanel.SetActive (true);
		PlayerPrefs.SetInt ("WAITING_TIME", cooldownTime);
		refreshGiftButton ();
		FlurryPlugin.logEvent ("Gift Button");
	}

	private void refreshGiftButton(){
		int nowTime = this.getNow ();
		// A missing key reads as 0, so the first refresh sees a huge elapsed time and clears any
		// wait.
		int lastRefreshTime = PlayerPrefs.GetInt ("LAST_REFRESH_TIME");
		int passTime = nowTime - lastRefreshTime;

		waitTime = PlayerPrefs.GetInt ("WAITING_TIME");
		// Example: a wait of 72000 with 30000 seconds since the last refresh becomes 42000. An
		// elapsed time of 72000 or more clears the wait. A stored wait of 1 or less is set to 0.
		if (waitTime > 1) {
			if (passTime >= cooldownTime) {
				waitTime = 0;
			} else {
				waitTime -= passTime;
				passTime = 0;
			}
		} else {
			waitTime = 0;
		}

		PlayerPrefs.SetInt ("WAITING_TIME", waitTime);
		showTimer (waitTime);

		PlayerPrefs.SetInt ("LAST_REFRESH_TIME", nowTime);
	}

	private void showTimer(int wTime){
		if (wTime < 1) {
			this.GetComponent<Button> ().interactable = true;
			this.GetComponent<Image> ().sprite = giftButton;
			this.transform.GetChild (0).gameObject.SetActive (false);
		} else {
			this.GetComponent<Button> ().interactable = false;
			this.GetComponent<Image> ().sprite = giftWaitingSprite;
			this.transform.GetChild (0).gameObject.SetActive (true);
			// Example: 3725 seconds becomes 1, 2 and 5, shown as 01:02:05.
			int hour = wTime / 3600;
			int minute = (wTime % 3600) / 60;
			int second = (wTime % 3600) % 60;
			waitTimeText.text = string.Format ("{0:00}:{1:00}:{2:00}", hour, minute, second);
		}
	}

	/// <summary>
	/// Returns whole seconds since 1970-01-01 UTC, truncated to an int.
	/// </summary>
	private int getNow (){
		System.DateTime start = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		return (int)(System.DateTime.UtcNow - start).TotalSeconds;
	}
}
