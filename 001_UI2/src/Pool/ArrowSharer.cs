/*
 * Keeps one shared arrow instance per ArrowType, created under the given parent on first request
 * and returned on every later call. Reflection arrows load their own prefab. Every other type
 * loads the default prefab but still gets its own instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Controllers;
using Arrows;

namespace Pool
{
    public class ArrowSharer
    {
        private GameObject _parent;
        private Dictionary<ArrowType, AbstractArrow> _arrows;

        public ArrowSharer(GameObject parent)
        {
            _arrows = new Dictionary<ArrowType, AbstractArrow>();
            _parent = parent;
        }

        public AbstractArrow Get(ArrowType arrowType)
        {
            if(!_arrows.ContainsKey(arrowType))
            {
                GameObject prefab = null;
                
                switch(arrowType)
                {
                    case ArrowType.Reflection:
                    {
                        prefab = BundleManager.Load<GameObject>("prefab:Arrows/ReflectionArrow");
                        break;
                    }
                    default:
                    {
                        prefab = BundleManager.Load<GameObject>("prefab:Arrows/Default_Arrow");
                        break;
                    }
                }

                var arrow = GameObject.Instantiate(prefab);
                arrow.transform.parent = _parent.transform;
                // Caches the AbstractArrow component, so a prefab without one would cache null for
                // that type.
                _arrows.Add(arrowType, arrow.GetComponent<AbstractArrow>());
            }
            return _arrows[arrowType];
        }
    }
}
