/*
 * Shares the score stored in CURRENT_SCORE and logs an analytics event.
 */
using UnityEngine;

public class ShareScoreButton : MonoBehaviour {
	public void onClick()
	{
		SharePlugin.shareWithScore(PlayerPrefs.GetInt("CURRENT_SCORE"));
		FlurryPlugin.logEvent ("Twitter");
	}
}
