/*
 * Handles one raw HTTP message, given the session-expire and checking-server callbacks.
 */
using System;

namespace Net.WWW
{
    public interface IHttpMessageHandler
    {
        void Handle(string msg, Action onSessionExpire, Action onCheckingServer);
    }
}
