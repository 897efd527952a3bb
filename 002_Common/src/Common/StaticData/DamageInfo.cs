/*
 * Turn penalty timing, the extra damage rate applied on death, and per-turn team damage reduction
 * rates.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData
{
    [Serializable]
    public class DamageInfo
    {
        [Serializable]
        public class TurnDamage
        {
            /// <summary>
            /// Both values are whole seconds.
            /// </summary>
            public int TotalTurnSeconds;
            public int PenaltyIntervalSeconds;
        }

        [Serializable]
        public class AdditionalEffect
        {
            public float DamageRate;
        }

        /// <summary>
        /// The damage rate from Min hits on.
        /// </summary>
        [Serializable]
        public class HitCountDamageRate
        {
            public float Min;
            public float Rate;
        }

        public TurnDamage TurnDamageInfo;
        public AdditionalEffect AdditionalEffectWhenDead;

        /// <summary>
        /// Each rate is a repeated TeamDamageReduceRateByTurn element directly inside the parent,
        /// with no wrapping list element.
        /// </summary>
        [XmlElement("TeamDamageReduceRateByTurn")]
        public List<float> TeamDamageReduceRatesByTurn = new List<float>();
    }
}
