// Stand-in for Unity's scene management: scenes are not files here, the host builds each scene's
// objects in its sceneLoaded handler. A plain stand-in written from the game's callers.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        /// <summary>Raised at the end of the frame that asked for a load, after the old scene's
        /// roots are destroyed; objects made by the handlers wake once they all return.</summary>
        public static event Action<Scene> sceneLoaded;

        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene(Engine.activeScene);

        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene(name));
        internal static void ClearHandlers() => sceneLoaded = null;
    }
}
