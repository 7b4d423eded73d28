// Stand-in for the ad service (UnityEngine.Advertisements): no ad network is reached, so nothing is ready and
// a show fails, unless a test has loaded an ad for the placement with the result it should give.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		// The ads loaded, by placement (null is the default placement), with the result each gives.
		private static readonly Dictionary<string, ShowResult> loaded = new Dictionary<string, ShowResult>();

		/// <summary>
		/// Test hook: makes the placement ready once; its next Show answers result and uses the ad up.
		/// </summary>
		public static void load(string placementId, ShowResult result) {
			loaded[key(placementId)] = result;
		}

		public static bool IsReady(string placementId) {
			bool ready = loaded.ContainsKey(key(placementId));
			Debug.Log("ads: ready " + key(placementId) + " -> " + (ready ? "true" : "false"));
			return ready;
		}

		public static void Show(string placementId, ShowOptions options) {
			ShowResult result;
			if (loaded.TryGetValue(key(placementId), out result)) {
				loaded.Remove(key(placementId));
			} else {
				result = ShowResult.Failed;
			}
			Debug.Log("ads: show " + key(placementId) + " -> " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}

		private static string key(string placementId) {
			return placementId ?? "(default placement)";
		}
	}
}
