/*
 * Sends JSON requests to a host over UnityEngine.WWW inside a coroutine, checking the stored
 * session key for expiry before each send. Placeholders in the uri are filled from pathVariables.
 * A non-null param table makes the call a POST whose body also carries the device model, device
 * id, version and session key. The coroutine polls the request each frame and reports a timeout or
 * transport error to onError. On success it passes the body to onResponse or, when no callback is
 * given, to the dispatcher keyed by the unformatted uri.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Net.WWW.Model;
using Newtonsoft.Json;
using UnityEngine;

namespace Net.WWW
{
    public class WWWConnector
    {
        private const float TimeOut = 30f;
        private const float TimeDelay = 30f;

        private enum State
        {
            Connect, TimeOut, Delay
        }

        /// <summary>
        /// Null until SetSessionKey is called; TimeStamp is treated as an expiry time and compared
        /// against UTC now.
        /// </summary>
        private SessionKey _sessionKey;
        public event EventHandler<EventArgs> OnSessionExpire;

        private readonly Dictionary<string, string> _defaultHeader = new Dictionary<string, string>();
        private readonly HttpMessageDispatcher _dispatcher;

        private string _hostUrl;
        public WWWConnector(string hosturl, HttpMessageDispatcher dispatcher, bool isSecure = false)
        {
            _dispatcher = dispatcher;
            Init(hosturl);
        }

        /// <summary>
        /// The constructor calls this; calling it again throws from Dictionary.Add, because the
        /// three header keys already exist.
        /// </summary>
        public void Init(string hostUrl)
        {
            _hostUrl = hostUrl;

            _defaultHeader.Add("Accept", "application/json");
            _defaultHeader.Add("Content-Type", "application/json");
            _defaultHeader.Add("accept-charset", "UTF-8");
        }

        public IEnumerator Request(string uri, Hashtable param, WebClient.OnResponse onResponse
            , WebClient.OnError onError, params object[] pathVariables)
        {
            // An expired key raises OnSessionExpire and waits one frame, and then the request
            // still goes ahead with the same key.
            if (_sessionKey != null && _sessionKey.TimeStamp < System.DateTime.UtcNow)
            {
	            Debug.Log(string.Format("session key is expired. {0} Now:{1}"
		            , _sessionKey.TimeStamp, DateTime.UtcNow));
                if (OnSessionExpire != null) OnSessionExpire(this, null);
                yield return null;
            }

            var usePostData = false;
            var restfulAPI = uri;

            // Example: host H and uri user/{0} give H/user/{0}, and pathVariables {7} then turn it
            // into H/user/7.
            var urlText = string.Format("{0}/{1}", _hostUrl, uri);

            if (pathVariables != null)
            {
                // Matches only single-digit placeholders {0} to {9}, and counts a repeated
                // placeholder once per occurrence, so {0}/{0} needs two path variables; with no
                // placeholders, no count check is made.
                var r = new System.Text.RegularExpressions.Regex("{[0-9]}");
                var matches = r.Matches(urlText);
                if (matches.Count > 0 && pathVariables.Length != matches.Count)
                {
                    throw new Exception("Path Variables doens't match with params");
                }
                urlText = string.Format(urlText, pathVariables);
            }

            var requestString = string.Empty;
            if (param != null)
            {
                usePostData = true;

                // These Adds change the caller's table and throw if it already holds any of these
                // keys.
                param.Add("DeviceName", SystemInfo.deviceModel);
                param.Add("Did", SystemInfo.deviceUniqueIdentifier);
                param.Add("Version", Types.Constants.Version);
                if (_sessionKey != null && !string.IsNullOrEmpty(_sessionKey.Key))
                    param.Add("sessionKey", _sessionKey.Key);
                requestString = JsonConvert.SerializeObject(param);
                var logString = requestString;
                // Only the logged copy is masked; the body that is sent keeps the real key.
                if (_sessionKey != null && !string.IsNullOrEmpty(_sessionKey.Key))
                    logString = logString.Replace(_sessionKey.Key, "***");
                Debug.Log("[WWWConnector] " + restfulAPI + " request body = " + logString);
            }

            UnityEngine.WWW response;
            if (usePostData)
            {
                var bodyBytes = System.Text.Encoding.UTF8.GetBytes(requestString);
                response = new UnityEngine.WWW(urlText, bodyBytes, _defaultHeader);
            }
            else
            {
                response = new UnityEngine.WWW(urlText);
            }

            float current = 0;
            var state = State.Connect;
            // Elapsed time is summed from Time.deltaTime, so it follows Time.timeScale rather than
            // the wall clock.
            while (!response.isDone)
            {
                yield return null;

                current += Time.deltaTime;
                if (current > TimeOut)
                {
                    state = State.TimeOut;
                    break;
                }
                else
                {
                    if (state == State.Connect && current > TimeDelay)
                    {
                        state = State.Delay;
                    }
                }
            }

            // After a timeout onResponse does not run; onError gets a timeout message.
            if (state == State.TimeOut)
            {
                response.Dispose();
                if (onError != null) onError("Request timed out");
                yield break;
            }

            if (!String.IsNullOrEmpty(response.error))
            {
                Debug.LogError("Error occur : " + response.error);

                if (onError != null) onError(response.error);
            }
            else
            {
                try
                {
                    // Exceptions from reading the body, from the callback or from the dispatcher
                    // are logged here and never reach onError.
                    var responseBody = WebClient.ReadBody(response);
                    Debug.Log("WWWConnector.HandleResponse: " + responseBody);
                    if (onResponse != null)
                    {
                        HandleResponse(onResponse, onError, response.responseHeaders, responseBody);
                    }
                    else
                    {
                        // The dispatcher receives the uri as passed in, before the host prefix is
                        // added and placeholders are filled.
                        _dispatcher.Dispatch(restfulAPI, responseBody);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }

                response.Dispose();
            }
        }

        private void HandleResponse(WebClient.OnResponse onResponse, WebClient.OnError onError,
                                    Dictionary<string, string> responseHeader, string responseBody)
        {
            // Only delegates bound to a target object are invoked, so a callback made from a
            // static method is skipped.
            if (onResponse?.Target != null)
            {
                onResponse(responseBody);
            }
        }

        /// <summary>
        /// Applies to requests started afterwards; passing null stops the key from being sent and
        /// turns off the expiry check.
        /// </summary>
        public void SetSessionKey(SessionKey key)
        {
            _sessionKey = key;
        }
    }
}
