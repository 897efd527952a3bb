// Stand-in for the Unity engine: names a component its class needs on the same object.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type _required;

        public RequireComponent(Type requiredComponent)
        {
            _required = requiredComponent;
        }
    }
}
