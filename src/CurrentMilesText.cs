/*
 * Counts distance in FixedUpdate at one unit per second of game time and shows it cut to a whole
 * number, so 2.7 shows 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentMilesText : MonoBehaviour {
	
	Text currentMilesText;
	float currentMiles;
	float calMilesSpeed = 1.0f;
	
	void Start () {
		currentMilesText = transform.GetComponent<Text>();
		currentMiles = 0;
	}

	void FixedUpdate () {
		realTimeCurrentMiles();
	}
	
	void realTimeCurrentMiles ()
	{
		// Once the player is destroyed the count freezes at its last value.
		if (PlayerPrefs.GetInt("IS_PLAYER_DESTROY") == 1) {
			return;
		}
		
		// Before a game begins the count resets, but the text keeps whatever it last showed.
		if (PlayerPrefs.GetInt("IS_GAME_BEGIN") == 0) {
			currentMiles = 0;
		} else {
			currentMiles = currentMiles + calMilesSpeed * Time.deltaTime;
			currentMilesText.text = "" + (int)currentMiles;
		}
	}
}
