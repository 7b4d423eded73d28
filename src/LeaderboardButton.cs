/*
 * Opens the leaderboard and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardButton : MonoBehaviour {
    public void onClick(){
		LeaderboardPlugin.showLeaderboard ();
		FlurryPlugin.logEvent ("Leaderboard");
	}
}
