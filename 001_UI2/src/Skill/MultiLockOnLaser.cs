/*
 * A laser skill driven frame by frame through UpdateAction in three stages. In Ready it sends
 * marking events as the Marking entries' frames pass and waits for the Attack frame. In LockOn it
 * waits for the first LockOnTarget frame, then aims each laser that has a matching lock-on entry
 * at that entry's actor. In Active it updates the lasers and applies Damage entries as their
 * frames pass. The lasers belong to the team summoner and report through OnFinish; once every
 * aimed laser has finished, any remaining damage is applied and the skill stops doing.
 */
using System.Collections.Generic;
using UnityEngine;

using Common.StaticData.Skill;
using Controllers;
using Effect;
using Events;
using Utility;

namespace Skill
{
    public class MultiLockOnLaser : SkillImpl
    {
        private enum State
        {
            Ready,
            Hit,
            LockOn,
            Active,
        }

        /// <summary>
        /// The owner team's summoner; the lasers are attached to it, and all damage is dealt as its
        /// hits rather than the owner's.
        /// </summary>
        private Actor _summoner;

        private Common.StaticData.Skill.MultiLockOnLaser _skillInfo;
        /// <summary>
        /// Built once, on the first activation, with one laser per LaserInfos entry, and reused by
        /// later casts; the index i is the laser number that lock-on entry values are matched
        /// against.
        /// </summary>
        private List<Actions.Effect.OwnerFollowerWithBaseHitInfo> _lasers;

        private SkillResultInfo _attackInfo;
        private List<SkillResultInfo> _lockonInfos;
        private List<SkillResultInfo> _markingInfos;
        private State _currentState;

        /// <summary>
        /// Counts OnFinish calls; it is compared with _activeLaserCount, the number of lasers given
        /// a target, to tell when every aimed laser is done.
        /// </summary>
        private int _finishCount;
        private int _activeLaserCount;
        /// <summary>
        /// Frame of the first LockOnTarget entry, or 0 when there is none; with 0, lock-on starts
        /// on the same update that reaches the attack frame.
        /// </summary>
        private int _activeFrameCount;

        public MultiLockOnLaser() : base()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.MultiLockOnLaser)_intergrateInfo;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            // At most one Attack entry is expected; it gates the attack animation frame.
            _attackInfo = _resultInfos.Find((SkillResultInfo e) => { return e.Param.Key == Common.Types.SkillResultParameterType.Attack; });
            _lockonInfos = _resultInfos.FindAll((SkillResultInfo e) => { return e.Param.Key == Common.Types.SkillResultParameterType.LockOnTarget; });
            _markingInfos = _resultInfos.FindAll((SkillResultInfo e) => { return e.Param.Key == Common.Types.SkillResultParameterType.Marking; });

            _activeFrameCount = 0;

            if (_lockonInfos.Count > 0)
            {
                _activeFrameCount = _lockonInfos[0].FrameCount;
            }
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);

            // Both counters are reset for each cast because the laser list itself is kept between
            // casts.
            _activeLaserCount = 0;
            _finishCount = 0;
            _summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);

            if (_lasers == null)
            {
                _lasers = new List<Actions.Effect.OwnerFollowerWithBaseHitInfo>();

                for (int i = 0; i < _skillInfo.LaserInfos.Count; ++i)
                {
                    _lasers.Add(new Actions.Effect.OwnerFollowerWithBaseHitInfo(_summoner.gameObject, _skillInfo.LaserInfos[i], 0f, null)
                    {
                        OnFinish = OnFinish
                    });
                }
            }

            _currentState = State.Ready;
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
            {
                return;
            }

            float deltaTime = Time.fixedDeltaTime;

            //  히트
            if (_currentState == State.Ready)
            {
                // Marking entries are taken from the front as their frames pass; the loop stops at
                // the first entry whose frame is still ahead, so entries behind it wait even if
                // they are already due.
                while (_markingInfos.Count > 0)
                {
                    SkillResultInfo previousInfo = _markingInfos[0];

                    if (previousInfo.FrameCount > frameCount)
                    {
                        break;
                    }

                    SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(previousInfo.HitActor.Serial, _skillInfo.Id));
                    _markingInfos.Remove(previousInfo);
                }

                if (_attackInfo.FrameCount <= frameCount)
                {
                    DoAttackSkillAction();
                    _currentState = State.LockOn;
                }
            }

            //  타겟 설정
            if (_currentState == State.LockOn && _activeFrameCount <= frameCount)
            {
                _currentState = State.Active;

                for (int i = 0; i < _lasers.Count; ++i)
                {
                    // A lock-on entry carries the laser index as its value; for example, "2" aims
                    // _lasers[2]. Lasers with no entry stay idle and are not counted as active.
                    SkillResultInfo lockonInfo = _lockonInfos.Find((SkillResultInfo e) => { return int.Parse(e.Param.Value) == i; });

                    if (lockonInfo == null)
                    {
                        continue;
                    }

                    ++_activeLaserCount;

                    _lasers[i].Follow(Vector3.up, false, true);
                    _lasers[i].SetTarget(lockonInfo.HitActor.gameObject);

                    SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, lockonInfo.HitActor.Serial));
                }
            }

            //  데미지 계산
            if (_currentState != State.Active)
            {
                return;
            }

            // Lasers advance by Time.fixedDeltaTime on each call, not by the frame's own delta.
            for (int i = 0; i < _lasers.Count; ++i)
            {
                _lasers[i].Update(deltaTime);
            }

            // Damage entries are applied in frame order as their frames pass; non-Damage entries just
            // advance the cursor.
            while (_index < _resultInfos.Count && _resultInfos[_index].FrameCount <= frameCount)
            {
                SkillResultInfo previousInfo = _resultInfos[_index];

                if (previousInfo.Param.Key == Common.Types.SkillResultParameterType.Damage)
                {
                    DoHitCameraShake();

                    _summoner.Hit(
                        previousInfo.HitActor,
                        float.Parse(previousInfo.Param.Value),
                        Common.Types.AttackType.Skill,
                        _skillInfo.HitEffectPath?.GetValue(),
                        Id);
                }

                ++_index;
            }
        }

        public override void Arrived()
        {
            base.Arrived();
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            // The skill ends at every turn end, whether or not the lasers have finished.
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }

        private void OnFinish()
        {
            // Every active laser reports once; when all have, any Damage entries not yet reached are
            // flushed and the skill ends.
            ++_finishCount;

            if (_finishCount >= _activeLaserCount)
            {
                while (_index < _resultInfos.Count)
                {
                    SkillResultInfo previousInfo = _resultInfos[_index];

                    if (previousInfo.Param.Key == Common.Types.SkillResultParameterType.Damage)
                    {
                        DoHitCameraShake();

                        _summoner.Hit(
                            previousInfo.HitActor,
                            float.Parse(previousInfo.Param.Value),
                            Common.Types.AttackType.Skill,
                            _skillInfo.HitEffectPath?.GetValue(),
                            Id);
                    }

                    ++_index;
                }

                IsDoing = false;
            }
        }
    }
}
