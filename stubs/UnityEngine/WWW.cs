// Stand-in for the Unity engine: a GET, or a POST when there is post data, over HTTP. A coroutine
// that yields it waits until it is done.
using System;
using System.Collections.Generic;
using System.Net;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly UnityWebRequest _request;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            _request = new UnityWebRequest(url, postData, headers);
            _request.SendWebRequest();
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public bool isDone
        {
            get { return _request.isDone; }
        }

        public string error
        {
            get { return _request.isDone ? _request.error : null; }
        }

        public byte[] bytes
        {
            // Before the request is done, bytes and text return empty here without any message,
            // while Unity logs an error that the download hasn't finished.
            get { return _request.isDone ? _request.downloadHandler.data ?? new byte[0] : new byte[0]; }
        }

        public string text
        {
            get { return _request.isDone ? _request.downloadHandler.text ?? string.Empty : string.Empty; }
        }

        public int bytesDownloaded
        {
            get { return (int)_request.bytesDownloaded; }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return _request.isDone ? _request.responseHeaders : new Dictionary<string, string>(); }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string EscapeURL(string s, System.Text.Encoding e)
        {
            return System.Web.HttpUtility.UrlEncode(s, e);
        }

        public void Dispose()
        {
            _request.Dispose();
        }
    }
}
