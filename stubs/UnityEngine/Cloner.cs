// Stand-in for the Unity engine: Instantiate's copy. A game object is copied with its children
// and components; the fields the engine would serialize are copied, and references to objects
// inside the copied tree point to their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private const int MaxDepth = 10;
        private static readonly object Skip = new object();

        internal static Object Clone(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                Object copy = (Object)NewInstance(original.GetType());
                CopyFields(original, copy, typeof(Object), map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject root = CopyTree(sourceRoot, map);
            root.name = sourceRoot.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component component)
                {
                    Type stop = component is MonoBehaviour ? typeof(MonoBehaviour)
                        : component is Transform ? typeof(Transform)
                        : component is Behaviour ? typeof(Behaviour)
                        : typeof(Component);
                    CopyFields(component, pair.Value, stop, map, 0);
                }
            }

            Transform target = root.transform;
            Transform source = sourceRoot.transform;
            if (parent != null)
            {
                target._parent = parent;
                parent._children.Add(target);
            }
            if (instantiateInWorldSpace)
            {
                // Only position and rotation are carried into world space here, and the local
                // scale stays as copied, while Unity also adjusts the scale so that the copy keeps
                // its world scale under the new parent.
                target.position = source.position;
                target.rotation = source.rotation;
            }

            foreach (Object copy in map.Values)
            {
                if (copy is MonoBehaviour behaviour)
                {
                    EngineLoop.Behaviours.Add(behaviour);
                }
            }
            if (root.activeInHierarchy)
            {
                EngineLoop.HierarchyActiveChanged(root, true);
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.hideFlags = source.hideFlags;
            copy._activeSelf = source.activeSelf;
            if (source.transform.GetType() != typeof(Transform))
            {
                copy.transform.ReplaceWith((Transform)NewInstance(source.transform.GetType()));
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;

            foreach (Component component in source._components.Skip(1))
            {
                var componentCopy = (Component)NewInstance(component.GetType());
                if (component is Behaviour behaviour)
                {
                    ((Behaviour)componentCopy)._enabled = behaviour.enabled;
                }
                copy.Attach(componentCopy);
                map[component] = componentCopy;
            }
            foreach (Transform child in source.transform._children)
            {
                Transform childCopy = CopyTree(child.gameObject, map).transform;
                childCopy._parent = copy.transform;
                copy.transform._children.Add(childCopy);
            }
            return copy;
        }

        private static object NewInstance(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// Fields declared below stop. Engine types keep all their state; the game's types keep
        /// public and [SerializeField] fields that are not [NonSerialized] or readonly.
        /// </summary>
        private static void CopyFields(object source, object target, Type stop, Dictionary<Object, Object> map, int depth)
        {
            for (Type type = source.GetType(); type != null && type != stop; type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || (!engineType && (field.IsInitOnly
                        || !(field.IsPublic || field.CustomAttributes.Any(a => a.AttributeType.Name == "SerializeField")))))
                    {
                        continue;
                    }
                    object value = CopyValue(field.GetValue(source), map, depth);
                    if (value != Skip)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field of a [Serializable] class type stays null in the copy here, while
            // Unity's serializer fills such a field with a new instance.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            if (depth >= MaxDepth || value is Delegate)
            {
                return Skip;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element = CopyValue(array.GetValue(i), map, depth + 1);
                    arrayCopy.SetValue(element == Skip ? null : element, i);
                }
                return arrayCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var listCopy = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object elementCopy = CopyValue(element, map, depth + 1);
                    listCopy.Add(elementCopy == Skip ? null : elementCopy);
                }
                return listCopy;
            }
            if ((type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly) || type.Assembly == typeof(Object).Assembly)
            {
                object copy = NewInstance(type);
                CopyFields(value, copy, typeof(object), map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
