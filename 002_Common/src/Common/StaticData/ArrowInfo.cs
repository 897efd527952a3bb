/*
 * Holds the sling's drag, shot-rate, pulling-shake and guide-line settings as one serializable
 * object.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData
{
    /// <summary>
    /// Sling arrow and guide line settings.
    /// </summary>
    [Serializable]
    public class ArrowInfo
    {
        /// <summary>
        /// Guide line bounce counts by what is hit, with a maximum, plus the line's movement and
        /// timing values.
        /// </summary>
        [Serializable]
        public class GuideLineInfo
        {
            public int WallBoundCount;
            public int SmallMonsterBoundCount;
            public int LargeMonsterBoundCount;
            public int MaxBoundCount;

            public float MoveWidth;
            public float MoveDelayTime;
            public float MovedCount;
            public float WaitDisableTime;
            public float CompleteTime;
        }

        public float MinDragDistance;
        public float ArrowSensitivity;
        public float DragCancelAreaMaxSizeRate;
        public float DragCancelArenaGrowingDistance;

        public bool ForceMaxShotRate;
        public int MaxShotRateLevel;

        /// <summary>
        /// XmlElement makes each value a repeated ShotRate element directly inside the parent, with
        /// no wrapping list element. ShotRateColors works the same way with ShotRateColor.
        /// </summary>
        [XmlElement("ShotRate")]
        public List<float> ShotRates = new List<float>();

        /// <summary>
        /// RRGGBB hex, one a shot level.
        /// </summary>
        [XmlElement("ShotRateColor")]
        public List<string> ShotRateColors = new List<string>();

        public float PullingShakeThreshold;
        public string PullingShakeId;
        public float PullingShakeScaleIncrement;

        public float SyncIntervalTime;

        public GuideLineInfo GuideLine;
    }
}
