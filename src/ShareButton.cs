/*
 * Opens the share plugin and logs an analytics event.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour {
	public void onClick()
	{
        SharePlugin.share();
		FlurryPlugin.logEvent ("Twitter");
	}
}
