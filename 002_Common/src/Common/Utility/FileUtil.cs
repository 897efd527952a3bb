using System.IO;
using UnityEngine;

namespace Common.Utility
{
    /// <summary>
    /// Loads an asset by a "folder:file" path: through the bundle service once one is set
    /// (FileUtil.BundleService.cs), otherwise from the packaged Resources, where the path is the folder, the
    /// file name and no extension.
    /// </summary>
    public static partial class FileUtil
    {
        public static T LoadResource<T>(string path) where T : UnityEngine.Object
        {
            T asset = null;
            bool isLoaded = false;
            LoadFromBundleService(path, ref asset, ref isLoaded);
            if (isLoaded)
            {
                return asset;
            }

            return Resources.Load<T>(Path.ChangeExtension(path.Replace(':', '/'), null));
        }

        static partial void LoadFromBundleService<T>(string path, ref T asset, ref bool isLoaded) where T : UnityEngine.Object;
    }
}
