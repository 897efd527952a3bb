/*
 * Contract for the asset bundle service. It checks for and downloads updates as coroutines that
 * report through callbacks, can be initialized, reset and ticked, and loads assets, localizable
 * assets, sprite sets and scenes by path.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace Bundle
{
    public interface IBundleService
    {
        IEnumerator CheckUpdate(BundleCheckUpdateCallback callback);

        IEnumerator Update(BundleUpdateCallback callback);

        void Init();

        void Reset();

        void Tick();

        T Load<T>(string path) where T : Object;

        T LoadLocalizable<T>(string path) where T : Object;

        Sprite[] LoadAllSprites(string path);

        void LoadScene(string path, LoadSceneMode mode);

        AsyncOperation LoadSceneAsync(string path, LoadSceneMode mode);
    }
}
