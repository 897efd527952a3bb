/*
 * Launches curved missiles from the team's summoner at a chosen frame and deals damage as each one
 * arrives. SetInfo creates one missile per curve entry in the static data and subscribes
 * OnArrived. SetSkillResult takes the Attack result out of the list to use its frame as the launch
 * frame, and keeps the Damage results in order. UpdateAction waits in Ready until that frame, then
 * launches the missiles and steps each one on every call. OnArrived counts arrivals, clears
 * IsDoing after all of them, and makes the summoner deal the damage.
 */
using System.Collections.Generic;
using UnityEngine;
using Actions.Effect;
using System;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.Types;
using Controllers;

namespace Skill
{
    public class HomingMissile : SkillImpl
    {
        enum State
        {
            Ready,
            Active
        }        

        private List<Actions.Effect.MoveTargetWithCurvedMissileInfo> _missiles;
        private Common.StaticData.Skill.HomingMissile _staticInfo;
        /// <summary>
        /// Damage results in list order; entry i supplies the target and damage for missile i.
        /// </summary>
        private List<SkillResultInfo> _damageResult = new List<SkillResultInfo>();
        private int _arrivedCount;
        private int _doActionFrame;
        private Actor _summoner;
        private State _currentState;

        public HomingMissile()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _staticInfo = (Common.StaticData.Skill.HomingMissile)_intergrateInfo;
            _missiles = new List<MoveTargetWithCurvedMissileInfo>();

            for (int i = 0; i < _staticInfo.CurvedMissileInfos.Count; i++)
            {
                var info = new MoveTargetWithCurvedMissileInfo(_staticInfo.CurvedMissileInfos[i], ComboActionController.ComboActionCurvedParent);
                info.OnArrived += OnArrived;
                _missiles.Add(info);
            }
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            // With no Attack result the launch frame stays 0, so the missiles go on the first
            // update.
            _doActionFrame = 0;

            var action = _resultInfos.FindIndex((e) =>
            {
                return e.Param.Key == SkillResultParameterType.Attack;
            });

            if (action != -1)
            {
                _doActionFrame = _resultInfos[action].FrameCount;
                // Only the first Attack result is removed and used. For example, a frame of 30
                // launches once frameCount reaches 30.
                _resultInfos.RemoveAt(action);
            }

            _damageResult = _resultInfos.FindAll((e) =>
            {
                return e.Param.Key == SkillResultParameterType.Damage;
            });
        }        

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);
            _arrivedCount = 0;
            
            Owner = owner;
            _summoner = owner.GetActorContainer().GetSummoner(owner.Team);
            // Every activation starts in Ready, so the missiles are launched again by
            // UpdateAction.
            _currentState = State.Ready;
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            this.SkillEnd();
        }

        public override void UpdateAction(int frameCount)
        {
            base.UpdateAction(frameCount);

            if(_currentState == State.Ready)
            {
                if(frameCount >= _doActionFrame)
                {
                    _currentState = State.Active;
                    DoAttackSkillAction();

                    for (int i = 0; i < _missiles.Count; i++)
                    {
                        // Missiles with no matching damage result are sent with GoToOutline
                        // instead of at an actor. For example, three missiles and two damage
                        // results send the third one this way.
                        if (i >= _damageResult.Count)
                        {
                            _missiles[i].GoToOutline(false);
                            continue;
                        }
                        var info = _damageResult[i];
                        // The damage parsed here comes back through OnArrived when the missile
                        // lands.
                        _missiles[i].Go(_summoner.gameObject, info.HitActor.gameObject, float.Parse(info.Param.Value), false, 0, Owner.Team);
                    }
                }
                
            }

            if (_currentState != State.Active)
                return;

            // Motion advances by one fixed time step per UpdateAction call, whatever the real
            // frame time is.
            float deltaTime = Time.fixedDeltaTime;

            for (int i = 0; i < _missiles.Count; i++)
            {
                _missiles[i].Update(deltaTime);
            }            
        }

        private void OnArrived(GameObject target, float damage)
        {
            // Counted before the null checks, so missiles that reach no actor still count toward
            // ending the skill.
            if (++_arrivedCount >= _missiles.Count)
            {
                this.IsDoing = false;
            }

            if (target == null)
                return;

            var actor = target.GetComponent<ActorBase>();
            if (actor == null)
                return;

            DoHitCameraShake();

            // The summoner, not the owner, deals the damage.
            _summoner.Hit(actor, damage, AttackType.Skill, _staticInfo.HitEffectPath?.GetValue(), Id);
        }
    }
}
