/*
 * Adapts an Action<T> to IEventHandler. Handle casts the incoming parameter to T, which throws if
 * it is another type.
 */
namespace Events
{
    using System;

    public class EventHandler<T> : IEventHandler where T : EventParamType
    {
        public Action<T> Handler;
        public EventHandler(Action<T> handler)
        {
            Handler = handler;
        }

        public void Handle(EventParamType packet)
        {
            Handler((T)packet);
        }
    }
}
