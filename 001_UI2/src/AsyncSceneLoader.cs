using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utility;

/// <summary>
/// Loads a context's scenes one after another, the sub scenes first and the main scene last, and
/// reports the share loaded as Progress, which advances by itself only up to MaxAutoProgress; the
/// rest is set by whoever finishes the loading. The loading screen stays until
/// DisableLoadingScene is set.
/// </summary>
public class AsyncSceneLoader : SingletonMonoBehaviour<AsyncSceneLoader>
{
    public bool DisableLoadingScene;

    public float MaxAutoProgress = 1f;

    public float Progress;

    private string _mainSceneName;
    private int _loadedCount;

    public void Do(string[] subSceneNames, string mainSceneName, Action onComplete)
    {
        StartCoroutine(Load(subSceneNames, mainSceneName, onComplete));
    }

    private IEnumerator Load(string[] subSceneNames, string mainSceneName, Action onComplete)
    {
        Progress = 0f;
        _mainSceneName = mainSceneName;
        _loadedCount = 0;
        SceneManager.sceneLoaded += OnSceneLoaded;

        string[] sceneNames = new string[subSceneNames.Length + 1];
        subSceneNames.CopyTo(sceneNames, 0);
        sceneNames[subSceneNames.Length] = mainSceneName;

        // The first scene replaces everything, the others are added to it.
        LoadSceneMode loadMode = LoadSceneMode.Single;
        for (int i = 0; i < sceneNames.Length; i++)
        {
            // A built-in scene loads without an operation to wait on, so each load is waited for
            // by its sceneLoaded.
            BundleManager.LoadSceneAsync(sceneNames[i], loadMode);
            loadMode = LoadSceneMode.Additive;

            while (_loadedCount <= i)
            {
                yield return null;
            }
            Progress = Mathf.Min(MaxAutoProgress, (float)(i + 1) / sceneNames.Length);
        }

        SceneManager.sceneLoaded -= OnSceneLoaded;
        onComplete?.Invoke();
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        _loadedCount++;
        if (_mainSceneName.IndexOf(scene.name) != -1)
        {
            SceneManager.SetActiveScene(scene);
        }
    }
}
