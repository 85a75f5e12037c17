// Stand-in for Unity's SceneManager. A scene is what its build action, registered by the stand-in's
// own SceneManager.AddScene, creates; loading destroys the old scene's objects, builds the new one
// and then runs Awake on it, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string pending;

        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>Carried out at once, or at the end of the frame when called during one.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added");
            }
            pending = name;
            if (!PlayerLoop.InFrame)
            {
                LoadPending();
            }
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            string name = pending;
            pending = null;
            PlayerLoop.DestroyScene();
            PlayerLoop.AwakeHeld++;
            try
            {
                scenes[name]();
            }
            finally
            {
                PlayerLoop.AwakeHeld--;
            }
            foreach (GameObject go in PlayerLoop.SceneObjects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    PlayerLoop.AwakeTree(go);
                }
            }
        }
    }
}
