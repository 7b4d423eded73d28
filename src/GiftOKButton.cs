/*
 * Closes the gift panel. GIFT_OPTION is 1 when the gift came from the reward-video button, and in
 * that case this also disables that button and gives it the not-ready sprite.
 */
using UnityEngine;

public class GiftOKButton : MonoBehaviour {
	public UnityEngine.UI.Button rewardADSButton;
	public UnityEngine.Sprite rewardNotReady;

    public void onClick(){
		transform.parent.gameObject.SetActive (false);
		if (PlayerPrefs.GetInt ("GIFT_OPTION") == 1) {
			rewardADSButton.GetComponent<UnityEngine.UI.Button> ().interactable = false;
			rewardADSButton.GetComponent<UnityEngine.UI.Image> ().sprite = rewardNotReady;
		}
	}
}
