namespace Effect
{
    using UnityEngine;
    using UnityEngine.Audio;
    
    /// <summary>
    /// Serialized settings for one visual effect. StartTime and PlayTime are in seconds.
    /// </summary>
    [System.Serializable]
    public class EffectMutation
    {
        public GameObject EffectPrefab;
        public float StartTime = 0.0f;
        public float PlayTime = 0.0f;
        public bool IsLoop = false;
        public string BoneName;
        public Vector3 Offset = Vector3.zero;
        public Vector3 Rotation = Vector3.zero;
        public Vector3 Scale;
        public bool FreezeScale = false;
        public bool FreezeRotation = false;
        public bool FreezePosition = false;
        public bool FixedOffset = false;
    }
}
