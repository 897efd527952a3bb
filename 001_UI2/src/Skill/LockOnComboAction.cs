/*
 * Runs a multi-turn combo skill. A lock-on target arrives in the skill results, and the allied
 * monsters chosen at the end of the enemy turn are buffed at the next allied turn start. Those
 * monsters then keep that target as their combo lock-on while lines are drawn to it. Progress is
 * carried by _currentState (Ready, AddBuff, LockOn, End), which SetSkillResult, TurnEnd and
 * TurnStart advance, while OnCurrentTurnActorChange and Update only touch line renderers during
 * LockOn. Every actor placed in _actors first gets an entry in _targetLineRenderers, so the later
 * dictionary lookups find one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.Types;
using Controllers;
using DG.Tweening;
using Effect;
using Events;
using UnityEngine;

namespace Skill
{
    class LockOnComboAction : SkillImpl
    {
        enum State
        {
            Ready,
            AddBuff,
            LockOn,
            End,
        }

        /// <summary>
        /// Actor taken from the LockOnTarget result; null while Ready and after teardown, which is
        /// why TurnEnd checks it before reading IsDead.
        /// </summary>
        ActorBase _target;
        Common.StaticData.Skill.LockOnComboAction _info;

        /// <summary>
        /// One renderer per monster of the owner's team, kept between casts; entries are added but
        /// not removed here, so a renderer built once is reused by later activations.
        /// </summary>
        Dictionary<Actor, TargetLineRenderer> _targetLineRenderers;
        // Lock on 실행 시에만 갱신 (중간에 시술받는 Actor는 Lock on 대상이 아님) 
        List<Actor> _actors;
        /// <summary>
        /// Serials returned by EffectManager.Attach for the marking and target effects, handed back
        /// to Detach at teardown.
        /// </summary>
        int _markingEffectSerial;
        int _targetEffectSerial;
        float _activeTime;
        /// <summary>
        /// Team whose turn began last, recorded in TurnStart so TurnEnd can tell whose turn is
        /// ending.
        /// </summary>
        TeamType _currentTurnTeam;
        State _currentState;

        public LockOnComboAction()
        {

        }

        /// <summary>
        /// Casts the shared static info to this skill's type and creates the empty collections;
        /// ActiveSkill reads _info.AliveTurn and the dictionary, so this must run first.
        /// </summary>
        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _info = (Common.StaticData.Skill.LockOnComboAction)_intergrateInfo;
            _targetLineRenderers = new Dictionary<Actor, TargetLineRenderer>();
            _actors = new List<Actor>();
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            // Results are only read while Ready; in any other state a call changes nothing but
            // IsDoing.
            if (_currentState == State.Ready)
            {
                // Find returns the first entry with the LockOnTarget key, or null when there is
                // none.
                var targetSkillResult = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.LockOnTarget);

                _target = targetSkillResult == null
                    ? null
                    : targetSkillResult.HitActor;

                // No LockOnTarget result means no target, so the skill goes straight to End and
                // is torn down at the next TurnEnd.
                if (_target == null)
                {
                    _currentState = State.End;
                }
                else
                {
                    // The marking delay comes from the directing info of the owner team's
                    // summoner, looked up by its Id, so the marking appears after the summoner's
                    // shot delay while the target effect attaches at once.
                    var info = Common.StaticInfo.StaticInfoManager.Instance.SummonerDirectingInfos[Owner.GetActorContainer().GetSummoner(Owner.Team).Id];
                    CoroutineManager.StartCoroutine(ShowSkillMarking(info.Shot.Skill.Shot_DelayTime));

                    _targetEffectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(_target.gameObject, _info.TargetEffectPath?.GetValue());
                    _currentState = State.AddBuff;
                }
            }

            // Every call clears IsDoing, whatever the state, so the action ends as soon as results
            // are applied.
            IsDoing = false;
        }

        /// <summary>
        /// Starts a cast: subscribes to turn-actor changes (unsubscribed again at teardown in
        /// TurnEnd), resets the turn counter from AliveTurn and forgets the previous cast's actors.
        /// </summary>
        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            Owner.GetActorContainer().OnCurrentTurnActorChange += OnCurrentTurnActorChange;
            
            _remainTurn = _info.AliveTurn;
            _actors.Clear();
            // Renderers are built here only when the dictionary is empty; monsters that join the
            // team later get one when they are chosen as actors.
            if (_targetLineRenderers.Count == 0)
            {
                var monsters = Owner.GetActorContainer().GetMonsters(Owner.Team);
                for (var i = 0; i < monsters.Count; i++)
                {
                    var renderer = new TargetLineRenderer();
                    renderer.Init(gameObject);
                    _targetLineRenderers.Add(monsters[i], renderer);
                }
            }
            DoAttackSkillAction();
        }

        /// <summary>
        /// Coroutine that waits delay seconds, then attaches the marking effect to the target and
        /// broadcasts OnShowSkillMarking with the target serial and skill id.
        /// </summary>
        private IEnumerator ShowSkillMarking(float delay)
        {
            yield return new WaitForSeconds(delay);

            _markingEffectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(_target.gameObject, _info.MarkingEffectPath?.GetValue());
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(_target.Serial, _info.Id));
        }

        /// <summary>
        /// Moves the line as the turn passes between allied actors during LockOn: the actor whose
        /// turn ended shows its line again, and the actor now acting hides it. Actors outside
        /// _actors are skipped, which also keeps the renderer lookups from missing.
        /// </summary>
        void OnCurrentTurnActorChange(Actor prev, Actor current)
        {
            if (current.Team != Owner.Team)
            {
                return;
            }

            if(_currentState != State.LockOn)
            {
                return;
            }

            if (_actors.Contains(prev))
            {
                _targetLineRenderers[prev].Active(prev, _target);
            }

            if (_actors.Contains(current))
            {
                _targetLineRenderers[current].Stop();
            }
        }

        public override void Arrived()
        {
            base.Arrived();
        }

        public override void TurnStart(TeamType currentTurnTeam)
        {
            base.TurnStart(currentTurnTeam);

            // Recorded before the team check, so TurnEnd also knows when an enemy turn is ending.
            _currentTurnTeam = currentTurnTeam;

            // 아군 턴에만 연산 수행.
            if (currentTurnTeam != Owner.Team)
            {
                return;
            }

            // The buff step runs once, on the first allied turn after the actors were chosen; an
            // actor that died or stopped qualifying since then is skipped, using the same tests as
            // the selection.
            if (_currentState == State.AddBuff)
            {
                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _target.Serial));
                for (var i = 0; i < _actors.Count; i++)
                {
                    var actor = _actors[i];
                    if (actor.IsDead || !actor.CanLockOnComboAction())
                    {
                        continue;
                    }

                    if (!_info.ApplyComboActionTypes.Contains(actor.GetComboActionType()))
                    {
                        continue;
                    }

                    actor.AddBuff(_info.BuffId, _level);
                }
                // Falls straight into the LockOn block below in the same call, so the lines appear
                // on the same turn the buff is given.
                _currentState = State.LockOn;
            }

            if (_currentState == State.LockOn)
            {
                // A dead target moves the state to End; TurnEnd then tears the skill down.
                if (_target.IsDead)
                {
                    _currentState = State.End;
                }
                else
                {
                    // 특정 조건 내 액터에게 Lock on, renderer 생성 
                    for (var i = 0; i < _actors.Count; i++)
                    {
                        var actor = _actors[i];

                        // 나 자신을 포함한 모든 actor에게 Lock on target 을 설정 
                        actor.SetComboActionLockOnTarget(_target);
                        // The actor now acting gets no line; OnCurrentTurnActorChange switches
                        // lines on and off as the turn actor changes.
                        if (actor != Owner.GetActorContainer().CurrentTurnActor)
                        {
                            _targetLineRenderers[actor].Active(actor, _target);
                        }
                    }
                }
            }
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            // While locked on, lines are hidden at every turn end and shown again at the next
            // allied TurnStart.
            if (_currentState == State.LockOn)
            {
                for (var i = 0; i < _actors.Count; i++)
                {
                    var actor = _actors[i];
                    _targetLineRenderers[actor].Stop();
                }
            }

            // 적의 턴이 끝나면 lock on 대상 액터를 결정한다. 
            if (_currentTurnTeam != Owner.Team
                && _currentState == State.AddBuff)
            {
                // Each chosen monster must have a renderer before it enters _actors, because
                // TurnStart, TurnEnd, OnCurrentTurnActorChange and Update index the dictionary by
                // actor.
                var monsters = Owner.GetActorContainer().GetMonsters(Owner.Team);

                for (var i = 0; i < monsters.Count; i++)
                {
                    var monster = monsters[i];
                    if (monster.IsDead || !monster.CanLockOnComboAction())
                    {
                        continue;
                    }

                    if (!_info.ApplyComboActionTypes.Contains(monster.GetComboActionType()))
                    {
                        continue;
                    }
                    if (!_targetLineRenderers.ContainsKey(monster))
                    {
                        var renderer = new TargetLineRenderer();
                        renderer.Init(gameObject);
                        _targetLineRenderers.Add(monster, renderer);
                    }
                    _actors.Add(monster);
                }
            }

            // Teardown when the state is End, the turns have run out or the target died; the null
            // check keeps the IsDead test off a missing target. Returning to Ready lets a later
            // SetSkillResult take a new target, and _actors keeps its entries until the next
            // ActiveSkill clears them.
            if (_currentState == State.End || _remainTurn <= 0 || (_target != null && _target.IsDead))
            {
                _currentState = State.Ready;
                _target = null;
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Detach(_targetEffectSerial);
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Detach(_markingEffectSerial);
                for (var i = 0; i < _actors.Count; i++)
                {
                    var actor = _actors[i];
                    // Clears the lock-on target that TurnStart set on each actor.
                    actor.SetComboActionLockOnTarget(null);
                }
                Owner.GetActorContainer().OnCurrentTurnActorChange -= OnCurrentTurnActorChange;
                SkillEnd();
            }
        }

        /// <summary>
        /// Per-frame refresh while locked on: a dead actor's line is stopped, and then every
        /// renderer, stopped or not, still gets its Update call.
        /// </summary>
        void Update()
        {
            // level 4 target lock on component update 
            if (_currentState == State.LockOn)
            {
                for (var i = 0; i < _actors.Count; i++)
                {
                    var actor = _actors[i];
                    if (actor.IsDead)
                    {
                        _targetLineRenderers[actor].Stop();
                    }
                    _targetLineRenderers[actor].Update();
                }
            }
        }
    }
}
