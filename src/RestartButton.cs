/*
 * Shows the loading panel and hides the banner. It resets time scale to 1 so the Menu scene does
 * not load frozen, then loads that scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartButton : MonoBehaviour {
	public GameObject loadingPanel;

    public void onClick()
    {
		loadingPanel.SetActive (true);
        AdPlugin.hideBannerAd();
        Time.timeScale = 1.0f;
        SceneManager.LoadScene("Menu");
    }
}
