using System;
using System.Xml.Serialization;
using Common.StaticInfo;

namespace Common.StaticData
{
    /// <summary>
    /// Names an effect; its visual and audio paths are the entries of the effect lists with that
    /// name.
    /// </summary>
    [Serializable]
    public class VAHeader
    {
        [XmlText]
        public string Name;

        public VAPathInfo GetValue()
        {
            var visualEffectInfos = StaticInfoManager.Instance.VisualEffectInfos;
            var audioEffectInfos = StaticInfoManager.Instance.AudioEffectInfos;

            return new VAPathInfo
            {
                Visual = Name != null && visualEffectInfos.Exist(Name) ? visualEffectInfos[Name].Path : null,
                Audio = Name != null && audioEffectInfos.Exist(Name) ? audioEffectInfos[Name].Path : null,
            };
        }
    }
}
