/*
 * Launches pooled projectiles at the hit actors of the Damage entries, after an active time
 * counted in seconds. SetInfo builds the pool and optional launch directions, and SetSkillResult
 * counts the Damage entries and reads the Attack frame. While Ready, UpdateAction sends due
 * marking events and adds up time until the active time is reached. Then it starts the Lunch
 * coroutine, which plays the attack animations and launches projectiles one by one, HitTime apart.
 * OnMissileArrived deals each projectile's damage, and the last expected arrival clears IsDoing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Type = Common.Types;

using Events;
using Effect;
using Common.StaticData.Skill;
using Projectile;
using Common.StaticData;

using Controllers;
using Utility;

namespace Skill
{
    /// <summary>
    /// A chain of missiles: one projectile is launched per Damage result, in order, after the
    /// Attack time. The skill ends when every missile has arrived.
    /// </summary>
    public class ChainFireBall : SkillImpl
    {
        private enum State
        {
            Ready,
            Active,
        }

        /// <summary>
        /// Pool built once in SetInfo and reused on every activation. Lunch takes projectiles from
        /// it in order.
        /// </summary>
        private List<TargetProjectile> _projectiles;
        private List<Actions.Effect.MoveTargetPositionWithMissileInfo> _missile;

        /// <summary>
        /// Arrivals so far, compared with _missileCount to decide when the skill ends.
        /// </summary>
        private int _arrivedCount;
        private Common.StaticData.Skill.ChainFireBall _staticInfo;

        private Actor _summoner;

        private bool _arrive;

        private List<Vector3> _shotDirList;
        private float _activeTime;
        private int _missileCount;

        private Dictionary<int, int> _markingList;
        /// <summary>
        /// Marking entries not yet announced. UpdateAction removes each one after sending it.
        /// </summary>
        private List<SkillResultInfo> _markingInfos;

        private State _currentState;

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _markingList = new Dictionary<int, int>();
            _markingInfos = new List<SkillResultInfo>();
            _staticInfo = _intergrateInfo as global::Common.StaticData.Skill.ChainFireBall;

            _projectiles = new List<TargetProjectile>();

            // With no ActiveMoveObject the pool stays empty, and if there are any result entries
            // Lunch logs an error and stops on its first pass.
            if (_staticInfo.ActiveMoveObject != null)
            {
                global::Common.StaticData.Skill.Projectile.Homing staticHoming = _staticInfo.ActiveMoveObject as global::Common.StaticData.Skill.Projectile.Homing;
                // Launch directions are only built for Homing data. Without them, Lunch shoots
                // along Vector3.back.
                if (staticHoming != null)
                {
                    _shotDirList = new List<Vector3>();
                    for (int i = 0; i < staticHoming.DeployDirs.Count; ++i)
                    {
                        _shotDirList.Add(staticHoming.DeployDirs[i].Convert());
                    }
                }

                // The pool size is fixed by ActiveMoveObject.Count. More Damage results than
                // this stop the launch loop early.
                for (int i = 0; i < _staticInfo.ActiveMoveObject.Count; i++)
                {
                    TargetProjectile projectile = (new GameObject("Projectile_" + i) { transform = { parent = transform } })
                        .AddComponentByType(_staticInfo.ActiveMoveObject.GetType()) as TargetProjectile;
                    projectile.OnArrived += OnMissileArrived;
                    projectile.Init(_staticInfo.ActiveMoveObject);
                    _projectiles.Add(projectile);
                }
            }
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            // This is the number of arrivals OnMissileArrived waits for before it ends the skill.
            _missileCount = _resultInfos.FindAll(e => e.Param.Key == Type.SkillResultParameterType.Damage).Count;

            var activeInfo = _resultInfos.Find(e => e.Param.Key == Type.SkillResultParameterType.Attack);
            if (activeInfo != null)
            {
                // The active frame is converted to seconds, because UpdateAction accumulates _time
                // in seconds. For example, frame 30 with a 0.02 step gives 0.6 s. With no
                // Attack entry, _activeTime keeps its previous value.
                _activeTime = activeInfo.FrameCount * Time.fixedDeltaTime;
            }

            _markingInfos = _resultInfos.FindAll(e => e.Param.Key == Type.SkillResultParameterType.Marking);
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _arrivedCount = 0;
            Owner = owner;
            _summoner = owner.GetActorContainer().GetSummoner(owner.Team);

            for (int i = 0; i < _projectiles.Count; i++)
            {
                _projectiles[i].transform.position = _summoner.transform.position;
            }

            _currentState = State.Ready;
        }

        public override void TurnEnd(Type.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            SkillEnd();
        }

        /// <summary>
        /// Walks every result entry but acts only on Damage entries, so launch order follows the
        /// result list.
        /// </summary>
        private IEnumerator Lunch()
        {
            int missileIndex = 0;
            for (int i = 0; i < _resultInfos.Count; i++)
            {
                // DEBUG : 지금 레벨 판정이 4 판정이없다.
                // 스킬 데이터에서 문제가있어서 임시조치.
                if (missileIndex >= _projectiles.Count)
                {
                    Debug.LogError("Invalid MissileIndex");
                    break;
                }

                SkillResultInfo infos = _resultInfos[i];
                if (infos.Param.Key != Type.SkillResultParameterType.Damage)
                {
                    continue;
                }

                Vector3 dir = Vector3.back;
                // The direction is picked by the entry's position in the whole result list, not by
                // the missile number, and wraps with modulo. For example, three directions and a
                // Damage entry at index 4 give direction 1.
                int dirIndex = i;
                if (_shotDirList != null
                    && _shotDirList.Count > 0)
                {
                    if (dirIndex >= _shotDirList.Count)
                    {
                        dirIndex = dirIndex % _shotDirList.Count;
                    }

                    dir = _shotDirList[dirIndex];
                }

                Actor summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);

                // The block runs for every missile when a chain animation index is set, and only
                // for the first missile when it is -1. Even missile numbers use the summoner
                // attack animation and odd ones the chain animation, so missiles 0, 1 and 2 play
                // summoner, chain and summoner.
                if (_staticInfo.ChainAttackAnimationIndex != -1 ||
                    (_staticInfo.ChainAttackAnimationIndex == -1 &&
                    missileIndex == 0)
                    )
                {
                    // NOTICE : 실제 체인 어텍 애니매이션 스킬 이펙트는 첫번째 애니매이션에서만 재생된다

                    int animationIndex = missileIndex % 2 == 0 ?
                        _staticInfo.SummonerSkillAttackAnimationIndex : _staticInfo.ChainAttackAnimationIndex;

                    summoner.AnimationController.Skill_Attack(animationIndex);

                    SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(_intergrateInfo.ShotAction.SpeechSoundCollection.Get(_summoner.Id));

                    CoroutineManager.StartCoroutine(ShowSpeechBubble());

                    // Missiles that skip this block launch right after the previous HitTime wait,
                    // with no start-time delay.
                    yield return new WaitForSeconds(_staticInfo.ShotAction.SkillAtk_StartTime);

                    CoroutineManager.StartCoroutine(AttachEffect(0f, _intergrateInfo.ShotAction.SkillAtk_Summoner_Effect_Path?.GetValue()));
                }
                _projectiles[missileIndex].Active(_summoner, infos.HitActor, float.Parse(infos.Param.Value), dir);
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, infos.HitActor.Serial));
                ++missileIndex;

                yield return new WaitForSeconds(_staticInfo.HitTime);
            }

            // 모든 발사체가 모두 도달했을 때가 아니라 CTS에 정해진 스킬 종료 프레임이 되었을 때 종료시켜 줍니다.
            while (IsDoing == true)
            {
                yield return null;
            }


            // 과전류가 쇼핑몰씬에서는 동작 하지 않는현상이 있어서 잊지 않고 딜레이를 주도록함.
            yield return new WaitForSeconds(0.4f);
        }

        public override void UpdateAction(int frameCount)
        {
            base.UpdateAction(frameCount);

            // Only the Ready phase is handled here. Once Lunch has started, the state is Active
            // and this returns at once.
            if (_currentState != State.Ready) { return; }

            // There is no increment, because each sent entry is removed and index 0 always holds
            // the next one. Entries must be in frame order, because the first future entry stops
            // the loop.
            for (int i = 0; i < _markingInfos.Count;)
            {
                var info = _markingInfos[i];
                if (info.FrameCount > frameCount)
                {
                    break;
                }

                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(info.HitActor.Serial, _staticInfo.Id));
                _markingInfos.Remove(info);
            }

            // _time grows by one fixed step per call whatever frameCount is. It only lines up with
            // _activeTime, which is frames times the fixed step, when this runs once per fixed
            // update.
            _time += Time.fixedDeltaTime;
            if (_time >= _activeTime)
            {
                foreach (var item in _markingList)
                {
                    SingletonMonoBehaviour<EffectManager>.Instance.Detach(item.Value);
                }
                _markingList.Clear();
                CoroutineManager.StartCoroutine(Lunch());
                _currentState = State.Active;
            }
        }

        /// <summary>
        /// The body is empty, so no base attack action runs through this method. Lunch plays the
        /// animations and effects itself.
        /// </summary>
        public override void DoAttackSkillAction()
        {
        }

        private void OnMissileArrived(ActorBase target, Vector3 position, float damage)
        {
            DoHitCameraShake();

            Owner.Hit(target, damage, Type.AttackType.Skill, _staticInfo.HitEffectPath?.GetValue(), _staticInfo.Id);

            // The prefix increment counts this arrival before the comparison. For example, with
            // three Damage entries the third arrival ends the skill.
            if ((++_arrivedCount) == _missileCount)
            {
                _resultInfos.Clear();
                IsDoing = false;
            }
        }
    }
}
