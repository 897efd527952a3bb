/*
 * Finds the lobby and game server addresses and reports the server maintenance state to
 * subscribers. Awake fixes the entry URL, forcing automatic discovery in distribution builds, and
 * restores the saved language. CheckMaintenance either reports at once or fetches the version list
 * from the entry host. It picks the entry for this platform and client version, stores its lobby
 * URL, then fetches check info whose state goes to ServerMaintenanceChecked. GetLobbyServerUrl and
 * GetGameServer hand out the results afterwards.
 */
using Net.WWW;
using Net.WWW.Information;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UI2.Common;
using UnityEngine;

namespace Utility
{
    public class ServerSelector : MonoBehaviour
    {
        /// <summary>
        /// Manual uses the Inspector URLs below as they are, and Auto discovers them from the
        /// network. Awake overrides both to Auto when _isDistribution is set.
        /// </summary>
        public ServerSelectorType LobbySelectorType;
        public ServerSelectorType GameServerSelectorType;

        public string ManualEntryHostUrl;
        public string ManualLobbyUrl;
        public string ManualGameServerUrl;

        public MessageBox MessageBox;

        public string SpecificDeviceId;

        string _discoveredLobbyServerUrl;
        string _discoveredGameServerUrl;
        string _discoveredMonoGameServerUrl;

        string _entryHostUrl;

        WWWConnector _entryConnector;
        WWWConnector _checkConnector;

        [SerializeField]
        bool _isDistribution = true;

        public enum ServerSelectorType
        {
            Manual = 0,
            Auto
        }

        void Awake()
        {
            _entryHostUrl = ManualEntryHostUrl;
            if (_isDistribution)
            {
                LobbySelectorType = ServerSelectorType.Auto;
                GameServerSelectorType = ServerSelectorType.Auto;
                _entryHostUrl = "https://cdn.game.example/versions/version_info.json";
            }

            Common.Locale.LocaleManager.Instance.Init("locale/", "Supported.xml", true);
            if (PlayerPrefsManager.Instance.Contains("Language"))
            {
                // The fallback language is returned only if the stored value is empty or fails to
                // parse.
                var language = PlayerPrefsManager.Instance.Get("Language", SystemLanguage.Afrikaans);
                Common.Locale.LocaleManager.Instance.SetLocale(language, true);
            }

            // The object survives scene loads, so the discovered URLs stay available.
            DontDestroyOnLoad(this.gameObject);
        }

        public void CheckMaintenance()
        {
            if (string.IsNullOrEmpty(SpecificDeviceId) == false)
            {
                DynamicInfo.MyInfo.Instance.SetDeviceId(SpecificDeviceId);
            }

            // A device already flagged as checking is told to stop without any network request.
            if (DynamicInfo.MyInfo.Instance.CheckingServer)
            {
                if (ServerMaintenanceChecked != null)
                {
                    ServerMaintenanceChecked(CheckInfo.CheckStateInfo.Stop);
                }

                return;
            }

            if(LobbySelectorType == ServerSelectorType.Manual)
            {
                _discoveredLobbyServerUrl = ManualLobbyUrl;

                if (ServerMaintenanceChecked != null)
                {
                    ServerMaintenanceChecked(CheckInfo.CheckStateInfo.Pass);
                }
            }
            else if (LobbySelectorType == ServerSelectorType.Auto)
            {
                int slash = _entryHostUrl.IndexOf("//");
                slash = _entryHostUrl.IndexOf('/', slash + 2);
                var host = _entryHostUrl.Substring(0, slash);
                var uri = _entryHostUrl.Substring(slash + 1);
                _entryConnector = new WWWConnector(host, null, true);

                StartCoroutine(_entryConnector.Request(uri, null, OnRetrieveVersionInfo, (string errorMessage) => // Failed callback
                {
                    MessageBox.OpenNetworkError(errorMessage);
                    return true;
                }));
            }
        }

        /// <summary>
        /// Delivers the stored lobby URL to LobbyUrlDiscovered, always with ssl false. It throws if
        /// discovery has produced no URL or if nothing is subscribed.
        /// </summary>
        public void GetLobbyServerUrl()
        {
            if(string.IsNullOrEmpty(_discoveredLobbyServerUrl))
            {
                throw new Exception("cannot connect lobbyserver because url is null");
            }

            if(LobbyUrlDiscovered == null)
            {
                throw new Exception("There is no handler for lobby url discovering");
            }

            if(LobbyUrlDiscovered != null)
            {
                LobbyUrlDiscovered(_discoveredLobbyServerUrl, false);
            }
        }
        
        /// <summary>
        /// In Manual mode the argument is ignored and ManualGameServerUrl is used. The mono setter
        /// below follows the same rule, so both share one manual URL.
        /// </summary>
        public void SetGameServerUrl(string gameServerUrl)
        {
            if(GameServerSelectorType == ServerSelectorType.Auto)
            {
                _discoveredGameServerUrl = gameServerUrl;
            }
            else
            {
                _discoveredGameServerUrl = ManualGameServerUrl;
            }
        }

        public void SetMonoGameServerUrl(string gameServerUrl)
        {
            if (GameServerSelectorType == ServerSelectorType.Auto)
            {
                _discoveredMonoGameServerUrl = gameServerUrl;
            }
            else
            {
                _discoveredMonoGameServerUrl = ManualGameServerUrl;
            }
        }

        /// <summary>
        /// Normal, Guild and BasketBall matches use the mono server URL. All other types use the
        /// regular one and throw if it was never set.
        /// </summary>
        public HostEntity GetGameServer(Common.Types.ArenaMatchType instanceMatchType)
        {
            if(instanceMatchType == Common.Types.ArenaMatchType.Normal ||
                instanceMatchType == Common.Types.ArenaMatchType.Guild ||
                instanceMatchType == Common.Types.ArenaMatchType.BasketBall)
            {
                return GetHostEntity(_discoveredMonoGameServerUrl);
            }
            else
            {
                if (string.IsNullOrEmpty(_discoveredGameServerUrl))
                {
                    throw new Exception("Host not found");
                }
                return GetHostEntity(_discoveredGameServerUrl);
            }
        }

        /// <summary>
        /// Parses host:port, so host:9000 gives port 9000. Without a colon the whole string is the
        /// host and the port stays 8081. int.Parse throws on a non-numeric port.
        /// </summary>
        HostEntity GetHostEntity(string url)
        {
            string ipAddress;
            int port = 8081;
            string[] splited = url.Split(':');
            if (splited.Length >= 2)
            {
                ipAddress = splited[0];
                port = int.Parse(splited[1]);
            }
            else
            {
                ipAddress = url;
            }

            return new HostEntity(ipAddress, port);
        }

        void OnRetrieveVersionInfo(string response)
        {
            var versionInfos = JsonConvert.DeserializeObject<List<VersionInfo>>(response);

            // Any platform other than iOS, the editor included, looks up the android entry.
            string platform = "android";
            if(Application.platform == RuntimePlatform.Android)
            {
                platform = "android";
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platform = "ios";
            }

            var versionInfo = versionInfos.Find(
                delegate (VersionInfo info)
                {
                    // An entry matches only if it has this platform and lists the running client's
                    // version.
                    return info.Platform == platform && info.Versions.Contains(Types.Constants.Version);
                });

            // No matching entry means this client version is unsupported. The box's OK button
            // opens the platform store page and then quits the application.
            if(versionInfo == null)
            {
                MessageBox.AddButton(
                    Localizing.Instance.GetValue("UI.MessageBox.OK"),
                    delegate
                    {
                        if(Application.platform == RuntimePlatform.Android)
                        {
                            Application.OpenURL("market://details?id=ANDROID_APP_ID");
                        }
                        else if(Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            Application.OpenURL("itms-apps://itunes.apple.com/app/IOS_APP_ID");
                        }

                        Application.Quit();
                    },
                    UIButton.ColorType.Blue);
                MessageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.RunErrors.VersionUpdate"));
                return;
            }

            _discoveredLobbyServerUrl = versionInfo.Url;

            if(_isDistribution)
            {
                // Asset bundles load from a folder named after the client version under the
                // advertised bundle URL.
                BundleManager.SetUrl(Path.Combine(versionInfo.AssetBundleUrl, Types.Constants.Version));
            }

            int slash = versionInfo.CheckUrl.IndexOf("//");
            slash = versionInfo.CheckUrl.IndexOf('/', slash + 2);
            var host = versionInfo.CheckUrl.Substring(0, slash);
            var uri = versionInfo.CheckUrl.Substring(slash + 1);
            _checkConnector = new WWWConnector(host, null, true);

            // This request passes no failure callback, unlike the entry request.
            StartCoroutine(_checkConnector.Request(uri, null, OnRetrieveCheckInfo, null));
        }

        void OnRetrieveCheckInfo(string response)
        {
            // A null result throws instead of reporting a state, so subscribers get no callback in
            // that case.
            var checkInfo = JsonConvert.DeserializeObject<CheckInfo>(response);
            if(checkInfo == null)
            {
                throw new Exception("cannot connect lobbyserver because checkInfo is null");
            }

            if(ServerMaintenanceChecked != null)
            {
                ServerMaintenanceChecked(checkInfo.CheckState);
            }
        }

        #region Observer Pattern
        /// <summary>
        /// Subscribers attach handlers to these public delegate fields. Each handler is
        /// null-checked before use, but GetLobbyServerUrl throws when its handler is missing.
        /// </summary>
        public delegate void UrlDiscovered(string url, bool ssl);
        public UrlDiscovered LobbyUrlDiscovered;

        public delegate void MaintenanceChecked(CheckInfo.CheckStateInfo info);
        public MaintenanceChecked ServerMaintenanceChecked;
        #endregion
    }
}
