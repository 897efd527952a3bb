/*
 * Each activation clears the stored results and re-initialises the reusable explosion. The first
 * Hit while Ready picks the target; if none comes, Arrived picks the owner instead. UpdateAction
 * adds up frame time until the Attack time reached from SetSkillResult passes, then runs the
 * attack coroutine, which turns the summoner and plays the shot. Damage results are applied as
 * their times pass, OnDoneExplosion clears IsDoing, and every TurnEnd ends the skill.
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

namespace Skill
{
    /// <summary>
    /// Tornado: marks a struck actor, or the owner when no hit happened, then after the Attack frame
    /// fires either a travelling projectile that explodes on arrival or an explosion at the target
    /// directly.
    /// </summary>
    public class Tornado : SkillImpl
    {
        Common.StaticData.Skill.Tornado _staticInfo = null;

        private Explosion _projectile = null;
        TargetProjectile _activeMoveObject = null;

        bool isActiveProjectile = false;
        ActorBase _target = null;
        int _markingEffectSerial = 0;

        State _currentState = State.Ready;
        float _activeTime = 0.0f;

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            this._staticInfo = ((Common.StaticData.Skill.Tornado)this._intergrateInfo);

            // The explosion child is built once per SetInfo call, and every activation reuses it
            // through Init and Active.
            GameObject explosionObject = new GameObject();
            explosionObject.transform.parent = this.transform;
            explosionObject.transform.localPosition = Vector3.zero;
            this._projectile = explosionObject.AddComponent<Explosion>();
            this._projectile.OnDone += OnDoneExplosion;

            this._projectile.transform.parent = this.transform;
            this._projectile.transform.localPosition = Vector3.zero;

            if (this._staticInfo.ActiveMoveObject != null)
            {
                GameObject moveObject = new GameObject("Projectile");
                moveObject.transform.parent = this.transform;
                // The mover's component type is the runtime type of the static ActiveMoveObject
                // entry; its OnArrived event starts the explosion.
                this._activeMoveObject = Helper.AddComponentByType(moveObject, this._staticInfo.ActiveMoveObject.GetType()) as TargetProjectile;
                _activeMoveObject.Init(this._staticInfo.ActiveMoveObject);
                _activeMoveObject.OnArrived += OnMoverArrive;
            }
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            var activeTimeInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.Attack);
            // Turns the Attack frame into seconds, e.g. 30 frames at 0.02 s fixed step = 0.6
            // s. Find returns null if absent, and this throws.
            _activeTime = activeTimeInfo.FrameCount * Time.fixedDeltaTime;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            // Any results stored before activation are dropped, so a SetSkillResult that arrives
            // before this call is lost.
            this._resultInfos.Clear();

            this._projectile.Init(this._staticInfo.EffectPath?.GetValue());
            this.isActiveProjectile = false;
            this._target = null;
            this._currentState = State.Ready;
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            base.Hit(defender, isBackAttack);
            // Only the first hit while Ready sets the target; base.Hit still runs for every hit.
            if (this._currentState != State.Ready)
                return;
            this._currentState = State.Hit;
            this._target = defender;
            _markingEffectSerial = EffectManager.Instance.Attach(this._target.gameObject, this._staticInfo.MarkingEffectPath?.GetValue());
            EventSystem.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(defender.Serial, this._staticInfo.Id));
        }

        public override void Arrived()
        {
            base.Arrived();

            if (this.IsDoing == false) return;

            // Falls back to the owner only when no hit set a target before arrival.
            if (this._currentState != State.Ready) return;
            this._currentState = State.Hit;
            this._target = this.Owner;
        }

        public override void DoAttackSkillAction()
        {
            CoroutineManager.StartCoroutine(DoAttackSkillActionCoroutine());
        }

        private IEnumerator DoAttackSkillActionCoroutine()
        {
            EffectManager.Instance.Detach(this._markingEffectSerial);
            this._markingEffectSerial = 0;

            var summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);
            // Turns the summoner to face the target over 0.5 s, before the shot animation delay.
            var endRotation = Quaternion.LookRotation(_target.transform.position - summoner.transform.position, Vector3.up);
            summoner.RotateInSeconds(endRotation, 0.5f);

            yield return new WaitForSeconds(this._staticInfo.ShotAction.SkillAtk_Animation_DelayTime);

            base.DoAttackSkillAction();
            EventSystem.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _target.Serial));

            yield return new WaitForSeconds(this._staticInfo.ShotAction.SkillAtk_StartTime);

            if (this._activeMoveObject != null)
            {
                this._activeMoveObject.Active(summoner, this.Owner);
            }
            else
            {
                this.isActiveProjectile = true;
                // The direct explosion is placed at the target's position and lasts AliveTime plus
                // HitTime.
                this._projectile.Active(this.Owner, 0.0f, this._staticInfo.AliveTime + this._staticInfo.HitTime, this._staticInfo.Radius, _target.transform.position, Vector3.zero, false);
            }
        }

        public override void UpdateAction(int frameCount)
        {
            base.UpdateAction(frameCount);
            if (this.IsDoing == false) return;

            // _time grows by render-frame time, while the thresholds are seconds derived from
            // fixed steps.
            this._time += Time.deltaTime;
            if (_activeTime <= _time && this._currentState == State.Hit)
            {
                DoAttackSkillAction();
                this._currentState = State.Active;
            }

            if (this._currentState != State.Active) return;
            // Non-Damage entries are skipped at once. A Damage entry whose time has not come makes
            // the method return, which holds back every later entry. For example, frame 40 with a
            // 0.02 s step waits until _time reaches 0.8 s.
            while (this._index < this._resultInfos.Count)
            {
                Controllers.SkillResultInfo currentInfo = this._resultInfos[this._index];

                if (currentInfo.Param.Key == SkillResultParameterType.Damage)
                {
                    if (this._time < Time.fixedDeltaTime * currentInfo.FrameCount)
                        return;

                    this.DoHitCameraShake();
                    this.Owner.Hit(currentInfo.HitActor, float.Parse(currentInfo.Param.Value), AttackType.Skill, this._staticInfo.HitEffectPath?.GetValue(), this._staticInfo.Id);
                }

                ++this._index;
            }
        }

        public void OnDoneExplosion()
        {
            this.isActiveProjectile = false;
            this.IsDoing = false;
        }

        /// <summary>
        /// The arguments are ignored: the explosion is placed at the owner's position and lasts
        /// AliveTime only.
        /// </summary>
        public void OnMoverArrive(ActorBase target, Vector3 position, float damage)
        {
            this.isActiveProjectile = true;
            this._projectile.Active(Owner, 0.0f, this._staticInfo.AliveTime, _staticInfo.Radius, Owner.transform.position, Vector3.zero, false);
        }

        enum State
        {
            Ready,
            Hit,
            Active
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            // The skill ends at every turn end, whatever its state.
            SkillEnd();
        }
    }
}
