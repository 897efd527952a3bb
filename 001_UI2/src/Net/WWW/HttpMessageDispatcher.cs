/*
 * Routes HTTP replies by API name to methods marked with HttpMessageAttribute. RegisterHandler
 * finds those methods on an object by reflection and wraps each one in a HttpMessageHandler of the
 * method's first parameter type. Dispatch looks up the handler by name and passes it the raw
 * message together with the two prehandler callbacks set by SetPrehandler.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Net.WWW
{
    public class HttpMessageDispatcher
    {
        private const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly Dictionary<string, IHttpMessageHandler> _handlers = new Dictionary<string, IHttpMessageHandler>();
        private Action _onSessionExpire;
        private Action _onCheckingServer;

        public void RegisterHandler(object target)
        {
            foreach (var method in target.GetType().GetMethods(MethodFlags))
            {
                var attribute = method.GetCustomAttribute<HttpMessageAttribute>();
                if (attribute == null) continue;

                // Only one handler is allowed per API name. A second binding throws, and any
                // methods already bound from this target stay bound.
                if (_handlers.ContainsKey(attribute.RestfulApi))
                {
                    throw new AlreadyHttpMessageBindingException(attribute.RestfulApi);
                }

                // The first parameter's type is the model type. CreateDelegate throws if the
                // method does not match Action of that type.
                var modelType = method.GetParameters()[0].ParameterType;
                var action = Delegate.CreateDelegate(typeof(Action<>).MakeGenericType(modelType), target, method);
                var handlerType = typeof(HttpMessageHandler<>).MakeGenericType(modelType);
                _handlers.Add(attribute.RestfulApi, (IHttpMessageHandler)Activator.CreateInstance(handlerType, action));
            }
        }

        public void UnregisterHandler(object target)
        {
            foreach (var method in target.GetType().GetMethods(MethodFlags))
            {
                var attribute = method.GetCustomAttribute<HttpMessageAttribute>();
                // Removes by API name alone, whichever object the binding came from.
                if (attribute != null) _handlers.Remove(attribute.RestfulApi);
            }
        }

        public void SetPrehandler(Action onSessionExpire, Action onCheckingServer)
        {
            _onSessionExpire = onSessionExpire;
            _onCheckingServer = onCheckingServer;
        }

        public void Dispatch(string restfulApi, string message)
        {
            IHttpMessageHandler handler;
            if (!_handlers.TryGetValue(restfulApi, out handler))
            {
                Debug.LogWarning("No handler for " + restfulApi);
                return;
            }

            // The callbacks are read at dispatch time, so they are null until SetPrehandler has
            // been called.
            handler.Handle(message, _onSessionExpire, _onCheckingServer);
        }
    }
}
