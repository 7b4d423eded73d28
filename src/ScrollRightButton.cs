/*
 * Mirrors ScrollLeftButton and moves the plane selection one step right, in the range 0 to 2. At 2
 * this button and its arrow are disabled. Any index above 0 re-enables the left button and its
 * arrow. Each step refreshes the upgrade cost display, so costs follow the selected plane.
 */
using UnityEngine.UI;
using UnityEngine;

public class ScrollRightButton : MonoBehaviour {
	public PlaneScrollPanel planeScrollPanel;
	public UpgradeButton upgradeFresh;
	public Button scrollLeft;

	private GameObject scrollRightImage;
	private GameObject scrollLeftImage;
	// Use this for initialization
	void Start () {
		scrollLeftImage = scrollLeft.gameObject.transform.GetChild (0).gameObject;
		scrollRightImage = transform.GetChild (0).gameObject;
		if (planeScrollPanel.itemShowNo > 0) {
			scrollLeft.GetComponent<Button> ().interactable = true;
			scrollLeftImage.SetActive (true);
		} else {
			scrollLeft.GetComponent<Button> ().interactable = false;
			scrollLeftImage.SetActive (false);
		}
	}

    public void onClick(){
		// Example: index 0 becomes 1, which enables the left button. A further click from 1
		// reaches 2, which disables this button.
		if (planeScrollPanel.itemShowNo < 2) {
			planeScrollPanel.itemShowNo++;
		}
		if (planeScrollPanel.itemShowNo >= 2) {
			planeScrollPanel.itemShowNo = 2;
			scrollRightImage.SetActive (false);
			GetComponent<Button> ().interactable = false;
		}
		if (planeScrollPanel.itemShowNo > 0) {
			scrollLeft.GetComponent<Button> ().interactable = true;
			scrollLeftImage.SetActive (true);
		}
		upgradeFresh.showUpgradeCoins ();
	}
}
