/*
 * Runs a summoner skill through a state machine from Ready to End. The first SetSkillResult after
 * activation locks a target and draws a line from the summoner to it. UpdateAction then marks that
 * target and plays the shot once its frame arrives. The second SetSkillResult reads the phase
 * frames, and DoIntervalAction turns on IntervalActionUpdate, which FixedUpdate ticks to fire the
 * attack, launch the missile and apply damage by frame. When the counter passes the SkillEnd frame
 * the coroutine sets End, and the next TurnEnd ends the skill.
 */
using Actions.Effect;
using Common.StaticData.Skill;
using Common.Types;
using Effect;
using Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    class PiratesSkill : SkillImpl
    {

        /// <summary>
        /// Summoner of the owner's team, looked up at each activation; it launches the missile and
        /// deals the damage.
        /// </summary>
        Actor _summoner = null;
        Common.StaticData.Skill.PiratesSkill _skillInfo = null;
        Controllers.SkillResultInfo _targetInfo = null;
        int _remainActivateTurnCount = 0;
        /// <summary>
        /// Kept so IntervalActionUpdate can detach the lock-on effect when the attack frame is
        /// reached.
        /// </summary>
        int _targetEffectSerial = 0;

        /// <summary>
        /// Fixed steps counted since DoIntervalAction started; every interval frame check compares
        /// against it.
        /// </summary>
        int _intervalActionFrameCount = 0;
        /// <summary>
        /// Set by DoIntervalAction and cleared once the SkillEnd frame is passed; the coroutine
        /// polls it to know when to move to End.
        /// </summary>
        bool _isIntervalActionUpdate = false;

        /// <summary>
        /// Built on the first activation only and reused afterwards, so it stays bound to the
        /// summoner game object seen at that time.
        /// </summary>
        MoveTargetPositionWithMissileInfo _missile = null;
        TargetLineRenderer _renderer = null;

        int _activeFrameCount = 0;
        int _activeMissileFrameCount = 0;
        int _skillEndFrameCount = 0;

        State _currentState = State.Ready;

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            this._skillInfo = ((Common.StaticData.Skill.PiratesSkill)this._intergrateInfo);
            _renderer = new TargetLineRenderer();
            _renderer.Init(gameObject);
        }

        public override void SetSkillResult(List<Controllers.SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            // What a call does depends on the state: the first call after activation picks the
            // target, the second reads the phase frames, and later calls only store the results.
            if (_currentState == State.Ready)
            {
                _targetInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.LockOnTarget);
                _renderer.Active(_summoner, _targetInfo.HitActor);
                _currentState = State.SetTarget;
            }
            else if (_currentState == State.SetTarget)
            {
                _activeFrameCount = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.Attack).FrameCount;
                _activeMissileFrameCount = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.MissileActivate).FrameCount;
                _skillEndFrameCount = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.SkillEnd).FrameCount;
                // Clearing IsDoing stops UpdateAction; from here the fixed-step interval updates
                // drive the skill.
                this.IsDoing = false;
                _currentState = State.IntervalAction;
            }
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);
            this._targetInfo = null;
            this._summoner = this.Owner.GetActorContainer().GetSummoner(this.Owner.Team);
            this._remainActivateTurnCount = 1;
            this._currentState = State.Ready;
            _activeFrameCount = 0;
            _activeMissileFrameCount = 0;
            _skillEndFrameCount = 0;
            if (_missile == null)
            {
                this._missile = new MoveTargetPositionWithMissileInfo(_summoner.gameObject, this._skillInfo.MissileInfo, 0);
                _missile.OnEffectAttach = OnEffectAttach;
            }
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            if (this._currentState == State.End)
                SkillEnd();
        }

        IEnumerator DoAction(float delay)
        {
            yield return new WaitForSeconds(delay);
            base.DoAttackSkillAction();
        }

        public override void UpdateAction(int frameCount)
        {
            if (this.IsDoing == false) return;

            // Runs once, because IsDoing is cleared below: the marking event, the delayed shot and
            // the target effect all fire on the first update at or past the lock-on frame.
            if (this._currentState == State.SetTarget && _targetInfo.FrameCount <= frameCount)
            {
                EventSystem.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(this._targetInfo.HitActor.Serial, this._skillInfo.Id));
                CoroutineManager.StartCoroutine(DoAction(this._skillInfo.ShotAction.SkillAtk_Animation_DelayTime));
                this._targetEffectSerial = EffectManager.Instance.Attach(_targetInfo.HitActor.gameObject, this._skillInfo.TargetEffect?.GetValue());
                this.IsDoing = false;
            }
        }

        private void Update()
        {
            _renderer.Update();
        }

        private void FixedUpdate()
        {
            IntervalActionUpdate();
        }

        public override IEnumerator DoIntervalAction()
        {
            // The coroutine runs only after the second SetSkillResult has set IntervalAction; in
            // any other state it ends at once.
            if (this._currentState != State.IntervalAction)
                yield break;
            _intervalActionFrameCount = 0;
            _isIntervalActionUpdate = true;
            while(this._isIntervalActionUpdate)
            {
                // Because it polls every 0.1 s, End is set up to 0.1 s after the counter passes
                // the SkillEnd frame.
                yield return new WaitForSeconds(0.1f);
            }
            _currentState = State.End;
        }

        public void IntervalActionUpdate()
        {
            if (this._isIntervalActionUpdate == false)
            {
                return;
            }
            _intervalActionFrameCount++;

            var deltaTime = Time.fixedDeltaTime;

            // The phase checks run in order within one step, so equal thresholds advance several
            // phases at once. For example, Attack and MissileActivate both at frame 10 fire the
            // attack and launch the missile on step 10.
            if (this._currentState == State.IntervalAction && _activeFrameCount <= _intervalActionFrameCount)
            {
                this._currentState = State.Active;
                
                //cutting
                CoroutineManager.StartCoroutine(DoDirectingIntervalAction());
                EventSystem.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(this.Id, this._targetInfo.HitActor.Serial));
                EffectManager.Instance.Detach(this._targetEffectSerial);
            }

            if (_currentState == State.Active && _activeMissileFrameCount <= _intervalActionFrameCount)
            {
                _currentState = State.ActiveMissile;
                // The missile flies to the Marking result's position; without that result it is
                // not sent, though it is still updated below.
                var firstTargetCorrectInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.Marking);
                if (firstTargetCorrectInfo != null)
                {
                    this._missile.Go(firstTargetCorrectInfo.Position);
                }
            }

            if (_currentState != State.ActiveMissile)
                return;

            _missile.Update(deltaTime, _intervalActionFrameCount);
            // Results are consumed in list order, and the loop stops at the first one whose frame
            // is still ahead. An entry that sits behind a later-frame entry therefore waits for
            // it.
            while (_index < _resultInfos.Count && _resultInfos[_index].FrameCount <= _intervalActionFrameCount)
            {
                Controllers.SkillResultInfo currentInfo = this._resultInfos[_index];

                if (currentInfo.Param.Key == SkillResultParameterType.Damage)
                {
                    this.DoHitCameraShake();
                    this._summoner.Hit(currentInfo.HitActor, float.Parse(currentInfo.Param.Value), AttackType.Skill, this._skillInfo.HitEffectPath?.GetValue(), Id);
                }

                ++this._index;
            }

            // The test is strictly greater, so with a SkillEnd frame of 50 the updates stop on
            // step 51.
            if (this._skillEndFrameCount < _intervalActionFrameCount)
            {
                this._isIntervalActionUpdate = false;
            }
        }

        /// <summary>
        /// Hooked to the missile in ActiveSkill; it hides the target line once the missile attaches
        /// its effect.
        /// </summary>
        void OnEffectAttach()
        {
            _renderer.Stop();
        }

        enum State
        {
            Ready,
            SetTarget,
            IntervalAction,
            Active,
            ActiveMissile,
            End
        }
    }
}
