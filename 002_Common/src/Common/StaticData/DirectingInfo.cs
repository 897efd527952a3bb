/*
 * Groups the arena's directing settings: top-level delays, speeds, hit color and scale timings,
 * and press-bound multipliers by size. Nested groups cover camera shake and zoom, the mp and
 * monster-death projectiles, motions, phase and revive times, skills and the UI. Every member is a
 * public field, so the serializer fills the whole tree and callers read it as one object.
 */
using System;
using System.Collections.Generic;
using Common.StaticData.Action;

namespace Common.StaticData
{
    /// <summary>
    /// Timings, camera presets and effects of the arena's directing.
    /// </summary>
    [Serializable]
    public class DirectingInfo
    {
        /// <summary>
        /// String ids for the shakes used on a wall hit and on the turn-end warning.
        /// </summary>
        [Serializable]
        public class CameraShakePresetInfo
        {
            public string HitWallId;
            public string TurnEndWarningId;
        }

        [Serializable]
        public class CameraZoomInfo
        {
            public string SummonerFaint;
            public string SummonerProtection;
            public string SummonerRevive;
            public string SummonerLose;
        }

        /// <summary>
        /// The projectile flown when a living monster gains mp, with a separate effect for each
        /// team and a hit effect.
        /// </summary>
        [Serializable]
        public class MonsterAliveGainMpInfo
        {
            public CurvedMissileInfo Projectile;
            public VAHeader MyTeamEffect;
            public VAHeader EnemyTeamEffect;
            public VAHeader HitEffect;
        }

        /// <summary>
        /// The projectile sent when a monster dies, with per-team override effects, a hit effect, a
        /// shake id and a hit freeze.
        /// </summary>
        [Serializable]
        public class SummonerAttackWhenMonsterDeadInfo
        {
            public CurvedMissileInfo Projectile;
            public VAHeader OverrideMyTeamProjectileEffect;
            public VAHeader OverrideEnemyTeamProjectileEffect;
            public VAHeader HitEffectPath;
            public string CameraShakeId;
            public HitFreezeInfo Freeze;
        }

        [Serializable]
        public class MotionAnimationInfo
        {
            public string SummonerDead;
        }

        [Serializable]
        public class PhaseTimeInfo
        {
            public float SummonerFaintDelayTime;
            public float SummonerFaintProcessTime;
        }

        [Serializable]
        public class ReviveInfo
        {
            public float CapsuleAnimationTime;
            public float MonsterReviveInterval;
        }

        [Serializable]
        public class SkillInfo
        {
            public string PickSkillMaskPath;
            public float SpeechBubbleDelay;
        }

        [Serializable]
        public class UIInfo
        {
            public float ArenaResultDelayTime;
            /// <summary>
            /// Has no initializer, so it stays null until loading fills it.
            /// </summary>
            public List<float> MonsterHpGaugeSizes;
        }

        public float GameStartDelayTime;
        public float FightUIDelayTime;
        public float SecondTurnTeamAppearDelayTime;
        public float SkipTurnTime;
        public float WinDirectingDelayTime;
        public float TurnEndWarningCameraShakeTime;
        public float ActorToolTipPressTime;

        public float GuideLineReflectLength;
        public float SanpingMoveSpeed;
        public float IgnoreHitShakeSpeed;

        /// <summary>
        /// Three hit color timings: the change, the hold and the return.
        /// </summary>
        public float HitColorChangeTime;
        public float HitColorTime;
        public float HitColorReturnTime;

        public float HittedMonsterScale;
        public float HittedMonsterAnimationTime;
        public float HittedSummonerScale;
        public float HittedSummonerAnimationTime;

        /// <summary>
        /// One press-bound multiplier for each size: small, medium and large.
        /// </summary>
        public float SmallSizePressBoundMultiflier;
        public float MediumSizePressBoundMultiflier;
        public float LargeSizePressBoundMultiflier;

        /// <summary>
        /// Also has no initializer, so it starts null before loading.
        /// </summary>
        public List<float> MonsterDeadIntervalTimes;

        public CameraShakePresetInfo CameraShakePreset;
        public CameraZoomInfo CameraZoom;
        public MonsterAliveGainMpInfo MonsterAliveGainMp;
        public SummonerAttackWhenMonsterDeadInfo SummonerAttackWhenMonsterDead;
        public MotionAnimationInfo MotionAnimation;
        public PhaseTimeInfo PhaseTime;
        public ReviveInfo Revive;
        public SkillInfo Skill;
        public UIInfo UI;
    }
}
