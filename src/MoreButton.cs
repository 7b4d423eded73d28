/*
 * Opens the "more" plugin view and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreButton : MonoBehaviour {
    public void onClick(){
		MorePlugin.more ();
		FlurryPlugin.logEvent ("More");
	}
}
