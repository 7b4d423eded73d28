using UnityEngine;
using System.Runtime.InteropServices;

public class ReviewPlugin : MonoBehaviour {

	#if UNITY_IPHONE
	[DllImport ("__Internal")]
	private static extern void _init(string appID);
	
	[DllImport ("__Internal")]
	private static extern void _review();
	#endif

	public static void init ()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || 
		    Application.platform == RuntimePlatform.WindowsPlayer) return;
		
		string title = LocalizationPlugin.getLocalString("Review");
		string message = LocalizationPlugin.getLocalString("If you enjoy playing this game, would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support!");
		string rate = LocalizationPlugin.getLocalString("Rate it");
		string no = LocalizationPlugin.getLocalString("No, Thanks");
		string later = LocalizationPlugin.getLocalString("Later");
		
		#if UNITY_IOS
		string appID = LocalizationPlugin.IOS_APP_ID;
		_init(appID);
		#elif UNITY_ANDROID
		
		AndroidJavaObject nativeClassObject = new AndroidJavaObject("com.garlavio.review.ReviewPlugin");
		nativeClassObject.Call("init", title, message, rate, no, later);
		#endif
	}

	public static void review ()
	{
		#if UNITY_IPHONE
		_review();
		#elif UNITY_ANDROID
		AndroidJavaObject nativeClassObject = new AndroidJavaObject("com.garlavio.review.ReviewPlugin");
		nativeClassObject.Call("review");
		#endif
	}
}
