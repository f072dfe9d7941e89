// Stand-in for the game engine's scene loading (UnityEngine.SceneManagement). No scene content is
// loaded: a finished load destroys what DontDestroyOnLoad did not keep and names the active scene.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static string activeScene = "";
        private static string pendingScene;
        private static AsyncOperation pendingLoad;

        public static Scene GetActiveScene() => new Scene { name = activeScene };

        // Loads at the end of the current frame.
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
            pendingLoad = new AsyncOperation { progress = 0.9f };
        }

        // Progress climbs to 0.9 over frames; the load finishes once allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            pendingScene = sceneName;
            return pendingLoad = new AsyncOperation();
        }

        internal static void Update()
        {
            if (pendingScene == null) return;
            if (pendingLoad.progress < 0.9f) { pendingLoad.progress = System.Math.Min(0.9f, pendingLoad.progress + 0.3f); return; }
            if (!pendingLoad.allowSceneActivation) return;
            EngineLoop.UnloadScene();
            activeScene = pendingScene;
            pendingScene = null;
            pendingLoad.progress = 1f;
            pendingLoad.isDone = true;
        }

        // Names the scene the host has built, e.g. the loading scene.
        public static void SetActiveScene(string sceneName) => activeScene = sceneName;

        internal static void Reset()
        {
            activeScene = "";
            pendingScene = null;
            pendingLoad = null;
        }
    }
}
