/*
 * Pauses the game, opens the settings panel and shows the banner ad.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour {
	public GameObject settingPanel;

    public void onClick(){
		Time.timeScale = 0.0f;
		settingPanel.SetActive (true);
        AdPlugin.showBannerAd();
	}
}
