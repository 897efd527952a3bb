/*
 * Binds a typed callback to a response type T derived from DefaultResponseModel. Handle
 * deserializes the JSON text with Newtonsoft.Json and sends invalid-session and checking-server
 * errors to the callbacks given for that call, skipping the stored callback. Any other response,
 * including other error codes, goes to the stored callback.
 */
using System;
using Net.WWW.Model;
using Newtonsoft.Json;
using Types;

namespace Net.WWW {
    public class HttpMessageHandler<T> : IHttpMessageHandler where T : DefaultResponseModel {
        private readonly Action<T> _handler;

        public HttpMessageHandler(Action<T> handler) {
            _handler = handler;
        }

        public void Handle(string msg, Action onSessionExpire, Action onCheckingServer) {
            T res = JsonConvert.DeserializeObject<T>(msg);

            if (res.ErrorCode == LobbyErrors.InvalidSession) {
                onSessionExpire?.Invoke();
                return;
            }

            if (res.ErrorCode == LobbyErrors.CheckingServer) {
                onCheckingServer?.Invoke();
                return;
            }

            _handler(res);
        }
    }
}
