using System.IO;
using Bundle;
using UnityEngine;

namespace Common.Utility
{
    /// <summary>
    /// Loads an asset by a "folder:file" path: through the bundle service once one is set,
    /// otherwise from the packaged Resources, where the path is the folder, the file name and no
    /// extension.
    /// </summary>
    public static class FileUtil
    {
        public static IBundleService BundleService;

        public static T LoadResource<T>(string path) where T : UnityEngine.Object
        {
            if (BundleService != null)
            {
                return BundleService.Load<T>(path);
            }

            return Resources.Load<T>(Path.ChangeExtension(path.Replace(':', '/'), null));
        }
    }
}
