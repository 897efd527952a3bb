/*
 * Drives a summoner's shot presentation as a coroutine sequence. ShotAnimation cancels any running
 * sequence and starts a new one, which picks a normal, skill or deadly-skill shot from the skill
 * count and the shot cost. The sequence waits a delay, attaches the ready effect and starts the
 * ready animation, then waits again. It blocks until ShotInfoReceive has been called, and only
 * then attaches the end effect and notifies the animation controller. The Get and Attach helpers
 * read the timings and effect paths for the chosen type from the summoner's directing info.
 */
using Common.StaticInfo;
using Common.StaticData;
using Effect;
using System.Collections;
using UnityEngine;

namespace Controllers
{
    class ShotAnimationController : MonoBehaviour
    {
        private enum ShotType
        {
            Normal,
            Skill,
            Deadly
        }
        private YieldInstruction _shotAnimationRoutine;
        /// <summary>
        /// Set by ShotInfoReceive and cleared only when a sequence runs to its end.
        /// </summary>
        private bool _isShotInfoReceived = false;
        private SituationController _situationController;
        /// <summary>
        /// Value returned by EffectManager.Attach for the most recent end effect.
        /// </summary>
        private int _effectSerial;

        /// <summary>
        /// Null while no sequence is pending and after one completes.
        /// </summary>
        public YieldInstruction ShotAnimationRoutine { get { return _shotAnimationRoutine; } }
        public float DealyTime = 0;
        
        public void Init(SituationController situation)
        {
            _situationController = situation;
        }

        public void ShotInfoReceive()
        {
            _isShotInfoReceived = true;
        }

        public void ShotAnimation(Actor summoner, int skillCount, int deadlySkillShotCost)
        {
            // Restarting cancels the previous sequence partway, which skips its final reset of the
            // received flag.
            CoroutineManager.StopCoroutine(_shotAnimationRoutine);
            _shotAnimationRoutine = CoroutineManager.StartCoroutine(ShotAnimationCoroutine(summoner, skillCount, deadlySkillShotCost));
        }

        public IEnumerator ShotAnimationCoroutine(Actor summoner, int skillCount, int deadlySkillShotCost)
        {
            // Directing info is looked up by the summoner's id; a null entry ends the sequence
            // without any animation.
            SummonerDirectingInfo summonerDirectingInfo = StaticInfoManager.Instance.SummonerDirectingInfos[summoner.Id];
            if (summonerDirectingInfo == null)
            {
                yield break;
            }

            ShotType shotType = ShotType.Normal;
            SummonerDirectingInfo.ShotInfo.DeadlySkillInfo deadlySkillShotInfo = null;

            // A skill count of zero means a normal shot; any other count gives a skill shot unless
            // a deadly skill applies.
            if (skillCount != 0)
            {
                shotType = ShotType.Skill;

                var deadlySkillInfos = summonerDirectingInfo.Shot.DeadlySkills;
                for (int i = 0; i < deadlySkillInfos.Count; i++)
                {
                    // Among deadly skills whose MinMana the cost reaches, the highest MinMana
                    // wins, and the first one wins a tie; e.g. MinMana 3, 5 and 8 with a cost of 6
                    // pick 5.
                    if (deadlySkillInfos[i].MinMana <= deadlySkillShotCost)
                    {
                        if (deadlySkillShotInfo == null || deadlySkillInfos[i].MinMana > deadlySkillShotInfo.MinMana)
                        {
                            deadlySkillShotInfo = deadlySkillInfos[i];
                            shotType = ShotType.Deadly;
                        }
                    }
                }
            }

            float animationDelayTime = GetAnimationDelayTime(shotType, summonerDirectingInfo, deadlySkillShotInfo);
            yield return new WaitForSeconds(animationDelayTime);

            AttachShotReadyEffect(shotType, summoner, summonerDirectingInfo, deadlySkillShotInfo);
            BeginShotAnimation(shotType, summoner, deadlySkillShotInfo);

            float shotBeginAnimationTime = GetShotBeginAnimationTime(shotType, summonerDirectingInfo, deadlySkillShotInfo);
            yield return new WaitForSeconds(shotBeginAnimationTime);

            // Waits until ShotInfoReceive has been called; if it already was, this passes on the
            // first check.
            yield return CoroutineManager.StartCoroutine(CheckReceivedShotInfo());

            AttachShotEndEffect(shotType, summoner, summonerDirectingInfo, deadlySkillShotInfo);
            // The animation controller is told only after the end effect is attached.
            summoner.AnimationController.ReceiveShotInfo();

            // Fields are reset only after the post-shot delay, so ShotAnimationRoutine stays
            // non-null until then.
            yield return new WaitForSeconds(GetShotDelayTime(shotType, summonerDirectingInfo, deadlySkillShotInfo));

            _shotAnimationRoutine = null;
            _isShotInfoReceived = false;
        }

        /// <summary>
        /// Polls the flag every 0.1 seconds, so up to that long can pass after ShotInfoReceive
        /// before the sequence resumes.
        /// </summary>
        private IEnumerator CheckReceivedShotInfo()
        {
            while (!_isShotInfoReceived)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        private float GetAnimationDelayTime(ShotType shotType, SummonerDirectingInfo directingInfo, SummonerDirectingInfo.ShotInfo.DeadlySkillInfo deadlySkillShotInfo)
        {
            // The Deadly branches rely on deadlySkillShotInfo being non-null, which the selection
            // guarantees whenever it sets Deadly.
            if (shotType == ShotType.Skill)
            {
                return directingInfo.Shot.Skill.ShotAnimation_DelayTime;
            }
            else if (shotType == ShotType.Deadly)
            {
                return deadlySkillShotInfo.ShotAnimation_DelayTime;
            }

            // Normal shots start without delay.
            return 0;
        }

        private float GetShotBeginAnimationTime(ShotType shotType, SummonerDirectingInfo directingInfo, SummonerDirectingInfo.ShotInfo.DeadlySkillInfo deadlySkillShotInfo)
        {
            if (shotType == ShotType.Skill)
            {
                return directingInfo.Shot.Skill.ShotBeginAnimationTime;
            }
            else if (shotType == ShotType.Deadly)
            {
                return deadlySkillShotInfo.ShotBeginAnimationTime;
            }

            // Any type other than Skill or Deadly uses the normal shot settings.
            return directingInfo.Shot.Normal.ShotBeginAnimationTime;
        }

        /// <summary>
        /// Each type starts a different ready animation; deadly shots pass their configured
        /// animation index.
        /// </summary>
        private void BeginShotAnimation(ShotType shotType, Actor summoner, SummonerDirectingInfo.ShotInfo.DeadlySkillInfo deadlySkillShotInfo)
        {
            if (shotType == ShotType.Normal)
            {
                summoner.AnimationController.NormalShot_Ready();
            }
            else if (shotType == ShotType.Skill)
            {
                summoner.AnimationController.Skill_Casting();
            }
            else if (shotType == ShotType.Deadly)
            {
                summoner.AnimationController.Skill_DeadlySkillShotReady(deadlySkillShotInfo.DeadlySkillShot_AnimationIndex);
            }
        }

        private float GetShotDelayTime(ShotType shotType, SummonerDirectingInfo directingInfo, SummonerDirectingInfo.ShotInfo.DeadlySkillInfo deadlySkillShotInfo)
        {
            if (shotType == ShotType.Skill)
            {
                return directingInfo.Shot.Skill.Shot_DelayTime;
            }
            else if (shotType == ShotType.Deadly)
            {
                return deadlySkillShotInfo.Shot_DelayTime;
            }

            return directingInfo.Shot.Normal.ShotDelayTime;
        }

        /// <summary>
        /// Effect paths are optional; a missing one passes null to Attach.
        /// </summary>
        private void AttachShotReadyEffect(ShotType shotType, Actor summoner, SummonerDirectingInfo directingInfo, SummonerDirectingInfo.ShotInfo.DeadlySkillInfo deadlySkillShotInfo)
        {
            if (shotType == ShotType.Skill)
            {
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(summoner.gameObject, directingInfo.Shot.Skill.ShotReadyEffectPath?.GetValue());
            }
            else if (shotType == ShotType.Deadly)
            {
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(summoner.gameObject, deadlySkillShotInfo.ShotReadyEffectPath?.GetValue());
            }
            else
            {
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(summoner.gameObject, directingInfo.Shot.Normal.ShotReadyEffectPath?.GetValue());
            }
        }

        /// <summary>
        /// Makes the same choice as the ready effect, but keeps the Attach result in _effectSerial.
        /// </summary>
        private void AttachShotEndEffect(ShotType shotType, Actor summoner, SummonerDirectingInfo directingInfo, SummonerDirectingInfo.ShotInfo.DeadlySkillInfo deadlySkillShotInfo)
        {
            if (shotType == ShotType.Skill)
            {
                _effectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(summoner.gameObject, directingInfo.Shot.Skill.ShotEndEffectPath?.GetValue());
            }
            else if (shotType == ShotType.Deadly)
            {
                _effectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(summoner.gameObject, deadlySkillShotInfo.ShotEndEffectPath?.GetValue());
            }
            else
            {
                _effectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(summoner.gameObject, directingInfo.Shot.Normal.ShotEndEffectPath?.GetValue());
            }
        }
    }
}
