/*
 * A trap skill that stays alive for AliveTurn turns and fires homing projectiles from the summoner
 * during interval actions. SetInfo builds a pool of five projectile children under this object and
 * subscribes to their arrivals; when the move data is Homing it also stores the deploy directions.
 * DoIntervalAction launches one projectile per result through DelayedLunch and then waits until
 * OnMissileArrived has counted one arrival per result, which applies the hits and ends the skill.
 * TurnEnd drops pending results and ends the skill once the countdown is spent.
 */
namespace Skill
{
    using System.Collections;
    using System.Collections.Generic;
    using Common.StaticData.Skill;
    using Common.StaticData.Skill.Projectile;
    using Common.Types;
    using Controllers;
    using DynamicInfo;
    using Effect;
    using Events;
    using Projectile;
    using UnityEngine;

    internal class SummonerCounterTrap : SkillImpl
    {
        /// <summary>
        /// Filled once in SetInfo; DelayedLunch pairs projectile i with result i.
        /// </summary>
        List<TargetProjectile> _missiles = null;
        Common.StaticData.Skill.SummonerCounterTrap _staticInfo = null;
        Actor _summoner = null;
        /// <summary>
        /// Set only for Homing move data; when it is absent, every launch uses Vector3.back.
        /// </summary>
        List<Vector3> _shotDirList = null;

        /// <summary>
        /// Polled by DoIntervalAction. The last arrival sets it, and so does a volley with too many
        /// results.
        /// </summary>
        bool _isIntervalActionDone = false;
        /// <summary>
        /// Hits counted in the current volley; it is compared with the result count to detect the
        /// last arrival.
        /// </summary>
        int _arrivedCount = 0;
        int _projectTileCount = 0;

        public SummonerCounterTrap()
        {
        }

        void Start()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _staticInfo = (Common.StaticData.Skill.SummonerCounterTrap)_intergrateInfo;

            _missiles = new System.Collections.Generic.List<Projectile.TargetProjectile>();

            if (_staticInfo.ActiveMoveObject != null)
            {
                if (_staticInfo.ActiveMoveObject is Homing homing)
                {
                    _shotDirList = new List<Vector3>();
                    
                    for (int j = 0; j < homing.DeployDirs.Count; j++)
                    {
                        _shotDirList.Add(homing.DeployDirs[j].Convert());
                    }
                }

                // Exactly five projectiles are built, which caps a volley at five results.
                for (int i = 0; i < 5; i++)
                {
                    // Each child GameObject is named by its index and receives a component of the
                    // same runtime type as the static move object, which is then initialised from
                    // that data.
                    var movableObejct = Helper.AddComponentByType(new GameObject("Projectile_" + i) { transform = { parent = transform } }, _staticInfo.ActiveMoveObject.GetType());
                    movableObejct.OnArrived += OnMissileArrived;
                    movableObejct.Init(_staticInfo.ActiveMoveObject);
                    _missiles.Add(movableObejct);
                }
            }
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            // Results only prime the trap: IsDoing is dropped right after the base raises it,
            // because the work runs in DoIntervalAction and not in per-frame updates.
            IsDoing = false;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _arrivedCount = 0;
            _projectTileCount = 0;
            // The countdown restarts from AliveTurn at every activation.
            _remainTurn = _staticInfo.AliveTurn;
            _summoner = owner.GetActorContainer().GetSummoner(owner.Team);

            // Each pooled projectile is placed at the summoner so every launch starts from there.
            for (int i = 0; i < _missiles.Count; i++)
            {
                _missiles[i].transform.position = _summoner.transform.position;
            }

            DoAttackSkillAction();
            Debug.Log($"CounterAction ActiveSkill : Owner Serial : {Owner.Serial}");
        }

        /// <summary>
        /// Waits SkillAtk_StartTime, then activates projectile i toward result i's actor with
        /// Param.Value parsed as a float, waiting the move object's Interval between launches.
        /// </summary>
        IEnumerator DelayedLunch()
        {
            yield return new WaitForSeconds(_staticInfo.ShotAction.SkillAtk_StartTime);
            Vector3 dir = Vector3.back;

            if (_resultInfos.Count <= _missiles.Count)
            {
                for (int i = 0; i < _resultInfos.Count; i++)
                {
                    var dirIndex = i;

                    if (_shotDirList != null && _shotDirList.Count > 0)
                    {
                        // Directions wrap around: with three deploy directions, the fourth and
                        // fifth results reuse the first and second.
                        if (dirIndex >= _shotDirList.Count)
                        {
                            dirIndex %= _shotDirList.Count;
                        }

                        dir = _shotDirList[dirIndex];
                    }

                    _missiles[i].Active(_summoner, _resultInfos[i].HitActor, float.Parse(_resultInfos[i].Param.Value), dir);

                    yield return new WaitForSeconds(_staticInfo.ActiveMoveObject.Interval);
                }
            }
            else
            {
                // With more results than projectiles nothing is launched, and the flag is set so
                // the polling loop in DoIntervalAction can finish.
                Debug.Log($"Counter Action. Too Many DamageInfo Count : {_resultInfos.Count}");
                _isIntervalActionDone = true;
            }

            yield return null;
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            Debug.Log($"CounterAction TurnEnd : Owner Serial : {Owner.Serial}");
            base.TurnEnd(currentTurnTeam);
            // Results are cleared at every turn end, so any not played by an interval action are
            // dropped.
            _resultInfos.Clear();

            if (_remainTurn <= 0)
            {
                if (_activeSummonerEffectSerial != 0)
                {
                    EffectManager.Instance.Detach(_activeSummonerEffectSerial);
                }

                SkillEnd();
                Debug.Log("CounterAction SkillEnd");
            }
        }

        public override void Arrived()
        {
            base.Arrived();
            IsDoing = false;
        }

        /// <summary>
        /// Each arrival shakes the camera and has the summoner hit the target with the carried
        /// damage and the skill's hit effect. Example: with three results, the third arrival resets
        /// both counters, clears the results, releases the wait in DoIntervalAction and ends the
        /// skill.
        /// </summary>
        void OnMissileArrived(ActorBase target, Vector3 position, float damage)
        {
            Debug.Log("CounterAction OnMissileArrived");
            DoHitCameraShake();
            _summoner.Hit(target, damage, AttackType.Skill, _staticInfo.HitEffectPath?.GetValue(), _staticInfo.Id);
            _arrivedCount += 1;

            if (_arrivedCount == _resultInfos.Count)
            {
                Debug.Log("CounterAction OnMissileArrived AllDone");
                _arrivedCount = 0;
                _projectTileCount = 0;
                _resultInfos.Clear();
                _isIntervalActionDone = true;
                SkillEnd();
            }
        }

        public override IEnumerator DoIntervalAction()
        {
            // When there are no results, the wait loop below exits at once. Otherwise it polls
            // every 0.1 seconds until the last projectile's arrival, or a launch that fires nothing, sets the flag.
            _isIntervalActionDone = true;

            if (_resultInfos.Count != 0)
            {
                // The trigger is announced with the owner's team and skill id before the attack
                // action plays.
                EventSystem.Instance.SendMessage(EventAttributeType.OnTrapSkillActivate, new OnTrapSkillActivateParam(Owner.Team, Id));
                _isIntervalActionDone = false;
                DoAttackSkillAction();
                // This waits only until every launch has been issued; the loop below waits for the
                // arrivals.
                yield return CoroutineManager.StartCoroutine(DelayedLunch());
            }

            while (!_isIntervalActionDone)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
