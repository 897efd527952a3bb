using System;

namespace Net
{
    /// <summary>
    /// Binds a handler method to the message type of its single parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class BindMessageAttribute : Attribute
    {
    }
}
