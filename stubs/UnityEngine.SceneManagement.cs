// A plain stand-in of the Unity engine (UnityEngine.SceneManagement), not the engine itself: the
// build list of scenes, each a name and the code that builds it, filled by the example.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => SceneManager.roots.Select(root => root.gameObject).ToArray();
    }

    public static class SceneManager
    {
        /// <summary>The build list, in build index order: not a Unity member, the stand-in's own.</summary>
        public static readonly List<(string name, Action build)> buildList = new List<(string name, Action build)>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static bool loading;
        private static string current;

        public static Scene GetActiveScene() => new Scene { name = current };

        /// <summary>Destroys the current scene's objects and builds the new one; each behaviour active
        /// in it has its Awake once the whole scene stands.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= buildList.Count)
            {
                Debug.LogError("Scene " + sceneBuildIndex + " is not in the build list: nothing loaded");
                return;
            }
            foreach (var root in roots.ToList())
            {
                Object.Destroy(root.gameObject);
            }
            current = buildList[sceneBuildIndex].name;
            loading = true;
            try
            {
                buildList[sceneBuildIndex].build();
            }
            finally
            {
                loading = false;
            }
            foreach (var root in roots.ToList())
            {
                PlayerLoop.Wake(root.gameObject);
            }
        }

        public static void LoadScene(string sceneName)
        {
            var index = buildList.FindIndex(scene => scene.name == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' is not in the build list: nothing loaded");
                return;
            }
            LoadScene(index);
        }
    }
}
