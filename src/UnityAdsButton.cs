/*
 * Runs a reward-video button with a one-hour cooldown, using Unity Ads. A click stores the show
 * time and plays the "rewardedVideo" placement. A finished video opens the gift panel, and
 * GIFT_OPTION 1 tells GiftOKButton to disable this button when the panel closes. Once the cooldown
 * has passed, the button goes live only if the ad service reports the placement ready.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsButton : MonoBehaviour {
	public Sprite rewardReady;
	public Sprite rewardNotReady;

	public GameObject giftPanel;

	private int cooldownTime;
	private int waitTime;

	string zoneId;

	// Use this for initialization
	void Start () {
		// 3600 seconds.
		cooldownTime = 60 * 60; 
		zoneId = "rewardedVideo";

		refreshButton ();
	} 

    public void onClick(){
		PlayerPrefs.SetInt ("GIFT_OPTION", 1);
		// The time is stored before the ad plays, so the refreshButton call right after the click
		// already sees the cooldown and disables the button.
		PlayerPrefs.SetInt ("LAST_ADS_SHOW_TIME", getNow());
		ShowAdPlacement ();
		refreshButton ();
	}
		
	void ShowAdPlacement () {
		// An empty zone id is passed as null rather than as an empty string.
		if (string.IsNullOrEmpty (zoneId)) {
			zoneId = null;
		}
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;

		Advertisement.Show(zoneId, options);
	}

	void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			// Only a finished video opens the gift panel. A skipped or failed video only logs.
			giftPanel.SetActive (true);
			Debug.Log ("Video completed. Offer a reward to the player.");
			Debug.Log ("show gift");
			break;
		case ShowResult.Skipped:
			Debug.LogWarning ("Video was skipped.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("Video failed to show.");
			break;
		}
	}

    void refreshADS()
    {
  
        // Asks Unity Ads whether the placement can be shown right now and sets the interactable
        // state and sprite to match.
        if (Advertisement.IsReady(zoneId))
        {
            GetComponent<UnityEngine.UI.Button>().interactable = true;
			GetComponent<Image> ().sprite = rewardReady;
        }
        else
        {
            GetComponent<UnityEngine.UI.Button>().interactable = false;
			GetComponent<Image> ().sprite = rewardNotReady;
        }
    }

	/// <summary>
	/// Checked in Start and after each click, so the button does not turn live during the scene.
	/// Example: 3601 s since the last ad asks the ad service.
	/// </summary>
	private void refreshButton(){
		int lastAdsTime = PlayerPrefs.GetInt ("LAST_ADS_SHOW_TIME");
		int passTime = getNow () - lastAdsTime;
		if (passTime > cooldownTime) {
			refreshADS ();
		} else {
			GetComponent<UnityEngine.UI.Button> ().interactable = false;
			GetComponent<Image> ().sprite = rewardNotReady;
		}
	}

	private int getNow (){
		System.DateTime start = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		return (int)(System.DateTime.UtcNow - start).TotalSeconds;
	}
}
