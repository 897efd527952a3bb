// Stand-in for the Unity engine: assets under Resources/ in the output folder, and objects
// registered under a path by the start or a test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> _registered = new Dictionary<string, Object>();

        /// <summary>
        /// Makes Load return obj for path, as an asset the editor would have put there. A game
        /// object becomes a prefab with its children: out of the scene, with no messages even
        /// when activated afterwards. Build it inactive so that its Awake does not run first.
        /// </summary>
        public static void Register(string path, Object obj)
        {
            if (obj is GameObject go)
            {
                EngineLoop.MakeAsset(go);
            }
            _registered[path] = obj;
        }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        /// <summary>
        /// A registered object of type T, or else, for TextAsset, the file
        /// Resources/&lt;path&gt;.* whose name without extension is the path's last part.
        /// Null when neither is found.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (_registered.TryGetValue(path, out Object registered))
            {
                return registered as T;
            }
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string fileName = Path.GetFileName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            string file = Directory.GetFiles(folder)
                .Where(f => Path.GetFileNameWithoutExtension(f) == fileName)
                .OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault();
            return file == null ? null : new TextAsset(fileName, File.ReadAllBytes(file)) as T;
        }

        internal static void ResetRegistry()
        {
            _registered.Clear();
        }
    }
}
