/*
 * Sets up the menu scene in Start. It applies the sound-off setting, initializes analytics,
 * review, leaderboard and the Soomla store, and captures a screenshot now and again one second
 * later. A click stores the plane to play and loads the Main scene.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {
	public GameObject Sounds;
	public GameObject loadingPanel;
	public PlaneScrollPanel planeScroll;

	public void Start(){
		if (PlayerPrefs.GetInt ("SOUND_ON_OR_OFF") == 1) {
			Sounds.SetActive (false);
		}
		FlurryPlugin.startSession ();
		Debug.Log ("Flurry init");
		ReviewPlugin.init ();
		Debug.Log ("review init");
		LeaderboardPlugin.init ();
		Debug.Log ("leaderboard init");
		Soomla.Store.SoomlaStore.Initialize (new MyStoreAssets());
		Debug.Log ("store init");
		Application.CaptureScreenshot ("Screenshot.png");
		Invoke ("captureScreen", 1.0f);
	}

    public void onClick()
    {
		loadingPanel.SetActive (true);
		//load plane info
		if(planeScroll.itemShowNo == 1 && PlayerPrefs.GetInt("PLANE_2_LEVEL")>0 ){
			PlayerPrefs.SetInt("CURRENT_PLANE_NO",1);
		}else if(planeScroll.itemShowNo == 2 && PlayerPrefs.GetInt("PLANE_3_LEVEL")>0 ){
			PlayerPrefs.SetInt("CURRENT_PLANE_NO",2);
		}else{
			PlayerPrefs.SetInt ("CURRENT_PLANE_NO", 0);
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
	}
	void captureScreen(){
		Application.CaptureScreenshot ("Screenshot.png");
	}
}
