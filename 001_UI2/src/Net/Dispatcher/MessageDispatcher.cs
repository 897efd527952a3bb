using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using Google.Protobuf;

namespace Net.Dispatcher
{
    /// <summary>
    /// Messages are queued from any thread and dispatched in arrival order by PollMessage. A
    /// message whose type has no bound method is dropped.
    /// </summary>
    public class MessageDispatcher : IDispatcher
    {
        private const BindingFlags MethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly Dictionary<Type, Action<IMessage>> _handlers = new Dictionary<Type, Action<IMessage>>();
        private readonly Dictionary<Type, Func<IMessage, bool>> _checks = new Dictionary<Type, Func<IMessage, bool>>();
        private readonly ConcurrentQueue<IMessage> _messages = new ConcurrentQueue<IMessage>();

        /// <summary>
        /// A message type can be bound to one method and checked by one method; a second one
        /// throws AlreadyMessageBindingException.
        /// </summary>
        public void RegisterHandler(object target)
        {
            foreach (var method in target.GetType().GetMethods(MethodFlags))
            {
                if (method.IsDefined(typeof(BindMessageAttribute), true))
                {
                    Bind(_handlers, method, nameof(CreateHandler), target);
                }
                if (method.IsDefined(typeof(CheckDispatchMethodAttribute), true))
                {
                    Bind(_checks, method, nameof(CreateCheck), target);
                }
            }
        }

        public void ClearAllHandlers()
        {
            _handlers.Clear();
            _checks.Clear();
        }

        public void PushMessage(IMessage message)
        {
            _messages.Enqueue(message);
        }

        /// <summary>
        /// Dispatches queued messages until the queue is empty or a check holds the first one
        /// back. With single set, it stops after the first message that reached its method.
        /// </summary>
        public void PollMessage(bool single)
        {
            IMessage message;
            while (_messages.TryPeek(out message))
            {
                var type = message.GetType();
                Func<IMessage, bool> check;
                if (_checks.TryGetValue(type, out check) && !check(message))
                {
                    return;
                }

                _messages.TryDequeue(out message);
                Action<IMessage> handler;
                if (_handlers.TryGetValue(type, out handler))
                {
                    handler(message);
                    if (single)
                    {
                        return;
                    }
                }
            }
        }

        private static void Bind<T>(Dictionary<Type, T> bindings, MethodInfo method, string factory, object target)
        {
            var messageType = method.GetParameters()[0].ParameterType;
            if (bindings.ContainsKey(messageType))
            {
                throw new AlreadyMessageBindingException(messageType.FullName);
            }
            var create = typeof(MessageDispatcher).GetMethod(factory, BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(messageType);
            bindings.Add(messageType, (T)create.Invoke(null, new[] { target, method }));
        }

        private static Action<IMessage> CreateHandler<TMessage>(object target, MethodInfo method) where TMessage : IMessage
        {
            var handler = (Action<TMessage>)Delegate.CreateDelegate(typeof(Action<TMessage>), target, method);
            return message => handler((TMessage)message);
        }

        private static Func<IMessage, bool> CreateCheck<TMessage>(object target, MethodInfo method) where TMessage : IMessage
        {
            var check = (Func<TMessage, bool>)Delegate.CreateDelegate(typeof(Func<TMessage, bool>), target, method);
            return message => check((TMessage)message);
        }
    }
}
