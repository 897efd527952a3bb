using System;

namespace Net
{
    /// <summary>
    /// Marks a bool method taking one message type: while it returns false, that message and the
    /// ones queued after it wait.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CheckDispatchMethodAttribute : Attribute
    {
    }
}
