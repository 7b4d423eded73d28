// Stand-in for the ad service (UnityEngine.Advertisements): no ad network is reached, so it plays a blank placeholder
// video. Every placement is ready and a show finishes, unless a test has made a placement not ready or loaded the
// result its next show gives.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		// By placement (null is the default placement): those a test made not ready, and the result a test loaded.
		private static readonly HashSet<string> notReady = new HashSet<string>();
		private static readonly Dictionary<string, ShowResult> loaded = new Dictionary<string, ShowResult>();

		/// <summary>
		/// Test hook: every placement ready again, every show finishing.
		/// </summary>
		public static void reset() {
			notReady.Clear();
			loaded.Clear();
		}

		/// <summary>
		/// Test hook: makes the placement ready or not ready.
		/// </summary>
		public static void setReady(string placementId, bool ready) {
			if (ready) notReady.Remove(key(placementId));
			else notReady.Add(key(placementId));
		}

		/// <summary>
		/// Test hook: the placement's next Show answers result instead of Finished.
		/// </summary>
		public static void load(string placementId, ShowResult result) {
			loaded[key(placementId)] = result;
		}

		public static bool IsReady(string placementId) {
			bool ready = !notReady.Contains(key(placementId));
			Debug.Log("ads: ready " + key(placementId) + " -> " + (ready ? "true" : "false"));
			return ready;
		}

		public static void Show(string placementId, ShowOptions options) {
			ShowResult result;
			if (notReady.Contains(key(placementId))) {
				result = ShowResult.Failed;
			} else if (loaded.TryGetValue(key(placementId), out result)) {
				loaded.Remove(key(placementId));
			} else {
				result = ShowResult.Finished;
			}
			Debug.Log("ads: show " + key(placementId) + " -> " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}

		private static string key(string placementId) {
			return placementId ?? "(default placement)";
		}
	}
}
