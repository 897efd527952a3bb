/*
 * Serializable push settings. Speed and Damping are read from XML attributes, while the trail and
 * collision effects and the camera shake id are child elements.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Common.Logic;
using Common.Types;
using MessagePack;
using Newtonsoft.Json;
namespace Common.StaticData.Action
{
    [Serializable]
    public class PushInfo
    {
        [XmlAttribute]
        public float Speed;

        [XmlAttribute]
        public float Damping;

        public VAHeader TrailEffectPath;
        public VAHeader CollisionEffectPath;
        public string CollisionCameraShakeId;
    }
}
