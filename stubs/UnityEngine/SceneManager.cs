// Stand-in for the game engine: scene loading, carried out at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of this frame: the roots not kept on load go, and the registered scene is built.</summary>
        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !Engine.scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return;
            }
            Engine.pendingScene = sceneName;
        }
    }
}
