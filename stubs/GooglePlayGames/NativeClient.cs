// Stand-in for the Play Games sign-in and leaderboard service (GooglePlayGames.NativeClient, the client the
// factory makes on a device): signs in a local player and keeps the best submitted score per leaderboard.
namespace GooglePlayGames
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;
    using UnityEngine;

    public class NativeClient : IPlayGamesClient
    {
        // The service's records outlive one client: the best score per leaderboard id.
        private static readonly Dictionary<string, long> sBestScores = new Dictionary<string, long>();
        private static bool sSignInFails;

        private readonly PlayGamesClientConfiguration mConfig;
        private bool mAuthenticated;

        internal NativeClient(PlayGamesClientConfiguration config)
        {
            mConfig = Misc.CheckNotNull(config);
        }

        /// <summary>
        /// Test hook: whether the service turns sign-in down. False until a test sets it.
        /// </summary>
        public static void setSignInFails(bool fails)
        {
            sSignInFails = fails;
        }

        public void Authenticate(Action<bool> callback)
        {
            mAuthenticated = !sSignInFails;
            Debug.Log(mAuthenticated ? "play games: signed in local player" : "play games: sign-in failed");
            if (callback != null) callback(mAuthenticated);
        }

        public bool IsAuthenticated()
        {
            return mAuthenticated;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (!mAuthenticated)
            {
                Debug.Log("play games: leaderboard " + leaderboardId + " not shown, not signed in");
                return;
            }
            long best;
            bool scored = sBestScores.TryGetValue(leaderboardId ?? "", out best);
            Debug.Log("play games: leaderboard " + leaderboardId + ", best " + (scored ? best.ToString() : "none"));
        }

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            if (!mAuthenticated)
            {
                Debug.Log("play games: score " + score + " -> " + leaderboardId + " refused, not signed in");
                if (callback != null) callback(false);
                return;
            }
            string key = leaderboardId ?? "";
            long best;
            if (!sBestScores.TryGetValue(key, out best) || score > best)
            {
                best = score;
                sBestScores[key] = best;
            }
            Debug.Log("play games: score " + score + " -> " + leaderboardId + " (best " + best + ")");
            if (callback != null) callback(true);
        }
    }
}
