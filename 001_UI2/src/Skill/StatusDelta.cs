/*
 * A buff skill that either buffs at once on activation or waits for the frames in its results,
 * depending on the instant-skill type. SetInfo casts the static info, SetSkillResult keeps the
 * first Buff result and the first EndFrame result, and UpdateAction uses their frame counts to
 * move from Ready to Active and then stop. The buff goes either to each living monster on the
 * owner's team or only to the owner. Every turn end also ends the skill.
 */
namespace Skill
{
    using System.Collections;
    using System.Collections.Generic;
    using Actions.Effect;
    using Cameras;
    using Common.StaticData;
    using Common.StaticData.Skill;
    using Common.Types;
    using Controllers;
    using DynamicInfo;
    using Effect;
    using Events;
    using Projectile;
    using UnityEngine;

    public class StatusDelta : SkillImpl
    {
        private enum State
        {
            Ready,
            Active,
        }

        /// <summary>
        /// The cast in SetInfo expects the id to map to this static data type.
        /// </summary>
        private Common.StaticData.Skill.StatusDelta _staticInfo = null;

        private TargetProjectile _applyMoveObject = null;

        private int _buffEffectSerial = 0;

        /// <summary>
        /// The first result of each kind from SetSkillResult; their frame counts gate the two state
        /// changes in UpdateAction.
        /// </summary>
        private SkillResultInfo _activeInfo;
        private SkillResultInfo _endInfo;

        private State _currentState = State.Ready;

        public StatusDelta()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _staticInfo = (Common.StaticData.Skill.StatusDelta)_intergrateInfo;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            _activeInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.Buff);
            _endInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.EndFrame);
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _currentState = State.Ready;

            // Skills of any type but None buff once, immediately; the base action runs without
            // the delayed AddBuffCoroutine.
            if (_intergrateInfo.InstantSkillType != InstantSkillType.None)
            {
                base.DoAttackSkillAction();
                AddBuff();
                _currentState = State.Active;
                // Clearing IsDoing makes UpdateAction return at once for this activation.
                IsDoing = false;
            }
        }

        /// <summary>
        /// With IsTeam set, each living monster on the owner's team gets the buff and dead ones are
        /// skipped; otherwise only the owner gets it. The skill's current level is passed in both
        /// cases.
        /// </summary>
        private void AddBuff()
        {
            if (_staticInfo.IsTeam)
            {
                var monsters = Owner.GetActorContainer().GetMonsters(Owner.Team);

                for (int i = 0; i < monsters.Count; i++)
                {
                    if (monsters[i].IsDead)
                        continue;

                    monsters[i].AddBuff(_staticInfo.BuffId, _level, 1, false);
                }
            }
            else
            {
                Owner.AddBuff(_staticInfo.BuffId, _level, 1, false);
            }
        }

        public override void UpdateAction(int frameCount)
        {
            if (!IsDoing)
                return;

            // Skills of type None wait until the server's Buff frame before playing the action,
            // then stay active until the EndFrame frame.
            if (_currentState == State.Ready && _activeInfo.FrameCount <= frameCount)
            {
                DoAttackSkillAction();
                _currentState = State.Active;
            }

            if (_currentState == State.Active && _endInfo.FrameCount <= frameCount)
            {
                IsDoing = false;
            }
        }

        /// <summary>
        /// The buff is timed from the action, ProcessTime seconds after it, not from the Buff frame
        /// itself.
        /// </summary>
        public override void DoAttackSkillAction()
        {
            base.DoAttackSkillAction();
            CoroutineManager.StartCoroutine(AddBuffCoroutine(_staticInfo.ProcessTime));
        }

        private IEnumerator AddBuffCoroutine(float delay)
        {
            yield return new WaitForSeconds(delay);
            AddBuff();
        }

        /// <summary>
        /// Ends the skill at the end of any team's turn, after the base countdown and effect
        /// cleanup.
        /// </summary>
        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }
    }
}
