// Stand-in for the Unity engine (not Unity's code): scenes by name and build index. A load takes effect at
// the end of the frame; scene files are not loaded: the host builds what a test or the example needs.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene { name = "", buildIndex = -1 };
        internal static Scene? pending;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string name) => LoadScene(name, LoadSceneMode.Single);
        public static void LoadScene(string name, LoadSceneMode mode) =>
            pending = new Scene { name = name, buildIndex = Host.BuildScenes.IndexOf(name) };
        public static void LoadScene(int index) =>
            pending = new Scene { name = index >= 0 && index < Host.BuildScenes.Count ? Host.BuildScenes[index] : "Scene " + index, buildIndex = index };
    }
}
