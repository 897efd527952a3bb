// Stand-in for the Unity engine: scenes hold no objects here. A load takes effect at the start
// of the next frame: a Single load destroys every root object not kept by DontDestroyOnLoad and
// makes the scene active, then sceneLoaded is raised.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Queue<(string, LoadSceneMode)> _pending = new Queue<(string, LoadSceneMode)>();
        private static Scene _activeScene = new Scene(string.Empty);
        private static int _queuedCount;
        private static int _loadedCount;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene()
        {
            return _activeScene;
        }

        public static bool SetActiveScene(Scene scene)
        {
            Scene previous = _activeScene;
            _activeScene = scene;
            if (previous.name != scene.name)
            {
                activeSceneChanged?.Invoke(previous, scene);
            }
            return true;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            _pending.Enqueue((sceneName, mode));
            ++_queuedCount;
        }

        /// <summary>
        /// Done once the load has taken effect, at the start of the next frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            int count = _queuedCount;
            return new AsyncOperation(() => _loadedCount >= count);
        }

        internal static void ProcessPendingLoad()
        {
            while (_pending.Count > 0)
            {
                (string sceneName, LoadSceneMode mode) = _pending.Dequeue();
                ++_loadedCount;
                var scene = new Scene(sceneName);
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in EngineLoop.Objects.ToArray())
                    {
                        if (go.transform.parent == null && !go._dontDestroyOnLoad)
                        {
                            EngineLoop.DestroyNow(go);
                        }
                    }
                    SetActiveScene(scene);
                }
                sceneLoaded?.Invoke(scene, mode);
            }
        }

        internal static void ResetScenes()
        {
            _pending.Clear();
            _queuedCount = 0;
            _loadedCount = 0;
            _activeScene = new Scene(string.Empty);
            sceneLoaded = null;
            activeSceneChanged = null;
        }
    }
}
