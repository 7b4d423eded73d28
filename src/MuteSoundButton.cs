/*
 * Toggles sound effects by activating or deactivating the Sound object. The choice is kept in
 * SOUND_ON_OR_OFF, where 0 means on and 1 means off. StartButton reads the same key at startup.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MuteSoundButton : MonoBehaviour {
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	public GameObject Sound;
	// Use this for initialization
	void Start () {
		MuteOrSoundButton ();
	}

	public void onClick(){
		// Only the values 0 and 1 are swapped. Any other value leaves both the state and the
		// sprite unchanged.
		if (PlayerPrefs.GetInt ("SOUND_ON_OR_OFF") == 0) {
			PlayerPrefs.SetInt ("SOUND_ON_OR_OFF", 1); 
		} else if (PlayerPrefs.GetInt ("SOUND_ON_OR_OFF") == 1) {
			PlayerPrefs.SetInt ("SOUND_ON_OR_OFF", 0);
		}
		MuteOrSoundButton ();
	}

	public void MuteOrSoundButton(){
		if (PlayerPrefs.GetInt ("SOUND_ON_OR_OFF") == 0) {
			Sound.SetActive (true);
			gameObject.GetComponent<Image> ().sprite = soundOnSprite;
		} else if (PlayerPrefs.GetInt ("SOUND_ON_OR_OFF") == 1) {
			Sound.SetActive (false);
			gameObject.GetComponent<Image> ().sprite = soundOffSprite;
		}
	}
}
