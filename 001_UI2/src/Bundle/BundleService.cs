/*
 * Keeps a per-device bundle folder in sync with a remote manifest served under a platform
 * subfolder of a base URL. CheckUpdate first seeds the folder from bundles packed inside the app
 * on iPhone and the macOS editor when no local manifest exists. It then downloads the remote
 * manifest, diffs it against the local one and picks one localizable bundle for the chosen
 * language. The diff and a merged manifest are kept in fields that Update later consumes, so
 * Update does nothing unless a CheckUpdate has completed first. Update downloads each pending
 * item, writes it under the bundles folder and finally rewrites the local manifest.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Common.Utility;

using UnityEngine;

namespace Bundle
{
    using System;

    public class BundleConstants
    {
        /// <summary>
        /// Prefix of manifest item names for localizable bundles; the segment after it is the
        /// language, so "_localizable/english" names the english bundle.
        /// </summary>
        public const string LocalizableBundlePath = "_localizable/";
        public const string DefaultLocalizableStr = "english";
        public const string BundlesPath = "Assets/_Bundles/";
        /// <summary>
        /// Player prefs key read by SelectLocalizableItem; when present its stored language takes
        /// precedence over the system language.
        /// </summary>
        public const string SoundLanguageStr = "SoundLanguage";
    }

    public class RemoteBundleService : LocalBundleService
    {
        /// <summary>
        /// Base URL with the OS name appended and a trailing slash; every manifest and bundle
        /// request is built from it.
        /// </summary>
        private string _cdnUrl;

        public const string ManifestFileName = "manifest.json";

        /// <summary>
        /// Raw JSON text of the last remote manifest fetched by CheckUpdate.
        /// </summary>
        private string _remoteManifestString;

        /// <summary>
        /// Items still to download; Update removes each one once its file is written and sets the
        /// field to null when all are done.
        /// </summary>
        private Manifest _updateManifest;

        /// <summary>
        /// Manifest written to disk at the end of Update: every downloaded item plus each local
        /// item whose name is not being replaced.
        /// </summary>
        private Manifest _newLocalManifest;

        public override string BundlesFolder
        {
            // Persistent storage, so downloaded bundles and the manifest remain between app runs.
            get { return Path.Combine(Application.persistentDataPath, "Bundles"); }
        }

        public RemoteBundleService(string[] preloadBundles, string url) : base(preloadBundles)
        {
            //길다 길어 한줄에 쓰긴 약간 비쥬얼이 아닌거 같아서 ㅋ
            _cdnUrl = Path.Combine(url, GetOsName()) + '/';
            // Path.Combine inserts a backslash on Windows, so all backslashes are turned into
            // forward slashes to keep a valid URL.
            _cdnUrl = _cdnUrl.Replace('\\', '/');

            Debug.Log("asset bundle url init " + _cdnUrl);
        }

        /// <summary>
        /// Rebuilds the URL the same way as the constructor; later CheckUpdate and Update requests
        /// use the new value.
        /// </summary>
        public void SetUrl(string url)
        {
            _cdnUrl = Path.Combine(url, GetOsName()) + '/';
            _cdnUrl = _cdnUrl.Replace('\\', '/');

            Debug.Log("asset bundle url setting " + _cdnUrl);
        }

        public override IEnumerator CheckUpdate(BundleCheckUpdateCallback callback)
        {
            // Markers passed back to the caller; BundleManager looks for "PackedABCopied" to
            // decide whether to show the video.
            string otherDesc = string.Empty;

            var localManifestPath = Path.Combine(BundlesFolder, ManifestFileName);
            //로컬에 번들이 없을 경우 패키지에 있는 것을 찾아서 복사한다.
            if (!File.Exists(localManifestPath))
            {
                //지정 플랫폼만 복사 해준다.
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
                {
                    // Every file and folder in the app data directory is logged, then the first
                    // subfolder named exactly like the OS name becomes the packaged bundle source.
                    var dataDirectory = new DirectoryInfo(Application.dataPath);
                    foreach (var fileInfo in dataDirectory.GetFiles())
                    {
                        Debug.Log(string.Format("DataDirectory File : {0}", fileInfo.FullName));
                    }

                    DirectoryInfo platformBundleDirectory = null;
                    foreach (var subDirectory in dataDirectory.GetDirectories())
                    {
                        Debug.Log(string.Format("DataDirectory Directory : {0}", subDirectory.FullName));
                        if (subDirectory.Name == GetOsName())
                        {
                            platformBundleDirectory = subDirectory;
                            break;
                        }
                    }

                    // Set before the lookup result is checked, so the caller gets the marker
                    // whether or not a platform directory was found.
                    otherDesc += "PackedABCopied";
                    if (platformBundleDirectory == null)
                    {
                        Debug.LogError("BundleDirectory not found!");
                    }
                    else
                    {
                        // Copies the whole packaged tree into the bundles folder; if it contains a
                        // manifest file, the local read below picks it up and only differences are
                        // downloaded.
                        Utility.FileUtility.CopyFolderRecursive(platformBundleDirectory.FullName, BundlesFolder, true);
                    }
                }
            }

            // Each yield return null hands control back for a frame so file and parse work is
            // spread over several frames.
            yield return null;

            Manifest remoteManifest = null;
            // The remote manifest is fetched on every check; on a network error the callback gets
            // the error and size 0 and the pending and merged manifests keep their previous
            // values.
            using (var www = new WWW(Path.Combine(_cdnUrl, ManifestFileName)))
            {
                yield return www;
                if (www.error != null)
                {
                    callback(www.error, 0, otherDesc);
                    yield break;
                }
                remoteManifest = Manifest.FromJson(www.text);

                _remoteManifestString = www.text;
            }
            yield return null;

            Debug.Log("Check Manifest path : " + localManifestPath);
            // With no local manifest this empty one makes every remote item count as new.
            var localManifest = new Manifest();
            if (File.Exists(localManifestPath))
            {
                var jsonString = File.ReadAllText(localManifestPath);
                yield return null;
                localManifest = Manifest.FromJson(jsonString);
            }
            yield return null;

            // Subtract relies on Item equality over name, size and hash, so an item changed in any
            // of the three is listed for download.
            _updateManifest = remoteManifest.Subtract(localManifest);

            // All localizable bundles are removed from the diff so that only the one selected
            // language can be fetched.
            var localizableItems = remoteManifest.Items.FindAll(i => i.Name.StartsWith(BundleConstants.LocalizableBundlePath));
            _updateManifest.Remove(localizableItems);
            var selectedLocalizableItem = SelectLocalizableItem(localizableItems);
            if (selectedLocalizableItem == null)
            {
                // Reached when neither the selected language nor the english bundle is in the
                // remote manifest; the coroutine ends with this exception and the callback is not
                // called.
                throw new Exception("LocalizableItem not found!");
            }

            // Re-added only when the local manifest lacks an item equal in name, size and hash, so
            // an unchanged language bundle is not fetched again.
            if (!localManifest.Items.Contains(selectedLocalizableItem))
            {
                _updateManifest.Add(selectedLocalizableItem);                
            }

            // Takes the segment after the prefix, e.g. "_localizable/english" gives "english"; the
            // prefix itself contains '/', so index 1 always exists.
            LocalizableBundleType = selectedLocalizableItem.Name.Split('/')[1];
            Debug.Log(string.Format("Selected LocalizableBundleType : {0}", LocalizableBundleType));

            // Local items keep their entry unless an item with the same name is downloaded, so
            // other language bundles already on disk stay listed.
            _newLocalManifest = new Manifest();
            _newLocalManifest.AddRange(_updateManifest.Items);
            foreach (var localItem in localManifest.Items)
            {
                if (_updateManifest.Items.Exists(i => i.Name == localItem.Name) == false)
                {
                    _newLocalManifest.Add(localItem);
                }
            }                       

            // Size is the byte total of items still to download; 0 means nothing needs fetching.
            callback(null, _updateManifest.TotalSize, otherDesc);
        }

        /// <summary>
        /// Both paths are made absolute and the base gets exactly one trailing separator, so names
        /// with ".." segments that leave the folder, or a sibling folder such as "Bundles2", do not
        /// match.
        /// </summary>
        private bool IsInsideBundlesFolder(string fullPath)
        {
            var baseFolder = Path.GetFullPath(BundlesFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(fullPath).StartsWith(baseFolder, StringComparison.Ordinal);
        }

        /// <summary>
        /// Uses the saved sound language when one is stored, otherwise the system language, and
        /// falls back to the english bundle; returns null when neither is present.
        /// </summary>
        Manifest.Item SelectLocalizableItem(List<Manifest.Item> localizableItems)
        {
            var language = Application.systemLanguage;
            
            if (Utility.SingletonMonoBehaviour<Utility.PlayerPrefsManager>.Instance.Contains(BundleConstants.SoundLanguageStr))
            {
                language = Utility.SingletonMonoBehaviour<Utility.PlayerPrefsManager>.Instance.Get<SystemLanguage>(BundleConstants.SoundLanguageStr, SystemLanguage.Afrikaans);
            }
             
            // Names use the lower-cased enum name, e.g. SystemLanguage.Korean matches
            // "_localizable/korean".
            var item = localizableItems.Find(i => i.Name == string.Format("{0}{1}", BundleConstants.LocalizableBundlePath, language.ToString().ToLower()));
            if (item != null)
            {
                return item;
            }

            return localizableItems.Find(i => i.Name == string.Format("{0}{1}", BundleConstants.LocalizableBundlePath, BundleConstants.DefaultLocalizableStr));
        }

        public override IEnumerator Update(BundleUpdateCallback callback)
        {
            yield return null;

            // Without a prior successful CheckUpdate there is nothing pending and the callback is
            // never called.
            if (_updateManifest == null)
            {
                yield break;
            }

            var progressInfo = new BundleUpdateProgressInfo
                               {
                                       Total = new BundleUpdateProgressInfo.CountAndSize
                                               {
                                                       Count = _updateManifest.Items.Count,
                                                       Size = _updateManifest.TotalSize
                                               },
                                       Completed = new BundleUpdateProgressInfo.CountAndSize()
                               };

            // Iterates over a copy because finished items are removed from the list inside the
            // loop.
            foreach (var item in _updateManifest.Items.ToArray())
            {
                progressInfo.Current = new BundleUpdateProgressInfo.CountAndSize2
                                       {
                                               Name = item.Name,
                                               TotalSize = item.Size
                                       };
                callback(progressInfo);

                using (var www = new WWW(Path.Combine(_cdnUrl, item.Name)))
                {
                    // Polled once per frame; an error ends the whole update at once, leaving
                    // finished files on disk, the manifest file unwritten and the remaining items
                    // pending.
                    while (www.isDone == false)
                    {
                        yield return null;
                        if (www.error != null)
                        {
                            progressInfo.Error = www.error;
                            callback(progressInfo);
                            yield break;
                        }

                        // Reports bytes received so far for the current item on every frame.
                        progressInfo.Current.ReceivedSize = www.bytesDownloaded;
                        callback(progressInfo);
                    }

                    var itemFi = new FileInfo(Path.Combine(BundlesFolder, item.Name));
                    // Item names come from the remote manifest, so the target path is checked
                    // before anything is written.
                    if (IsInsideBundlesFolder(itemFi.FullName) == false)
                    {
                        progressInfo.Error = "Invalid bundle name : " + item.Name;
                        callback(progressInfo);
                        yield break;
                    }
                    if (Directory.Exists(itemFi.DirectoryName) == false)
                    {
                        Directory.CreateDirectory(itemFi.DirectoryName);
                    }
                    File.WriteAllBytes(itemFi.FullName, www.bytes);

                    // Removing the item means a later Update call without a new check fetches only
                    // what is still missing.
                    _updateManifest.Remove(item);
                }

                ++progressInfo.Completed.Count;
                progressInfo.Completed.Size += item.Size;
                // Clearing Current tells the callback that no item is in progress.
                progressInfo.Current = null;
                callback(progressInfo);
            }
                        
            yield return null;

            var manifestFi = new FileInfo(Path.Combine(BundlesFolder, ManifestFileName));
            if (Directory.Exists(manifestFi.DirectoryName) == false)
            {
                Directory.CreateDirectory(manifestFi.DirectoryName);
            }
            // Written only after every item succeeded, so the file on disk lists the merged set
            // computed by CheckUpdate.
            File.WriteAllText(manifestFi.FullName, _newLocalManifest.ToJsonString());

            yield return null;

            // Cleared so a second Update without a new check returns at once.
            _updateManifest = null;
        }
    }
}
