// Stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _dontDestroyOnLoad;
        internal bool _asset;
        internal bool _activeSelf = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            EngineLoop.Objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any value is kept here, while Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return _activeSelf && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        /// <summary>
        /// Runs Awake/OnEnable or OnDisable on the objects below whose state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                EngineLoop.HierarchyActiveChanged(this, !wasActive);
            }
        }

        internal void Attach(Component component)
        {
            component._gameObject = this;
            _components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the components named by RequireComponent first. A Transform type replaces the
        /// current transform, keeping its place and values.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                // A plain Transform also replaces the current one here, while Unity refuses a
                // second Transform and returns null.
                return transform.ReplaceWith((Transform)Activator.CreateInstance(componentType, true));
            }
            foreach (Type required in EngineLoop.RequiredComponents(componentType))
            {
                if (GetComponent(required) == null)
                {
                    AddComponent(required);
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            EngineLoop.ComponentAdded(component);
            return component;
        }

        internal Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        /// <summary>
        /// This object first, even when inactive, then its children depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            result.AddRange(go._components.OfType<T>());
            foreach (Transform child in go.transform._children.ToArray())
            {
                if (includeInactive || child.gameObject.activeSelf)
                {
                    CollectInChildren(child.gameObject, includeInactive, result);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// An active object by name. A name with '/' is a path of names down the hierarchy; a
        /// leading '/' asks for a root object.
        /// </summary>
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineLoop.Objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!fromRoot || t == null))
                {
                    return go;
                }
            }
            return null;
        }
    }
}
