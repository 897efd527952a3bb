/*
 * Fires one missile from the owner team's summoner at a target actor and leaves an area effect
 * that lasts AliveTurn turns. ActiveSkill builds the missile once and resets the state,
 * SetSkillResult reads frames and targets only while Ready, and Hit or Arrived arms the attack.
 * UpdateAction starts the attack at the LockOnTarget frame and sends the missile after its target
 * at the Attack frame. It then steps the missile, applies Damage results and ends the action at
 * the EndFrame frame. OnFinish attaches the area effect, DoIntervalAction applies Damage results
 * stamped with frame int.MaxValue, and TurnEnd removes the area once the turns run out.
 */
using System.Collections;
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData;
using Common.Types;
using Controllers;
using Effect;
using Events;
using UnityEngine;

namespace Skill
{
    class LockOnMissileWithDamageArea : SkillImpl
    {
        private enum State
        {
            Ready,
            Hit,
            LockOn,
            Active,
        }

        Actor _summoner;
        Common.StaticData.Skill.LockOnMissileWithDamageArea _skillInfo;
        MoveTargetPositionWithMissileInfo _missile;
        TargetLineRenderer _renderer;
        /// <summary>
        /// _attackInfo holds the LockOnTarget result, _lockOnInfo the Attack result, and
        /// _targetInfo the Buff result or, without one, the Attack result; their frames and
        /// HitActors drive UpdateAction.
        /// </summary>
        SkillResultInfo _attackInfo;
        SkillResultInfo _targetInfo;
        SkillResultInfo _lockOnInfo;
        SkillResultInfo _endInfo;
        /// <summary>
        /// Frame value handed to the missile's Go, parsed from the MissileActivate result's value.
        /// </summary>
        int _endFrame;
        int _markingEffectSerial;
        int _areaEffectSerial;
        State _currentState;

        public LockOnMissileWithDamageArea()
        {

        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.LockOnMissileWithDamageArea)_intergrateInfo;

            _renderer = new TargetLineRenderer();
            _renderer.Init(gameObject);
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            // Only the result set received while Ready is read; a set arriving in any later state
            // just clears IsDoing.
            if (_currentState == State.Ready)
            {
                _attackInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.LockOnTarget);
                _lockOnInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.Attack);
                _targetInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.Buff);
                _endInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.EndFrame);
                // The MissileActivate result has to be present with an integer value, because its
                // Param is read directly.
                _endFrame = int.Parse(_resultInfos.Find(e => e.Param.Key == SkillResultParameterType.MissileActivate).Param.Value);

                // When no Buff result exists, the missile follows the Attack result's HitActor.
                _targetInfo = _targetInfo ?? _lockOnInfo;
                _renderer.Active(_summoner, Owner);
                _renderer.Update();
            }
            else
            {
                IsDoing = false;
            }
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);

            _summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);

            // The missile and its callbacks are created once and reused across casts.
            if (_missile == null)
            {
                _missile = new MoveTargetPositionWithMissileInfo(_summoner.gameObject, _skillInfo.MissileInfo, 0)
                {
                    OnEffectAttach = OnEFfectAttach,
                    OnFinished = OnFinish,
                    OnArrived = OnArrive
                };
            }

            // Turn budget for the area; TurnEnd ends the skill once _remainTurn is zero or below.
            _remainTurn = _skillInfo.AliveTurn;
            _currentState = State.Ready;
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            base.Hit(defender, isBackAttack);

            if (_currentState != State.Ready)
            {
                return;
            }
            _currentState = State.Hit;

            _renderer.SetTarget(defender);

            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(defender.Serial, _skillInfo.Id));
        }

        public override void Arrived()
        {
            base.Arrived();

            if (_currentState == State.Ready)
            {
                _currentState = State.Hit;
            }
        }

        /// <summary>
        /// When the turns run out, the area effect is detached and its serial zeroed before the
        /// skill ends.
        /// </summary>
        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            if (_remainTurn <= 0)
            {
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Detach(_areaEffectSerial);
                _areaEffectSerial = 0;
                SkillEnd();
            }
        }

        public override void UpdateAction(int frameCount)
        {
            if (!IsDoing)
            {
                return;
            }

            var deltaTime = Time.fixedDeltaTime;

            _renderer.Update();

            // hit timing
            if (_currentState == State.Hit && _attackInfo.FrameCount <= frameCount)
            {
                // At the LockOnTarget frame the attack starts and OnSkillAttack names that
                // result's actor.
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Detach(_markingEffectSerial);
                _markingEffectSerial = 0;
                base.DoAttackSkillAction();
                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _attackInfo.HitActor.Serial));
                _currentState = State.LockOn;
            }

            if (_currentState == State.LockOn && _lockOnInfo.FrameCount <= frameCount)
            { 
                // The missile gets the target's Transform rather than a fixed position, together
                // with _endFrame.
                _missile.Go(_targetInfo.HitActor.transform, _endFrame);
                _currentState = State.Active;
            }

            if (_currentState != State.Active)
            {
                return;
            }

            _missile.Update(deltaTime, frameCount);

            // Consumes results in list order up to the current frame, each once; only Damage
            // entries hit through the summoner.
            while (_index < _resultInfos.Count &&
                   _resultInfos[_index].FrameCount <= frameCount)
            {
                var slotInfo = _resultInfos[_index];

                if (slotInfo.Param.Key == SkillResultParameterType.Damage)
                {
                    DoHitCameraShake();
                    _summoner.Hit(slotInfo.HitActor, float.Parse(slotInfo.Param.Value), AttackType.Skill, _skillInfo.HitEffectPath?.GetValue(), Id);
                }

                _index += 1;
            }

            // After this, UpdateAction returns early, so missile updates stop at the EndFrame
            // frame.
            if (_endInfo.FrameCount <= frameCount)
            {
                IsDoing = false;
            }
        }

        /// <summary>
        /// Applies every Damage result whose frame is int.MaxValue, which the frame loop in
        /// UpdateAction only reaches at that frame. It then empties the results and resets _index
        /// for the next set. Any non-empty list, damage or not, adds a 0.5-second wait before the
        /// final yield.
        /// </summary>
        public override IEnumerator DoIntervalAction()
        {
            var isActive = false;
            for (var i = 0; i < _resultInfos.Count; i++)
            {
                isActive = true;
                var slotInfo = _resultInfos[i];
                if (slotInfo.Param.Key == SkillResultParameterType.Damage && slotInfo.FrameCount == int.MaxValue)
                {
                    _summoner.Hit(slotInfo.HitActor, float.Parse(slotInfo.Param.Value), AttackType.Skill, _skillInfo.HitEffectPath?.GetValue(), Id);
                }
            }

            _resultInfos.Clear();
            _index = 0;
            if (isActive)
            {
                yield return new WaitForSeconds(0.5f);
            }

            yield return null;
        }

        private void OnArrive(MoveTargetPositionWithMissileInfo obj)
        {

        }

        /// <summary>
        /// Attaches the area effect under the owner at the missile's arrival point once the missile
        /// reports it is no longer active; the serial is kept for TurnEnd to detach.
        /// </summary>
        private void OnFinish(MoveTargetPositionWithMissileInfo obj)
        {
            if (_missile.Active)
            {
                return;
            }

            _areaEffectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(Owner.transform, obj.ArrivePoisition, _skillInfo.AreaDamage.EffectPath?.GetValue());
        }

        /// <summary>
        /// Hides the summoner's target line when the missile's effect attaches.
        /// </summary>
        private void OnEFfectAttach()
        {
            _renderer.Stop();
        }
    }
}
