using UnityEngine;

public class AdvicePlugin : MonoBehaviour {

	/// <summary>
	/// Hands the native side the localized advice prompt, which opens a message to the makers.
	/// </summary>
	public static void advice ()
	{
		string message = LocalizationPlugin.getAdviceString();

		#if UNITY_ANDROID
		AndroidJavaObject nativeClassObject = new AndroidJavaObject("com.plugin.advice.AdvicePlugin");
		nativeClassObject.Call("advice", message);
		#endif
	}
}
