/*
 * Skill data holding a list of missile infos, read from repeated MissileInfo elements with no
 * wrapper element; its tooltip class is LockOnMissile.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class LockOnMissile : SkillInfo
    {
        [XmlElement("MissileInfo")]
        public List<MissileInfo> MissileInfos;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.LockOnMissile);
        }
    }
}
