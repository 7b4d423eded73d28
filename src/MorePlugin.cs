using UnityEngine;
using System.Runtime.InteropServices;

public class MorePlugin : MonoBehaviour {

	#if UNITY_IPHONE
	[DllImport ("__Internal")]
	private static extern void _more();
	#endif
	
	public static void more ()
	{
		#if UNITY_IPHONE
		_more();
		#elif UNITY_ANDROID
		using (AndroidJavaObject nativeClassObject = new AndroidJavaObject("com.garlavio.more.MorePlugin")) {
			nativeClassObject.Call("more");
		}
		#endif
	}
}
