using System;
using System.Xml.Serialization;

namespace Common.StaticData
{
    /// <summary>
    /// A move along a height curve, taken from the prefab at HeightGraphPrefabPath.
    /// </summary>
    [Serializable]
    [XmlType("ParabolicInfo")]
    public class ParabolicInfo : MoveInfo
    {
        public string HeightGraphPrefabPath;
    }
}
