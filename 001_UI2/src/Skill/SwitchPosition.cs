/*
 * Swaps the owner's position with an ally the player picks, with each step timed by static delays.
 * CanActive and GetPickableActors limit who can take part. SetSkillResult records the lock-on
 * target and where it stands. ActiveSkill then starts a coroutine that plays start effects, hides
 * both models, moves them, plays end effects, shows the models again and may buff the target.
 * IsDoing is cleared only when that sequence finishes or when no target result arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Controllers;
using Effect;
using Events;
using Projectile;
using Actions;
using Common.Types;
using Common.StaticData.Skill;
using Common.StaticData;

namespace Skill
{
    public class SwitchPosition : SkillImpl
    {
        Common.StaticData.Skill.SwitchPosition _skillInfo = null;
        /// <summary>
        /// The target's position as captured when its result arrives, not at swap time; the owner
        /// is moved to this spot.
        /// </summary>
        Vector3 _targetPosition = Vector3.zero;

        SkillResultInfo _activeInfo = null;
        Actor _targetActor = null;
        State _currentState = State.Ready;

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            this._skillInfo = ((Common.StaticData.Skill.SwitchPosition)this._intergrateInfo);
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            _activeInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.LockOnTarget);

            // Without a LockOnTarget result the skill ends with no swap. RestorePositionCoroutine
            // would still dereference _targetActor if started.
            if (_activeInfo == null)
            {
                _currentState = State.End;
                this.IsDoing = false;
                return;
            }

            _targetActor = _activeInfo.HitActor as Actor;
            _targetPosition = _targetActor.transform.position;
        }

        public override ToggleSkillResult CanActive(Actor owner, Actor enemyTarget = null)
        {
            // Returns Locked, not Select, when the owner is the actor whose turn it is or
            // is the summoner, so the swap cannot start.
            if (owner.Serial == owner.GetActorContainer().CurrentTurnActor.Serial) return ToggleSkillResult.Locked;

            if (owner.IsSummoner) return ToggleSkillResult.Locked; //you can not switch with summoner


            return ToggleSkillResult.Select;
        }

        public override List<Actor> GetPickableActors(ActorContainer actorContainer, TeamType ownerTeam)
        {
            List<Actor> allies = SkillImpl.GetPickableActorsDefault(this._intergrateInfo, actorContainer, ownerTeam);
            // Removes the actor whose turn it is from the candidates, which is the same actor
            // CanActive checks.
            allies.RemoveAll(e => actorContainer.CurrentTurnActor.Serial == e.Serial); //you can not switch with yourself

            return allies;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);
            DoAttackSkillAction();
        }

        public override void DoAttackSkillAction()
        {
            base.DoAttackSkillAction();
            CoroutineManager.StartCoroutine(RestorePositionCoroutine());
        }

        IEnumerator RestorePositionCoroutine()
        {
            // The coroutine first touches _targetActor after this wait, so SetSkillResult must
            // have set it by then.
            yield return new WaitForSeconds(_skillInfo.ShotAction.SkillAtk_StartTime);
            EffectManager.Instance.Attach(this.Owner.gameObject, this._skillInfo.SwitchPositionStartEffectPath?.GetValue());
            EffectManager.Instance.Attach(this._targetActor.gameObject, this._skillInfo.SwitchPositionStartEffectPath?.GetValue());
            yield return new WaitForSeconds(_skillInfo.ModelHideDelayTime);
            this.Owner.HideModel();
            this._targetActor.HideModel();

            // The camera shakes once as the models vanish and again after they reappear.
            this.DoHitCameraShake();

            yield return new WaitForSeconds(_skillInfo.SwitchDelayTime);

            // Order matters here: the target takes the owner's position before the owner moves.
            // Reversed, both actors would land on the saved target position.
            this._targetActor.transform.position = this.Owner.transform.position;
            this.Owner.transform.position = this._targetPosition;

            EffectManager.Instance.Attach(this.Owner.gameObject, this._skillInfo.SwitchPositionEndEffectPath?.GetValue());
            EffectManager.Instance.Attach(this._targetActor.gameObject, this._skillInfo.SwitchPositionEndEffectPath?.GetValue());

            yield return new WaitForSeconds(_skillInfo.ModelShowDelayTime);
            this.Owner.ShowModel();
            this.Owner.Appear();
            this._targetActor.ShowModel();
            this._targetActor.Appear();

            // A null or empty BuffId skips the buff; otherwise the buff goes on the swapped ally
            // at this skill's level.
            if(!string.IsNullOrEmpty(_skillInfo.BuffId))
            {
                _targetActor.AddBuff(_skillInfo.BuffId, Level);
            }
     
            this.DoHitCameraShake();
            this.IsDoing = false;
        }

        enum State
        {
            Ready,
            Active,
            End
        }
    }
}
