/*
 * A summoner's normal, skill and deadly shot timings and effects, and the effects played in each
 * named situation, keyed by Id.
 */
using System;
using System.Collections.Generic;

namespace Common.StaticData
{
    /// <summary>
    /// A summoner's shot directing and the effects of the situations it plays in.
    /// </summary>
    [Serializable]
    public class SummonerDirectingInfo : IntegerKeyData
    {
        [Serializable]
        public class ShotInfo
        {
            [Serializable]
            public class NormalShotInfo
            {
                /// <summary>
                /// Normal shot timing: how long the begin animation runs, then the delay before the
                /// shot.
                /// </summary>
                public float ShotBeginAnimationTime;
                public float ShotDelayTime;
                public VAHeader ShotReadyEffectPath;
                public VAHeader ShotEndEffectPath;
            }

            [Serializable]
            public class SkillShotInfo
            {
                /// <summary>
                /// The skill shot adds a delay before its animation, on top of the begin-animation
                /// and shot delays.
                /// </summary>
                public float ShotAnimation_DelayTime;
                public float ShotBeginAnimationTime;
                public float Shot_DelayTime;
                public VAHeader ShotReadyEffectPath;
                public VAHeader ShotEndEffectPath;
            }

            /// <summary>
            /// The skill shot taken when the shot's cost reaches MinMana.
            /// </summary>
            [Serializable]
            public class DeadlySkillInfo : SkillShotInfo
            {
                /// <summary>
                /// Each deadly skill inherits every skill shot timing and adds its mana threshold
                /// and the animation index to play.
                /// </summary>
                public int MinMana;
                public int DeadlySkillShot_AnimationIndex;
            }

            public NormalShotInfo Normal;
            public SkillShotInfo Skill;
            /// <summary>
            /// Several deadly skills can be listed. The list starts empty, so having none is
            /// allowed.
            /// </summary>
            public List<DeadlySkillInfo> DeadlySkills = new List<DeadlySkillInfo>();
        }

        [Serializable]
        public class SituationInfo
        {
            /// <summary>
            /// One effect header for each situation a summoner plays in during a match.
            /// </summary>
            public VAHeader Appear;
            public VAHeader FirstTurn;
            public VAHeader Win;
            public VAHeader TurnPenalty;
            public VAHeader ShieldRemoved;
            public VAHeader ReviveMonster;
            public VAHeader SummonerActionActivate;
            public VAHeader LetsGoCapsuleMon;
        }

        public ShotInfo Shot;
        public SituationInfo Situation;
    }
}
