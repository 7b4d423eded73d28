/*
 * Toggles background music, keeping the choice in MUSIC_ON_OR_OFF, where 0 means on and 1 means
 * off. A missing key reads as 0, so music starts on. The audio source is the first child of the
 * object tagged "Musics".
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MuteMusicButton : MonoBehaviour {
	public Sprite musicOnSprite;
	public Sprite musicOffSprite;
	private GameObject musics;

	// Use this for initialization
	void Start () {
		MuteOrSoundButton ();
	}

	public void onClick(){
		musics = GameObject.FindGameObjectWithTag ("Musics");
		// Only the values 0 and 1 are swapped. Any other stored value is left as it is and changes
		// nothing.
		if (PlayerPrefs.GetInt ("MUSIC_ON_OR_OFF") == 0) {
			PlayerPrefs.SetInt ("MUSIC_ON_OR_OFF", 1); 
		} else if (PlayerPrefs.GetInt ("MUSIC_ON_OR_OFF") == 1) {
			PlayerPrefs.SetInt ("MUSIC_ON_OR_OFF", 0);
		}
		MuteOrSoundButton ();
	}

	public void MuteOrSoundButton(){
		musics = GameObject.FindGameObjectWithTag ("Musics");
		if (PlayerPrefs.GetInt ("MUSIC_ON_OR_OFF") == 0) {
			// Play is called only when the source is not already playing, so an unmuted track does
			// not restart. The mute branch pauses rather than stops.
			if(!musics.transform.GetChild(0).GetComponent<AudioSource> ().isPlaying)
				musics.transform.GetChild(0).GetComponent<AudioSource> ().Play ();
			gameObject.GetComponent<Image> ().sprite = musicOnSprite;
		} else if (PlayerPrefs.GetInt ("MUSIC_ON_OR_OFF") == 1) {
			musics.transform.GetChild(0).GetComponent<AudioSource> ().Pause ();
			gameObject.GetComponent<Image> ().sprite = musicOffSprite;
		}
	}
}
