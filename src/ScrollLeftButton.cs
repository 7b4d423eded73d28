/*
 * Moves the plane selection one step left, in the range 0 to 2. It toggles this button and the
 * right button along with their arrow images. Each button's arrow image is its first child. When
 * the index reaches 0 this button is disabled. The right button is re-enabled whenever the index
 * is below 2. Each step also refreshes the upgrade cost display.
 */
using UnityEngine.UI;
using UnityEngine;

public class ScrollLeftButton : MonoBehaviour {

	public PlaneScrollPanel planeScrollPanel;
	public UpgradeButton upgradeFresh;
	public Button scrollRight;

	private GameObject scrollLeftImage;
	private GameObject scrollRightImage;
	// Use this for initialization
	void Start () {
		scrollRightImage = scrollRight.gameObject.transform.GetChild (0).gameObject;
		scrollLeftImage = transform.GetChild (0).gameObject;
		if (planeScrollPanel.itemShowNo < 2) {
			scrollRight.GetComponent<Button> ().interactable = true;
			scrollRightImage.SetActive (true);
		} else {
			scrollRightImage.SetActive (false);
			scrollRight.GetComponent<Button> ().interactable = false;
		}
	}

    public void onClick(){
		// Example: index 2 becomes 1, which enables the right button. A further click from 1
		// reaches 0, which disables this button.
		if (planeScrollPanel.itemShowNo <= 2) {
			planeScrollPanel.itemShowNo--;
		} 
		if (planeScrollPanel.itemShowNo <= 0) {
			planeScrollPanel.itemShowNo = 0;
			scrollLeftImage.SetActive (false);
			GetComponent<Button> ().interactable = false;
		}
		if (planeScrollPanel.itemShowNo < 2) {
			scrollRight.GetComponent<Button> ().interactable = true;
			scrollRightImage.SetActive (true);
		}
		upgradeFresh.showUpgradeCoins ();
	}
}
