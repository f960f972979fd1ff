// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine). Scene files are not written: the player
// registers a scene stand-in for each build index, a method that builds that scene's root objects. LoadScene
// takes effect at the start of the next frame: the roots that are not DontDestroyOnLoad are destroyed, then the
// scene stand-in builds the new scene.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public bool IsValid() => buildIndex >= 0;

        /// <summary>The root objects that live now, those kept by DontDestroyOnLoad among them.</summary>
        public GameObject[] GetRootGameObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in Engine.LiveObjects())
                if (go.transform.parent == null) roots.Add(go);
            return roots.ToArray();
        }
    }

    public static class SceneManager
    {
        static readonly SortedDictionary<int, (string name, Action build)> s_Scenes = new SortedDictionary<int, (string, Action)>();
        static Scene s_Active = new Scene { name = "", buildIndex = -1 };
        static int s_Pending = -1;

        public static int sceneCountInBuildSettings => s_Scenes.Count;

        /// <summary>The stand-in's own: the scene of that build index and name is built by build.</summary>
        public static void Register(int buildIndex, string name, Action build) => s_Scenes[buildIndex] = (name, build);

        public static Scene GetActiveScene() => s_Active;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (!s_Scenes.ContainsKey(sceneBuildIndex))
                Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded because it has not been added to the build settings.");
            else s_Pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            foreach (KeyValuePair<int, (string name, Action build)> scene in s_Scenes)
                if (scene.Value.name == sceneName) { s_Pending = scene.Key; return; }
            Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings.");
        }

        internal static void LoadPending()
        {
            if (s_Pending < 0) return;
            int index = s_Pending;
            s_Pending = -1;
            foreach (GameObject go in Engine.LiveObjects())
                if (go && go.transform.parent == null && !go.m_DontDestroyOnLoad) Engine.DestroyNow(go);
            (string name, Action build) = s_Scenes[index];
            s_Active = new Scene { name = name, buildIndex = index };
            Engine.Build(build);
        }

        internal static void Reset()
        {
            s_Active = new Scene { name = "", buildIndex = -1 };
            s_Pending = -1;
        }
    }
}
