/*
 * Opens the shop panel and pauses the game with time scale 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButton : MonoBehaviour {
	public GameObject shopPanel;

    public void onClick(){
		shopPanel.SetActive (true);
		Time.timeScale = 0.0f;
	}
}
