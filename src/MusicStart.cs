/*
 * Starts the attached AudioSource when the saved MUSIC_ON_OR_OFF value is 0 and it is not already
 * playing, pauses it when the value is 1, leaves it alone for other values, and stops it on
 * destroy.
 */
using UnityEngine;

public class MusicStart : MonoBehaviour {

	void Start () {
        if (PlayerPrefs.GetInt("MUSIC_ON_OR_OFF") == 0)
        {
            if (!transform.GetComponent<AudioSource>().isPlaying)
            {
                transform.GetComponent<AudioSource>().Play();
            }
        }
        else if (PlayerPrefs.GetInt("MUSIC_ON_OR_OFF") == 1)
        {
            transform.GetComponent<AudioSource>().Pause();
        }
    }

    private void OnDestroy()
    {
        transform.GetComponent<AudioSource>().Stop();
    }

}
