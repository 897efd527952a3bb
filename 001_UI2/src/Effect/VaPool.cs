/*
 * Loads effect and audio prefabs from bundles by path and caches them, but never reuses instances:
 * each Take instantiates a new copy. Preload fills the same cache without instantiating, and
 * ObjectCount reports how many distinct paths are cached.
 */
namespace Effect
{
    using UnityEngine;

    public class VaPool
    {
        private System.Collections.Generic.Dictionary<string, GameObject> _prefabTable;
        public VaPool()
        {
            _prefabTable = new System.Collections.Generic.Dictionary<string, GameObject>();
        }

        public int ObjectCount
        {
            get { return _prefabTable.Count; }
        }

        public GameObject Take(string effectPath)
        {
            // A null or empty path gives null. A failed load is not cached, so the next call tries
            // again.
            if (string.IsNullOrEmpty(effectPath)) { return null; }

            GameObject vaObj = null;
            if (_prefabTable.ContainsKey(effectPath) == false)
            {
                vaObj = BundleManager.Load<GameObject>(effectPath);
                if (vaObj == null)
                {
                    return null;
                }

                _prefabTable.Add(effectPath, vaObj);
            }
            else
            {
                vaObj = _prefabTable[effectPath];
            }

            GameObject instantiated = GameObject.Instantiate(vaObj);
            instantiated.name = vaObj.name;
            instantiated.SetActive(true);

            // Copies are returned active and hidden from the Hierarchy window.
            instantiated.hideFlags = HideFlags.HideInHierarchy;

            return instantiated;
        }

        public void Preload(string effectPath)
        {
            if (string.IsNullOrEmpty(effectPath)) { return; }

            GameObject vaObj = null;
            if (_prefabTable.ContainsKey(effectPath) == false)
            {
                vaObj = BundleManager.Load<GameObject>(effectPath);
                if (vaObj == null)
                {
                    return;
                }

                _prefabTable.Add(effectPath, vaObj);
            }
        }

        public void Clear()
        {
            // Only prefab references are dropped, and instances already created are unaffected.
            _prefabTable.Clear();
        }
    }
}
