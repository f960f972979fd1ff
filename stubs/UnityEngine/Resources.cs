// Stand-in for UnityEngine.Resources (Unity engine). A data file of src/Resources/ (copied beside the program)
// loads as a TextAsset; a prefab path loads the prefab stand-in that the player registered for it; any other
// path gives a blank placeholder of the asked type, named after the path: missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();

        /// <summary>The stand-in's own: the prefab at that path is the object that build makes.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) => s_Prefabs[path] = build;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            if (s_Loaded.TryGetValue((path, type), out Object loaded) && loaded) return loaded;
            Object asset = null;
            string file = DataFile(path);
            if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
                asset = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            else if (s_Prefabs.TryGetValue(path, out Func<GameObject> build) && type.IsAssignableFrom(typeof(GameObject)))
                asset = Engine.BuildAsset(build);
            else if (type == typeof(Object) || type == typeof(GameObject))
                asset = Engine.BuildAsset(() => new GameObject(Path.GetFileName(path)));
            else if (type.IsSubclassOf(typeof(Component)))
                asset = Engine.BuildAsset(() => new GameObject(Path.GetFileName(path), type)).GetComponent(type);
            else
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = Path.GetFileName(path);
            }
            s_Loaded[(path, type)] = asset;
            return asset;
        }

        static string DataFile(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
                return f;
            return null;
        }

        /// <summary>Forgets the loaded assets; those still in use stay where they are used.</summary>
        public static void UnloadUnusedAssets() => s_Loaded.Clear();

        internal static void Reset() => s_Loaded.Clear();
    }
}
