/*
 * Keeps the music object alive across scene loads and removes duplicates that each new scene
 * brings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicContinuous : MonoBehaviour {

	private GameObject[] musicObject;
	
	void Awake () {
		DontDestroyOnLoad(this.gameObject);
	}

	void Start () {
		
		musicObject = GameObject.FindGameObjectsWithTag("Musics");
		
		// Plays only when it is the single tagged object and MUSIC_ON_OR_OFF is 0.
		if (musicObject.Length == 1 && PlayerPrefs.GetInt("MUSIC_ON_OR_OFF") == 0) {
			this.gameObject.transform.GetChild(0).GetComponent<AudioSource>().Play();
		} else {
			
			// Every tagged object after the first is destroyed; with a single object and music
			// off, this loop does nothing.
			for (int i=1;i<musicObject.Length;i++) {
				Destroy(musicObject[i]);
			}
		}
	}
}
