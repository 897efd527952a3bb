/*
 * Attribute that carries one EventAttributeType value, set in the constructor and read through
 * Type.
 */
namespace Events
{
    using System;

    public class EventAttribute : Attribute
    {
        private EventAttributeType _type;
        public EventAttribute(EventAttributeType type)
        {
            _type = type;
        }

        public EventAttributeType Type { get { return _type; } }
    }
}
