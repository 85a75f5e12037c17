// Stand-in for Unity's Resources and the asset types it loads: text files as TextAsset, png as
// Sprite and wav as AudioClip from the Resources folder beside the program, and prefabs that the
// example registers with the stand-in's own Resources.AddAsset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Registers an asset for Load; a GameObject leaves the scene (the stand-in's own call).</summary>
        public static void AddAsset(string path, Object asset)
        {
            if (asset is GameObject)
            {
                PlayerLoop.MarkAsset((GameObject)asset);
            }
            prefabs[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            // The first file found for the path decides the type here, and any other T gives null.
            // Unity's Load<T> looks for an asset of type T at that path.
            return Load(path) as T;
        }

        public static Object Load(string path)
        {
            Object asset;
            if (prefabs.TryGetValue(path, out asset) || loaded.TryGetValue(path, out asset))
            {
                return asset;
            }
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                // A Sprite or AudioClip here holds only its name, with no pixels or samples. Fewer
                // text extensions load than Unity accepts for a TextAsset, such as .bytes or .csv.
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".txt":
                    case ".json":
                        asset = new TextAsset { name = name, text = File.ReadAllText(file) };
                        break;
                    case ".png":
                        asset = new Sprite { name = name };
                        break;
                    case ".wav":
                        asset = new AudioClip { name = name };
                        break;
                    default:
                        continue;
                }
                loaded[path] = asset;
                return asset;
            }
            return null;
        }

        public static void UnloadAsset(Object asset)
        {
            foreach (KeyValuePair<string, Object> pair in loaded)
            {
                if (ReferenceEquals(pair.Value, asset))
                {
                    loaded.Remove(pair.Key);
                    break;
                }
            }
        }

        public static void UnloadUnusedAssets()
        {
            loaded.Clear();
        }
    }
}
