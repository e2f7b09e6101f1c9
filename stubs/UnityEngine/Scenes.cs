// Stand-in for the Unity engine (not Unity's code): scenes, made by the methods of the host's build
// list instead of scene files. Loads and unloads take effect at the start of the next frame.
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal SceneData data;
        internal Scene(SceneData data) { this.data = data; }
        public int buildIndex => data?.buildIndex ?? -1;
        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
        public bool IsValid() => data != null;
    }

    public static class SceneManager
    {
        internal static UnityAction<Scene, LoadSceneMode> loadedHandlers;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded { add => loadedHandlers += value; remove => loadedHandlers -= value; }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Host.QueueLoad(Host.NameOf(sceneBuildIndex), mode);
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.QueueLoad(sceneName, mode);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Host.QueueLoad(sceneName, mode);

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => Host.QueueUnload(GetSceneByBuildIndex(sceneBuildIndex));
        public static AsyncOperation UnloadSceneAsync(string sceneName) => Host.QueueUnload(GetSceneByName(sceneName));

        public static Scene GetActiveScene() => new Scene(Host.active);
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            Host.active = scene.data;
            return true;
        }

        /// <summary>Loaded scenes only; otherwise an invalid scene.</summary>
        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene(Host.loadedScenes.Find(s => s.buildIndex == buildIndex));
        public static Scene GetSceneByName(string name) => new Scene(Host.loadedScenes.Find(s => s.name == name));
    }

    public static class SceneUtility
    {
        /// <summary>
        /// Paths here are always built from one fixed folder plus the scene name, whereas Unity
        /// returns the path each scene has in the build settings; an unknown index gives an empty
        /// string in both.
        /// </summary>
        public static string GetScenePathByBuildIndex(int buildIndex)
            => Host.NameOf(buildIndex) is string name ? "Assets/Scenes/" + name + ".unity" : "";
    }
}
