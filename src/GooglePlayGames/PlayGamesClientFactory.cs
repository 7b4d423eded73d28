/*
 * Chooses the Play Games client implementation: inside the Unity editor a DummyClient is returned,
 * otherwise a NativeClient built from the given configuration, with a debug log line either way.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.OurUtils;
    using GooglePlayGames.Native;

    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient(
            PlayGamesClientConfiguration config)
        {
            if (UnityEngine.Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }

            Logger.d("Creating real IPlayGamesClient");
            return new NativeClient(config);
        }
    }
}
