// Stand-in for the Play Games plug-in's basic API (GooglePlayGames.BasicApi): the client interface the
// platform calls, its configuration, the editor's dummy client and the saved-state client interfaces.
namespace GooglePlayGames.BasicApi
{
    using System;
    using UnityEngine;

    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);

        bool IsAuthenticated();

        void ShowLeaderboardUI(string leaderboardId);

        void SubmitScore(string leaderboardId, long score, Action<bool> callback);
    }

    /// <summary>
    /// What the game asks of the client; the game uses the default, which asks for nothing extra.
    /// </summary>
    public class PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new PlayGamesClientConfiguration();
    }

    /// <summary>
    /// The editor's client: no service, so it refuses sign-in and reports nothing.
    /// </summary>
    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("play games: editor client refuses sign-in");
            if (callback != null) callback(false);
        }

        public bool IsAuthenticated()
        {
            return false;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("play games: editor client refuses to show leaderboard " + leaderboardId);
        }

        public void SubmitScore(string leaderboardId, long score, Action<bool> callback)
        {
            Debug.Log("play games: editor client refuses score " + score + " -> " + leaderboardId);
            if (callback != null) callback(false);
        }
    }

    /// <summary>
    /// Saved state in numbered slots.
    /// </summary>
    public interface AppStateClient
    {
        void LoadState(int slot, OnStateLoadedListener listener);

        void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
    }

    /// <summary>
    /// Told when a state call completes; nothing here calls it.
    /// </summary>
    public interface OnStateLoadedListener
    {
    }
}
