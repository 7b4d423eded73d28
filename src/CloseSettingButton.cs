/*
 * Hides the banner ad and the parent settings panel, then resumes time at scale 1.
 */
using UnityEngine;

public class CloseSettingButton : MonoBehaviour {
	public void onClick(){
        AdPlugin.hideBannerAd();
		transform.parent.gameObject.SetActive (false);
		Time.timeScale = 1.0f;
	}
}
