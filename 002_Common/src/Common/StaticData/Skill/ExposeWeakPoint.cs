/*
 * Skill data holding effects for the attacker's body and for the weak point, plus a Vector3 offset
 * from Common.Logic; it has no tooltip class.
 */
using System;
using System.Xml.Serialization;
using Common.Logic;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("ExposeWeakPoint")]
    public class ExposeWeakPoint : SkillInfo
    {
        public VAHeader AttackerBodyEffectPath;
        public VAHeader WeakpointEffectPath;
        public Vector3 Offset;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
