/*
 * Serializable audio settings: a clip or a path string, timing values, loop flag, volume, pitch
 * and mixer group. Volume and pitch default to 1, the rest to zero or false.
 */
namespace Effect
{
    using UnityEngine;
    using UnityEngine.Audio;
    
    [System.Serializable]
    public class AudioMutation
    {
        public AudioClip Clip;
        public string LocalizableClipPath;
        public float DelayTime = 0.0f;
        public float StartTime = 0.0f;
        public float PlayTime = 0.0f;
        public bool IsLoop = false;
        public float Volume = 1.0f;
        public float Pitch = 1.0f;
        public AudioMixerGroup OutputMixer;
    }
}
