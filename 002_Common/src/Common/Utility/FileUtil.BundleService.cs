/*
 * When BundleService is assigned, FileUtil's partial load hook takes the asset from it and marks
 * it loaded.
 */
using Bundle;

namespace Common.Utility
{
    public static partial class FileUtil
    {
        public static IBundleService BundleService;

        static partial void LoadFromBundleService<T>(string path, ref T asset, ref bool isLoaded) where T : UnityEngine.Object
        {
            if (BundleService != null)
            {
                asset = BundleService.Load<T>(path);
                isLoaded = true;
            }
        }
    }
}
