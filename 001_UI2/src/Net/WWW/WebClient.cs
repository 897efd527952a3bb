/*
 * Unity singleton that owns the HTTP dispatcher and the network connector, and exposes handler
 * registration, setup and request sending. Init() must run first to create the dispatcher and set
 * the default error callback. Init(hostUrl, ...) then builds the connector around that dispatcher.
 * Only after that can Request and SetSessionKey reach a connector. Requests run as coroutines on
 * this MonoBehaviour.
 */
using System.Text;
using Net.WWW.Model;
using UnityEngine;
using Utility;

namespace Net.WWW {
    public class WebClient : global::Utility.SingletonMonoBehaviour<WebClient> {
        public delegate void OnResponse(string response);
        public delegate bool OnError(string errorMessage);

        private WWWConnector _entryConnector;
        private WWWConnector _networkConnector;

        private HttpMessageDispatcher _dispatcher;
        private bool init;
        public OnError DefaultError;

        public WebClient() {
           
        }
        
        /// <summary>
        /// Does nothing before Init() has created the dispatcher, so early registrations are lost.
        /// </summary>
        public void RegisterHandler(object target) {
            if (_dispatcher == null) {
                return;
            }
            _dispatcher.RegisterHandler(target);
        }

        public void UnregisterHandler(object target) {
            if (_dispatcher == null) {
                return;
            }
            _dispatcher.UnregisterHandler(target);
        }

        public override void Init() {
            _dispatcher = new HttpMessageDispatcher();
            DefaultError = NullOnError;
        }

        public void Init(string hostUrl, bool isSecure, System.Action onSessionExpire, System.Action onCheckingServer) {
            _networkConnector = new WWWConnector(hostUrl, _dispatcher, isSecure);
            // Both callbacks are wired only when onSessionExpire is given, so onCheckingServer
            // alone is ignored.
            if (onSessionExpire != null) {
                _networkConnector.OnSessionExpire += (sender, args) => {
                    onSessionExpire();
                };
                _dispatcher.SetPrehandler(onSessionExpire, onCheckingServer);
            }

            Debug.Log($"Selected Host : {hostUrl}");
        }

        /// <summary>
        /// Falls back to decoding the raw bytes as UTF-8 when the text is empty, and returns the
        /// empty text when there are no bytes.
        /// </summary>
        public static string ReadBody(UnityEngine.WWW www) {
            string text = www.text;
            if (string.IsNullOrEmpty(text)) {
                byte[] bytes = www.bytes;
                if (bytes != null && bytes.Length != 0) {
                    text = Encoding.UTF8.GetString(www.bytes);
                }
            }
            return text;
        }

        public void Request(string url, MessageData data, params object[] pathVariables) {
            // The data should come from MessageData.Data, since only that factory fills the table
            // passed here. The success callback is null, and failures go to DefaultError.
            StartCoroutine(_networkConnector.Request(url, data.ToHashTable(), null, DefaultError, pathVariables));
        }

        public void SetSessionKey(SessionKey key) {
            _networkConnector.SetSessionKey(key);
        }

        /// <summary>
        /// The default error callback, which reports every error as not handled.
        /// </summary>
        private bool NullOnError(string errorMessage) {
            return false;
        }
    }
}
