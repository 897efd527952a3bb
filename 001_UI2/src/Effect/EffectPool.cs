/*
 * Recycles instantiated effect objects per source prefab, keyed by the prefab's instance ID. Take
 * hands out a queued instance when one exists. Otherwise it instantiates a new active copy and
 * records which prefab it came from. Return deactivates an instance, moves it under a persistent
 * pool root and queues it under that prefab's key. Clear destroys only queued instances.
 */
namespace Effect
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class EffectPool
    {

        /// <summary>
        /// Maps a prefab instance ID to its prefab, so Take can log when a different object arrives
        /// under a known ID.
        /// </summary>
        private Dictionary<int, GameObject> _prefabTable;
        private Dictionary<int, Queue<GameObject>> _cache;
        /// <summary>
        /// Maps the instance ID of each created copy to its prefab's ID, so Return can find the
        /// right queue.
        /// </summary>
        private Dictionary<int, int> _instancePrefab;
        private GameObject _objPool;

        public EffectPool()
        {
            _prefabTable = new Dictionary<int, GameObject>();
            _cache = new Dictionary<int, Queue<GameObject>>();
            _instancePrefab = new Dictionary<int, int>();
            _objPool = new GameObject("EffectPool");
            UnityEngine.Object.DontDestroyOnLoad(_objPool);
        }

        public GameObject Take(GameObject prefab)
        {
            if (prefab == null) { return null; }

            if (_prefabTable.ContainsKey(prefab.GetInstanceID()))
            {
                if (_prefabTable[prefab.GetInstanceID()] != prefab)
                {
                    Debug.LogException(new Exception("Duplicate same name effect : " + prefab.name));
                }
            }
            else
            {
                _prefabTable.Add(prefab.GetInstanceID(), prefab);
            }

            // 캐싱풀로 부터 해당 이펙트의 캐쉬가 존재하는지 확인
            if (_cache.ContainsKey(prefab.GetInstanceID()))
            {
                // 캐쉬가 존재한다면 
                Queue<GameObject> queue = _cache[prefab.GetInstanceID()];

                // A cached instance is handed back as Return left it: inactive and parented under
                // the pool root.
                if (queue.Count > 0)
                    return queue.Dequeue();
            }

            //캐싱풀에 해당 이펙트의 캐쉬가 없다면 새로 이펙트를 생성하여 반환한다.

            GameObject g = UnityEngine.Object.Instantiate(prefab);
            g.name = prefab.name;
            _instancePrefab[g.GetInstanceID()] = prefab.GetInstanceID();
            g.SetActive(true);

            return g;
        }

        public void Return(GameObject obj)
        {
            // 이펙트를 풀(캐쉬)에 반환
            obj.transform.SetParent(_objPool.transform);
            obj.SetActive(false);

            Queue<GameObject> queue = null;
            int key;
            // An object this pool never created is queued under its own instance ID.
            if (_instancePrefab.TryGetValue(obj.GetInstanceID(), out key) == false)
                key = obj.GetInstanceID();

            // 캐싱풀에 해당 이펙트의 캐쉬가 존재이 하지 않다면 
            if (_cache.ContainsKey(key) == false)
            {
                // 캐싱풀에 해당 이펙트의 캐쉬 생성
                queue = new Queue<GameObject>();
                _cache.Add(key, queue);
            }

            else
            {
                // 캐싱풀에 있는 해당 이펙트의 캐쉬를 불러옴
                queue = _cache[key];
            }

            // 해당 이펙트를 캐싱풀에 반환
            queue.Enqueue(obj);
        }

        public void Clear()
        {
            _prefabTable.Clear();
            // Instances handed out and not returned are not destroyed, and their entries in
            // _instancePrefab remain.
            foreach (KeyValuePair<int, Queue<GameObject>> effects in _cache)
            {
                while(effects.Value.Count > 0)
                {
                    GameObject g = effects.Value.Dequeue();
                    _instancePrefab.Remove(g.GetInstanceID());
                    UnityEngine.Object.Destroy(g);
                }
            }

            _cache.Clear();
        }
    }  
}
