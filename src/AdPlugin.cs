using UnityEngine;

public class AdPlugin : MonoBehaviour {

	/// <summary>
	/// Each call is handed to the native ad plug-in, which loads and shows the banner and the
	/// interstitial.
	/// </summary>
	public static void loadBannerAd ()
	{
		callNative("loadBannerAd");
	}

	public static void loadInterstitialAd ()
	{
		callNative("loadInterstitialAd");
	}

	public static void showBannerAd ()
	{
		callNative("showBannerAd");
	}

	public static void hideBannerAd ()
	{
		callNative("hideBannerAd");
	}

	public static void showInterstitialAd ()
	{
		callNative("showInterstitialAd");
	}

	private static void callNative (string method)
	{
		#if UNITY_ANDROID
		AndroidJavaObject nativeClassObject = new AndroidJavaObject("com.plugin.ad.AdPlugin");
		nativeClassObject.Call(method);
		#endif
	}
}
