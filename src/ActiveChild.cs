/*
 * Reactivates every direct child each time this object becomes enabled.
 */
using UnityEngine;

public class ActiveChild : MonoBehaviour {
	
	void OnEnable () {
		foreach (Transform child in transform) {
			child.gameObject.SetActive(true);
		}
	}
}
