// Stand-in for the Unity engine: an HTTP request made with HttpClient. WWW runs on it too.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient Client = new HttpClient();

        private readonly HttpRequestMessage _request;
        private Task _task;
        private int _sentFrame;
        private long _bytesDownloaded;

        internal UnityWebRequest(string url, byte[] postData, Dictionary<string, string> headers)
        {
            _request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                _request.Content = new ByteArrayContent(postData);
            }
            foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
            {
                if (!_request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    _request.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        /// <summary>
        /// Null on a 2xx answer; otherwise the status ("404 Not Found") or the failure's message.
        /// </summary>
        public string error { get; private set; }

        /// <summary>
        /// As in the engine, which updates requests between frames, a request is done at the
        /// earliest on the frame after the one that sent it.
        /// </summary>
        public bool isDone
        {
            get { return _task != null && _task.IsCompleted && Time.frameCount > _sentFrame; }
        }

        internal long bytesDownloaded
        {
            get { return Interlocked.Read(ref _bytesDownloaded); }
        }

        internal Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();

        public AsyncOperation SendWebRequest()
        {
            // Sending the same request again only returns another operation that watches the first
            // transfer, whereas Unity throws an InvalidOperationException when a request that was
            // already sent is sent again.
            if (_task == null)
            {
                _sentFrame = Time.frameCount;
                _task = Task.Run(Transfer);
            }
            return new AsyncOperation(() => isDone);
        }

        private async Task Transfer()
        {
            try
            {
                using (HttpResponseMessage response = await Client.SendAsync(_request, HttpCompletionOption.ResponseHeadersRead))
                {
                    foreach (var header in response.Headers.Concat(response.Content.Headers))
                    {
                        responseHeaders[header.Key] = string.Join(", ", header.Value);
                    }
                    var body = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    {
                        var buffer = new byte[81920];
                        int read;
                        while ((read = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            body.Write(buffer, 0, read);
                            Interlocked.Add(ref _bytesDownloaded, read);
                        }
                    }
                    downloadHandler.data = body.ToArray();
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public void Dispose()
        {
            _request.Dispose();
        }
    }
}
