/*
 * Hides the parent panel and sets time scale back to 1, undoing the 0 that panel-opening buttons
 * set.
 */
using UnityEngine;


public class CloseButton: MonoBehaviour {
	public void onClick(){
		transform.parent.gameObject.SetActive (false);
		Time.timeScale = 1.0f;
	}
}
