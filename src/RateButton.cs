/*
 * Opens the review prompt and logs an analytics event.
 */
using UnityEngine;

public class RateButton : MonoBehaviour {
    public void onClick()
    {
        ReviewPlugin.review();
		FlurryPlugin.logEvent ("Review");
    }
}
