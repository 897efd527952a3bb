namespace Events
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Utility;

    /// <summary>
    /// Register binds each [Event] method of an object to its event type; SendMessage hands the
    /// param to every handler bound to that type, in the order they were registered.
    /// </summary>
    public class EventSystem : SingletonMonoBehaviour<EventSystem>
    {
        private class Binding
        {
            public object Target;
            public IEventHandler Handler;
        }

        private Dictionary<EventAttributeType, List<Binding>> _bindings = new Dictionary<EventAttributeType, List<Binding>>();

        public void Register(object target)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (MethodInfo method in target.GetType().GetMethods(flags))
            {
                var attribute = method.GetCustomAttribute<EventAttribute>();
                if (attribute == null)
                {
                    continue;
                }

                Type paramType = method.GetParameters()[0].ParameterType;
                Delegate action = Delegate.CreateDelegate(typeof(Action<>).MakeGenericType(paramType), target, method);
                var handler = (IEventHandler)Activator.CreateInstance(typeof(EventHandler<>).MakeGenericType(paramType), action);

                List<Binding> bindings;
                if (!_bindings.TryGetValue(attribute.Type, out bindings))
                {
                    bindings = new List<Binding>();
                    _bindings.Add(attribute.Type, bindings);
                }
                bindings.Add(new Binding { Target = target, Handler = handler });
            }
        }

        public void Unregister(object target)
        {
            foreach (List<Binding> bindings in _bindings.Values)
            {
                bindings.RemoveAll(b => b.Target == target);
            }
        }

        /// <summary>
        /// Handlers registered or unregistered while the message is delivered take effect from the
        /// next message.
        /// </summary>
        public void SendMessage(EventAttributeType type, EventParamType param = null)
        {
            List<Binding> bindings;
            if (!_bindings.TryGetValue(type, out bindings))
            {
                return;
            }

            foreach (Binding binding in bindings.ToArray())
            {
                binding.Handler.Handle(param);
            }
        }
    }
}
