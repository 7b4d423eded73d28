/*
 * Wraps Google Play Games sign-in, leaderboard display and score reporting. showLeaderboard relies
 * on init having run, because it casts Social.Active to PlayGamesPlatform, which Activate
 * installs.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class LeaderboardPlugin : MonoBehaviour {
	
	private static string leaderboardID = "YOUR_LEADERBOARD_ID";
	
	public static void init () {
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		
		// After one failed sign-in, startup does not try again until a sign-in from
		// showLeaderboard succeeds and resets the counter.
		if (PlayerPrefs.GetInt("LEADERBOARD_FAIL_TIME") >= 1) return;
		
		// Authenticate reports its result later through this callback, so init returns before the
		// outcome is known.
		Social.localUser.Authenticate((bool success) => {
			if (success) {
				Debug.Log("Authentication successful");
				PlayerPrefs.SetInt("LEADERBOARD_FAIL_TIME", 0);
			} else {
				Debug.Log("Authentication failed");
				
				int failTime = PlayerPrefs.GetInt("LEADERBOARD_FAIL_TIME");
				failTime ++;
				PlayerPrefs.SetInt("LEADERBOARD_FAIL_TIME", failTime);
			}
			return;
		});
	}
	
	public static void showLeaderboard () {
		// If the user is not signed in, this tries sign-in again and opens the leaderboard only on
		// success.
		if (((PlayGamesPlatform)Social.Active).IsAuthenticated()) {
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
		} else {
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					Debug.Log("Authentication successful");
					PlayerPrefs.SetInt("LEADERBOARD_FAIL_TIME", 0);
					((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardID);
				} else {
					Debug.Log("Authentication failed");
				}
				return;
			});
		}
	}
	
	public static void reportScore (int score) {
		// Reporting is skipped in the Windows editor and player.
		if (Application.platform == RuntimePlatform.WindowsEditor || 
		    Application.platform == RuntimePlatform.WindowsPlayer) return;
		
		// The callback only logs the result; a failed report is not retried.
		Social.ReportScore(score, leaderboardID, (bool success) => {
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			return;
		});
	}
}
