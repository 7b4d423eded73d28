// Stand-in for the Play Games plug-in's social platform (GooglePlayGames.PlayGamesPlatform): the
// UnityEngine.Social platform that hands sign-in and leaderboard calls to its Play Games client.
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;
    using UnityEngine;
    using UnityEngine.SocialPlatforms;

    public class PlayGamesPlatform : ISocialPlatform
    {
        private readonly IPlayGamesClient mClient;
        private readonly PlayGamesLocalUser mLocalUser;

        internal PlayGamesPlatform(IPlayGamesClient client)
        {
            mClient = Misc.CheckNotNull(client);
            mLocalUser = new PlayGamesLocalUser(mClient);
        }

        /// <summary>
        /// Whether Logger.d prints.
        /// </summary>
        public static bool DebugLogEnabled { get; set; }

        /// <summary>
        /// Makes a platform over the client the factory picks and sets it as Social.Active.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            Logger.d("Activating PlayGamesPlatform.");
            IPlayGamesClient client = PlayGamesClientFactory.GetPlatformPlayGamesClient(
                PlayGamesClientConfiguration.DefaultConfiguration);
            PlayGamesPlatform platform = new PlayGamesPlatform(client);
            Social.Active = platform;
            return platform;
        }

        public ILocalUser localUser
        {
            get { return mLocalUser; }
        }

        public bool IsAuthenticated()
        {
            return mClient.IsAuthenticated();
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            mClient.ShowLeaderboardUI(leaderboardId);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Logger.d("ReportScore: " + score + " to " + board);
            mClient.SubmitScore(board, score, callback);
        }
    }

    /// <summary>
    /// The player on this device, signed in through the client.
    /// </summary>
    internal class PlayGamesLocalUser : ILocalUser
    {
        private readonly IPlayGamesClient mClient;

        internal PlayGamesLocalUser(IPlayGamesClient client)
        {
            mClient = client;
        }

        public void Authenticate(Action<bool> callback)
        {
            mClient.Authenticate(callback);
        }

        public bool authenticated
        {
            get { return mClient.IsAuthenticated(); }
        }
    }
}
