using System;

namespace Common.StaticData
{
    /// <summary>
    /// The bundle paths of an effect's visual and audio parts; either may be null.
    /// </summary>
    [Serializable]
    public class VAPathInfo
    {
        public string Visual;
        public string Audio;

        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(Visual) && string.IsNullOrEmpty(Audio);
        }
    }
}
