/*
 * Offers a public call that hides the GameObject this script sits on.
 */
using UnityEngine;

public class AutoDeactiveSelf : MonoBehaviour {
	
	public void deactiveSelf () {
		gameObject.SetActive(false);
	}
}
