using System;
using System.Collections;
using System.IO;

using UnityEngine;
using UnityEngine.SceneManagement;

using Object = UnityEngine.Object;

namespace Bundle
{
    /// <summary>
    /// Loads "bundle:asset" paths from the packaged Resources, where the path is the bundle's
    /// folder, the asset's name and no extension. An art asset that is not there loads as a blank
    /// placeholder of its name, an effect or a sound with the controller its loader reads; a
    /// missing text asset loads as null.
    /// </summary>
    public class LocalBundleService : IBundleService
    {
        public string LocalizableBundleType { get; protected set; } = BundleConstants.DefaultLocalizableStr;

        public virtual string BundlesFolder
        {
            get { return Path.Combine(Application.streamingAssetsPath, "Bundles"); }
        }

        public LocalBundleService(string[] preloadBundles)
        {
        }

        protected string GetOsName()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
            {
                return "iOS";
            }
            return "Android";
        }

        /// <summary>
        /// The packaged bundles are always current: no error, nothing to fetch, no tag.
        /// </summary>
        public virtual IEnumerator CheckUpdate(BundleCheckUpdateCallback callback)
        {
            callback(null, 0, string.Empty);
            yield break;
        }

        public virtual IEnumerator Update(BundleUpdateCallback callback)
        {
            yield break;
        }

        /// <summary>
        /// The bundles are folders of the packaged Resources, so none is opened ahead or kept.
        /// </summary>
        public void Init()
        {
        }

        public void Reset()
        {
        }

        public void Tick()
        {
        }

        public T Load<T>(string path) where T : Object
        {
            var resourcePath = Path.ChangeExtension(path.Replace(':', '/'), null);
            var asset = Resources.Load<T>(resourcePath);
            if (asset != null || typeof(T) == typeof(TextAsset))
            {
                return asset;
            }

            Object placeholder;
            if (typeof(T) == typeof(GameObject))
            {
                placeholder = new GameObject(Path.GetFileName(resourcePath));
                if (path.StartsWith("effect:"))
                {
                    ((GameObject)placeholder).AddComponent<Effect.EffectController>();
                }
                else if (path.StartsWith("sound:"))
                {
                    ((GameObject)placeholder).AddComponent<Effect.AudioController>();
                }
            }
            else if (typeof(T).IsAbstract || typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            else
            {
                placeholder = (Object)Activator.CreateInstance(typeof(T));
                placeholder.name = Path.GetFileName(resourcePath);
            }
            Debug.LogWarning("Bundle asset not found, blank placeholder : " + path);
            Resources.Register(resourcePath, placeholder);
            return (T)placeholder;
        }

        /// <summary>
        /// The asset of the chosen language's bundle, e.g. "voice" from "_localizable/english".
        /// </summary>
        public T LoadLocalizable<T>(string path) where T : Object
        {
            return Load<T>(BundleConstants.LocalizableBundlePath + LocalizableBundleType + ":" + path);
        }

        /// <summary>
        /// An atlas's sprites are art cut from its texture; none is packaged, so the atlas is empty.
        /// </summary>
        public Sprite[] LoadAllSprites(string path)
        {
            return new Sprite[0];
        }

        public void LoadScene(string path, LoadSceneMode mode)
        {
            SceneManager.LoadScene(GetSceneName(path), mode);
        }

        public AsyncOperation LoadSceneAsync(string path, LoadSceneMode mode)
        {
            return SceneManager.LoadSceneAsync(GetSceneName(path), mode);
        }

        private static string GetSceneName(string path)
        {
            return Path.GetFileNameWithoutExtension(path.Substring(path.IndexOf(':') + 1));
        }
    }
}
