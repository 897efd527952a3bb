/*
 * Serializable input for EffectManager.Attach: the target object, the effect paths and an offset.
 */
namespace Effect
{
    using Common.StaticData;
    using UnityEngine;
    
    [System.Serializable]
    public class EffectAttachInfo
    {
        public GameObject Parent;
        public VAPathInfo EffectPath;
        public Vector3 Offset;
    }
}
