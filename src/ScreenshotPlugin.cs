using UnityEngine;
using System;

public class ScreenshotPlugin : MonoBehaviour {

	void Start () {
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.J)) {

			Debug.Log("Screenshot");

			// No colons in the name: they are not valid on every file system.
			String now = DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss.fff");
			
			Application.CaptureScreenshot(now + ".png");
		}
	}
}
