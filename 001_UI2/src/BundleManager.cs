/*
 * Persistent MonoBehaviour that owns one static bundle service and runs the startup flow: check
 * the remote manifest, ask the player to confirm a download, download with retry, then initialize
 * the service and spawn the game manager prefab. Two static flags tie this flow to the intro video
 * shown by the BundleUpdate view, whose finish and skip handlers move on only after the update is
 * marked done. Static loading helpers forward to the service, so Init must have run in the first
 * instance's Awake before any of them is called.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;

using Bundle;

using Common;
using Common.Utility;

using UI2.Common;

using UnityEngine;
using UnityEngine.SceneManagement;

using Utility;

using Random = UnityEngine.Random;

public class BundleManager : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake; later copies hand their view to it and destroy themselves.
    /// </summary>
    private static BundleManager _instance = null;

    /// <summary>
    /// Static so the static loaders work without an instance reference.
    /// </summary>
    private static IBundleService _bundleService;

    public BundleServiceType serviceType;

    public event Action OnUpdateDone;


    public string cdnUrl;

    public BundleUpdate bundleUpdate;

    public string[] preloadBundles;

    public MessageBox MessageBox;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            _instance.Init();
            DontDestroyOnLoad(gameObject);

            // Starting the video clears the finished flag; finishing or skipping it advances only
            // when _updateDone has already been set by CheckAndUpdate.
            bundleUpdate.OnVideoStarted = () => { _videoFinished = false; };
                            
            bundleUpdate.OnVideoFinished = () =>
                                    {
                                        _videoFinished = true;
                                        if (_updateDone)
                                        {
                                            UpdateNextStep();
                                        }
                                    };
            bundleUpdate.OnVideoSkipClicked = () =>
                                      {
                                          if (_updateDone)
                                          {
                                              UpdateNextStep();
                                          }
                                      };
        }
        else
        {
            //기존에 떠 있는 번들을 유지하고 은신처용 번들만 교체해서 쓰도록 했다.
            bundleUpdate.OnVideoStarted = _instance.bundleUpdate.OnVideoStarted;
            // The duplicate copies the first instance's video handlers onto its own view and gives
            // that view to the first instance, so later update runs drive the UI of the newly
            // loaded scene.
            bundleUpdate.OnVideoFinished = _instance.bundleUpdate.OnVideoFinished;
            bundleUpdate.OnVideoSkipClicked = _instance.bundleUpdate.OnVideoSkipClicked;
            _instance.bundleUpdate = bundleUpdate;
            Destroy(gameObject);                    
        }
    }

    public void StartCheckAndUpdate()
    {
        StartCoroutine(CheckAndUpdate());
    }
  

    private void Update()
    {
        // Forwards the per-frame tick to the service created in Init.
        _bundleService.Tick();
    }


    public void Init()
    {
        // Forced to Remote whatever the inspector value is, so Init always builds a
        // RemoteBundleService from the serialized URL and preload list.
        serviceType = BundleServiceType.Remote;

        //강제 절전을 비활성화 시킨다.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
                                
        switch (serviceType)
        {
            case BundleServiceType.Remote:
                _bundleService = new RemoteBundleService(preloadBundles, cdnUrl);
                break;
            default:
                Debug.LogError("Not supported BundleService requested : " + serviceType);
                break;
        }

        // FileUtil uses the same service instance as the static loaders here.
        FileUtil.BundleService = _bundleService;
    }

    public static T Load<T>(string path) where T : UnityEngine.Object
    {
        return _bundleService.Load<T>(path);
    }

    public static T LoadLocalizable<T>(string path) where T : UnityEngine.Object
    {
        return _bundleService.LoadLocalizable<T>(path);
    }

    public static Sprite[] LoadAllSprites(string path)
    {
        return _bundleService.LoadAllSprites(path);
    }

    /// <summary>
    /// Paths without ':' are plain scene names loaded by SceneManager; prefixed paths go through
    /// the bundle service.
    /// </summary>
    public static void LoadScene(string path, LoadSceneMode mode)
    {
        if(path.IndexOf(':') == -1)
        {
            SceneManager.LoadScene(path, mode);
            return;
        }
        _bundleService.LoadScene(path, mode);
    }

    /// <summary>
    /// For a service that is not RemoteBundleService the folder stays empty and Path.Combine
    /// returns the path unchanged.
    /// </summary>
    public static string GetPath(string path)
    {
        string bundlesFolder = string.Empty;
        if (_bundleService is RemoteBundleService)
        {
            bundlesFolder = ((RemoteBundleService)_bundleService).BundlesFolder;
        }
    
        return Path.Combine(bundlesFolder, path);
    }

    /// <summary>
    /// Plain scene names are loaded synchronously and null is returned, so callers must accept a
    /// null operation.
    /// </summary>
    public static AsyncOperation LoadSceneAsync(string path, LoadSceneMode mode)
    {
        if(path.IndexOf(':') == -1)
        {
            SceneManager.LoadScene(path, mode);
            return null;
        }
        return _bundleService.LoadSceneAsync(path, mode);
    }

    public static void SetUrl(string cdnUrl)
    {
        if (_bundleService is RemoteBundleService)
        {
            ((RemoteBundleService)_bundleService).SetUrl(cdnUrl);
        }
    }

    private static bool _videoFinished = false;
    private static bool _updateDone = false;

    public static IEnumerator CheckAndUpdate()
    {
        if (_instance == null)
        {
            yield break;
        }
        
        Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.CheckNewUserStep(Types.NewUserStep.BeginBundleDownload, false);

        // The service is reset before each check run.
        _bundleService.Reset();

        BundleUpdate bundleUpdate = _instance.bundleUpdate;
        if (bundleUpdate == null)
        {
            yield break;
        }

        string error = null;
        long size = 0;
        string other = null;

        // The loop body runs once: success breaks out, an error shows the network box and ends the
        // coroutine.
        while(true)
        {
            bundleUpdate.gameObject.SetActive(true);
            // Yielding the enumerator runs CheckUpdate as a nested coroutine; the lambda copies
            // its results into these locals.
            yield return _bundleService.CheckUpdate((e, s, o) =>
                                                    {
                                                        error = e;
                                                        size = s;
                                                        other = o;
                                                    }
            );
            if (error == null)
            {
                break;
            }
            else
            {
                Debug.LogError(string.Format("BundleUpdate Error : {0}", error));
                _instance.MessageBox.OpenNetworkError("UI.LobbyErrors.NetworkError");
                yield break;
            }
        }
		 
        Debug.Log(string.Format("Error : {0} Size : {1} Other : {2}", error, size, other));

        if (size > 0)
        {
            // Bytes to megabytes, e.g. 5,242,880 bytes shows as 5.0.
            var sizeMB = size / (float)(1024 * 1024);
            bundleUpdate.ShowAdditionalMessage("UI.LobbyErrors.Additionalassets", "UI.LobbyErrors.Additionalassets.Description", sizeMB, false);
            yield return bundleUpdate.WaitForConfirm("UI.MessageBox.OK");
            // Each retry calls Update again without a new check, so only items still pending in
            // the service are fetched.
            while (true)
            {
                bundleUpdate.HideAdditionalMessage();
                yield return _bundleService.Update(progressInfo =>
                                                   {
                                                       bundleUpdate.SetProgressInfo(progressInfo);
                                                       // Overwritten on every progress callback, so after a
                                                       // successful run it ends null and the loop exits.
                                                       error = progressInfo.Error;
                                                   }
                );
                if (error == null)
                {
                    break;
                }
                else
                {
                    Debug.LogError(string.Format("BundleUpdate Error : {0}", error));
                    bundleUpdate.ShowAdditionalMessage("UI.LobbyErrors.NetworkError", "UI.LobbyErrors.Additionalassets.Description", sizeMB, true);
                    yield return bundleUpdate.WaitForConfirm("UI.MessageBox.Retry");
                }
            }

            // The next step now waits for the video finish or skip handlers set in Awake.
            _updateDone = true;
        }
        else
        {
            // Nothing to download but packaged bundles were copied, so the video is shown and the
            // next step follows its finish or skip.
            if (other.Contains("PackedABCopied"))
            {
                _updateDone = true;
                bundleUpdate.ShowVideo(true);
            }
            else
            {
                // Nothing new and no copy, so the flow moves straight to the next step.
                _instance.UpdateNextStep();
            }
        }
    }

    public void UpdateNextStep()
    {
        Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.CheckNewUserStep(Types.NewUserStep.CompleteBundleDownload, false);

        // Service Init runs only once the bundle folder is final, before anything is loaded from
        // it.
        _bundleService.Init();

        Social.Linker linker = Utility.SingletonMonoBehaviour<Social.Linker>.Instance;
        Debug.Log("Bundle Update Check Done!");

        _instance.OnUpdateDone?.Invoke();
        bundleUpdate.Hide();
                
        // Loaded through the bundle service with a prefixed path, so it depends on the Init call
        // above.
        Instantiate(Load<GameObject>("prefab:GameManager"));
    }
}
