/*
 * Base data for summoner actions: a damage type plus presentation settings such as rotation,
 * sprite name, shake ids, effect paths, animation start time and speech text. ClientInfo and its
 * RotateInfo start as fresh instances, so they exist even when serialized data leaves them out.
 */
using System;
using System.Linq;

using MessagePack;

using Common.Types;
using Common.StaticData.Action;

namespace Common.StaticData.SummonerAction
{
    /// <summary>
    /// A new subclass must be added to both the MessagePack Union list, with its own key, and
    /// XmlInclude so that both serializers can handle it polymorphically.
    /// </summary>
    [Serializable]
    [MessagePack.Union(0, typeof(NearAttack))]
    [System.Xml.Serialization.XmlInclude(typeof(NearAttack))]
    [System.Xml.Serialization.XmlType("SummonerActionInfo")]
    public abstract class SummonerActionInfo : IntegerKeyData
    {
        public DamageType DamageType;
        public SummonerActionClientInfo ClientInfo = new SummonerActionClientInfo();
    }

    [Serializable]
    public class SummonerActionClientInfo
    {
        public ActionRotateInfo RotateInfo = new ActionRotateInfo();
        public string ThumbnailSpriteName;
        public string HitActorShakeId;
        public string HitCameraShakeId;
        public VAHeader HitEffectPath;
        public VAHeader RangeEffectPath;
        public float AnimationStartTime = 0.0f;
        public HitFreezeInfo FreezeInfo;
        public Common.Locale.LocaleType SpeechText;
    }
}
