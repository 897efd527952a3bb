using System;

namespace Common.StaticData
{
    /// <summary>
    /// One emotion of a summoner: its id, the bubble's prefab and the voice it plays.
    /// </summary>
    [Serializable]
    public class EmotionStateInfo
    {
        public string Id;
        public string AnimationPath;
        public string SpeechSoundPath;
    }
}
