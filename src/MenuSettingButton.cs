/*
 * Pauses the game with time scale 0 and opens the settings panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSettingButton : MonoBehaviour {
	public GameObject settingPanel;

    public void onClick(){
		Time.timeScale = 0.0f;
		settingPanel.SetActive (true);
	}
}
