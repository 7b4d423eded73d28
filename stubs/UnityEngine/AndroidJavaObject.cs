// Stand-in for the engine's Android bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass): there is no
// Java here, so each call prints what it would ask of the device, and an object result is named after its call.
using System;
using System.Globalization;

namespace UnityEngine {

	public class AndroidJavaObject : IDisposable {
		// What made this object: the class name of a constructed one, or the call that returned it.
		private protected string made;

		public AndroidJavaObject(string className, params object[] args) {
			made = className;
			Debug.Log("android: new " + className + "(" + describe(args) + ")");
		}

		private protected AndroidJavaObject() {
		}

		public void Call(string methodName, params object[] args) {
			send(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args) {
			return result<T>(send(methodName, args));
		}

		public void CallStatic(string methodName, params object[] args) {
			send(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return result<T>(send(methodName, args));
		}

		/// <summary>
		/// A string field reads as its qualified name, e.g. android.content.Intent.ACTION_SEND.
		/// </summary>
		public T GetStatic<T>(string fieldName) {
			string field = made + "." + fieldName;
			Debug.Log("android: get " + field);
			if (typeof(T) == typeof(string)) return (T)(object)field;
			return result<T>(field);
		}

		public void Dispose() {
		}

		public override string ToString() {
			return made;
		}

		private string send(string methodName, object[] args) {
			string call = made + "." + methodName + "(" + describe(args) + ")";
			Debug.Log("android: " + call);
			return call;
		}

		private static T result<T>(string call) {
			if (typeof(T) == typeof(AndroidJavaObject)) {
				AndroidJavaObject obj = new AndroidJavaObject();
				obj.made = call;
				return (T)(object)obj;
			}
			return default(T);
		}

		private static string describe(object[] args) {
			if (args == null) return "null";
			string[] parts = new string[args.Length];
			for (int i = 0; i < args.Length; i++) {
				object arg = args[i];
				if (arg == null) parts[i] = "null";
				else if (arg is string) parts[i] = "\"" + arg + "\"";
				else if (arg is bool) parts[i] = (bool)arg ? "true" : "false";
				else parts[i] = Convert.ToString(arg, CultureInfo.InvariantCulture);
			}
			return string.Join(", ", parts);
		}
	}

	/// <summary>
	/// The Java class itself: static calls and fields are made on it.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) {
			made = className;
		}
	}
}
