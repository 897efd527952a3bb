using System;
using System.Reflection;

namespace Game.Tests
{
    /// <summary>
    /// Reads and sets a component's serialized or private field by name, as the inspector and
    /// the scene would have filled it; the field may be declared on a base class.
    /// </summary>
    internal static class PrivateFields
    {
        public static T Field<T>(object owner, string name)
        {
            return (T)FieldOf(owner.GetType(), name).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            FieldOf(owner.GetType(), name).SetValue(owner, value);
        }

        /// <summary>
        /// Drops the singletons' instances, so that the next use makes a new one.
        /// </summary>
        public static void ResetInstances(params Type[] types)
        {
            foreach (var type in types)
            {
                type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        private static FieldInfo FieldOf(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    return field;
                }
            }
            throw new MissingFieldException(name);
        }
    }
}
