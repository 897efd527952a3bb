/*
 * Team hit, shot-able and outline colors, plus outline widths, read as one object.
 */
using System;

namespace Common.StaticData
{
    /// <summary>
    /// Colors as HTML color strings.
    /// </summary>
    [Serializable]
    public class ColorInfo
    {
        public string MyTeamHitColor;
        public string EnemyTeamHitColor;
        public string MyTeamShotAbleColor;
        public string EnemyTeamShotAbleColor;
        public string ShotDisableColor;
        /// <summary>
        /// The widths are plain numbers, not color strings.
        /// </summary>
        public float ShotAbleOutlineWidth;
        public string MyTeamColor;
        public string EnemyTeamColor;
        public string ComboActivateOutlineColor;
        public float ComboActivateOutlineWidth;
    }
}
