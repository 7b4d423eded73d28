using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine.UI;

public class FlurryPlugin : MonoBehaviour {

	public static string API_KEY = "YOUR_FLURRY_API_KEY";
		
	#if UNITY_IPHONE
	[DllImport ("__Internal")]
	private static extern void _startSession(string apiKey);
	
	[DllImport ("__Internal")]
	private static extern void _logEvent(string eventName);
	
	[DllImport ("__Internal")]
	private static extern void _logEventWithLevelNo(string eventName, string levelNo);
	
	[DllImport ("__Internal")]
	private static extern void _logEventWithParameter(string eventName, string parameter);
	#endif
	
	public static void startSession()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || 
		    Application.platform == RuntimePlatform.WindowsPlayer) return;
		
		#if UNITY_IPHONE
		_startSession(API_KEY);
		#elif UNITY_ANDROID
		
		AndroidJavaClass flurryClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
				flurryClass.CallStatic("init", jo, API_KEY);
				flurryClass.CallStatic("onStartSession", jo);
			}
		}
		#endif
	}
	
	public static void endSession()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || 
		    Application.platform == RuntimePlatform.WindowsPlayer) return;
		
		#if UNITY_ANDROID
		AndroidJavaClass flurryClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))  {
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) { 
				flurryClass.CallStatic("onEndSession", jo);
			}
		}
		#endif
	}
	
	public static void logEvent(string eventName)
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || 
		    Application.platform == RuntimePlatform.WindowsPlayer) return;
		
		#if UNITY_IPHONE
		_logEvent(eventName);
		#elif UNITY_ANDROID
		AndroidJavaClass flurryClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
		
		flurryClass.CallStatic<AndroidJavaObject>("logEvent", eventName);
		#endif
	}
	
	public static void logEventWithLevelNo(string eventName)
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || 
		    Application.platform == RuntimePlatform.WindowsPlayer) return;
		
		string levelNo = PlayerPrefs.GetInt("UNLOCK_LEVEL_NO") + "";
		
		#if UNITY_IPHONE
		_logEventWithLevelNo(eventName, levelNo);
		#elif UNITY_ANDROID
		AndroidJavaClass flurryClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
		
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("levelNo", levelNo);
		flurryClass.CallStatic<AndroidJavaObject>("logEvent", eventName, dicToMap(dic));
		#endif
	}
	
	public static void logEventWithParameter(string eventName, string parameter)
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || 
		    Application.platform == RuntimePlatform.WindowsPlayer) return;
		
		#if UNITY_IPHONE
		_logEventWithParameter(eventName, parameter);
		#elif UNITY_ANDROID
		AndroidJavaClass flurryClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
		
		Dictionary<string, string> dic = new Dictionary<string, string>();
		dic.Add("parameter", parameter);
		AndroidJavaObject javaMap = dicToMap(dic);
		
		flurryClass.CallStatic<AndroidJavaObject>("logEvent", eventName, javaMap);
		#endif
	}
	
	public static AndroidJavaObject dicToMap(Dictionary<string, string> dictionary)
	{
		if (dictionary == null) return null;
		AndroidJavaObject javaMap = new AndroidJavaObject("java.util.HashMap");
		foreach (KeyValuePair<string, string> entry in dictionary) {
			javaMap.Call<string>("put", entry.Key, entry.Value);
		}
		return javaMap;
	}
}
