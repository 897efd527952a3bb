using UnityEngine;

namespace Utility
{
    /// <summary>
    /// One instance per type. The first Instance call creates a GameObject that holds it, unless an
    /// instance has already woken up; Awake runs Init once the instance is set.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }

        public virtual void Awake()
        {
            if (_instance != null && _instance != this)
            {
                Destroy(gameObject);
                return;
            }

            _instance = (T)this;
            DontDestroyOnLoad(gameObject);
            Init();
        }

        public virtual void Init()
        {
        }

        protected virtual void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
