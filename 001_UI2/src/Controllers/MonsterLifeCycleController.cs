/*
 * Turns monster deaths into damage on their own team's summoner, and tracks dead monsters for
 * capture and revival. An HP drop from above zero to zero or below primes the next missile of a
 * ring-buffer pool at the monster. The monster's OnDead then launches that missile at its summoner
 * carrying ReduceSummonerHpWhenDead, and OnArrived applies the damage. Per-team pending damage
 * lets ProcessDeadMonsterRoutine wait until every launched missile has landed.
 * PickCapsuledMonsters and ReviveCapsuledMonsters move dead monsters into and out of a captured
 * list.
 */
using Actions.Effect;
using Common.Types;
using Common.Utility;
using Cameras;
using Common.StaticInfo;
using Effect;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utility;
using DynamicInfo;
using Events;
using static ActorContainer;
using Common.StaticData;

namespace Controllers
{
    public class MonsterLifeCycleController
    {
        private ActorContainer _actorContainer;
        /// <summary>
        /// Dead monsters already picked up; entries leave on revival or when the container removes
        /// the actor.
        /// </summary>
        private List<Actor> _capturedMonsters = new List<Actor>();
        private static GameObject _parent;
        /// <summary>
        /// Pool sized to the monsters of both teams present at construction; _missileIndex wraps
        /// around it.
        /// </summary>
        private List<MoveTargetWithCurvedMissileInfo> _missiles;
        private int _missileIndex;

        /// <summary>
        /// Damage launched but not yet landed, per team; OnMonsterDead adds to it and OnArrived
        /// subtracts from it.
        /// </summary>
        private Dictionary<TeamType, int> _monsterDeadDamages = new Dictionary<TeamType, int>();
        /// <summary>
        /// Pool slots primed since the last clear, searched when a monster dies.
        /// </summary>
        private List<int> _activeMissileIndex = new List<int>();

        public MonsterLifeCycleController(ActorContainer actorContainer)
        {
            this._actorContainer = actorContainer;
            _monsterDeadDamages.Add(TeamType.Black, 0);
            _monsterDeadDamages.Add(TeamType.White, 0);

            // Hooks monsters already in the container, then any added later.
            _actorContainer.GetMonsters(TeamType.Black).ForEach(OnActorAdded);
            _actorContainer.GetMonsters(TeamType.White).ForEach(OnActorAdded);
            _actorContainer.OnActorAdded += OnActorAdded;
            _actorContainer.OnActorRemoved += OnActorRemoved;

            if (_parent == null)
                _parent = new GameObject("MonsterDeadProjectileParent");

            _missiles = new List<MoveTargetWithCurvedMissileInfo>();
            var witchs = _actorContainer.GetMonsters(TeamType.Black);
            for(int i = 0; i < witchs.Count; ++i)
            {
                var projectile = new MoveTargetWithCurvedMissileInfo(
                    StaticInfoManager.Instance.DirectingInfo.SummonerAttackWhenMonsterDead.Projectile,
                    _parent);
                projectile.OnArrived += OnArrived;
                _missiles.Add(projectile);
            }
            var mushrooms = _actorContainer.GetMonsters(TeamType.White);
            for (int i = 0; i < mushrooms.Count; ++i)
            {
                var projectile = new MoveTargetWithCurvedMissileInfo(
                    StaticInfoManager.Instance.DirectingInfo.SummonerAttackWhenMonsterDead.Projectile,
                    _parent);
                projectile.OnArrived += OnArrived;
                _missiles.Add(projectile);
            }
        }

        public void Update()
        {
            for (int i = 0; i < _missiles.Count; ++i)
            {
                _missiles[i].Update(Time.deltaTime);
            }
        }

        /// <summary>
        /// Summoners are skipped, so only monsters feed death handling.
        /// </summary>
        private void OnActorAdded(Actor addedActor)
        {
            if (!addedActor.IsSummoner)
            {
                addedActor.OnDead += OnMonsterDead;
                addedActor.OnHpChanged += OnMonsterHpChanged;
            }
        }

        private void OnMonsterHpChanged(ActorBase changedActor, int originHp, int delta, Common.Types.ChangeHpReason reason)
        {
            Actor targetMonster = changedActor as Actor;
            if (targetMonster == null)
            {
                return;
            }

            // Only the crossing from positive HP to zero or below primes a missile, so further
            // hits on a dead monster prime none.
            if (originHp > 0 && targetMonster.Hp <= 0)
            {
                this._activeMissileIndex.Add(this._missileIndex);

                this._missiles[this._missileIndex].AttachEffectFirst(targetMonster.gameObject, false,
                    targetMonster.Team == SingletonMonoBehaviour<MyInfo>.Instance.Team
                        ? StaticInfoManager.Instance.DirectingInfo.SummonerAttackWhenMonsterDead
                            .OverrideMyTeamProjectileEffect?.GetValue()
                        : StaticInfoManager.Instance.DirectingInfo.SummonerAttackWhenMonsterDead
                            .OverrideEnemyTeamProjectileEffect?.GetValue());
                this._missileIndex++;
                if (_missileIndex >= this._missiles.Count)
                    this._missileIndex = 0;
            }
        }

        private void OnActorRemoved(Actor removedActor)
        {
            if (this._capturedMonsters.Contains(removedActor))
                this._capturedMonsters.Remove(removedActor);
        }

        private void OnMonsterDead(ActorBase actorBase)
        {
            Actor actor = actorBase as Actor;
            if (actor == null)
            {
                return;
            }

            // Finds the first primed missile whose Owner is this monster's GameObject; if there is
            // none, no damage is launched.
            for (int i = 0; i < this._activeMissileIndex.Count; ++i)
            {
                var missileIndex = this._activeMissileIndex[i];

                if (this._missiles[missileIndex].Owner == actor.gameObject)
                {
                    int damage = 0;
                    // Damage comes from the actor table keyed by id and level, using the Mono
                    // table for Mono actors.
                    if(!actor.Info.IsMono)
                    {
                        damage = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(actor.Id, actor.Level)).ReduceSummonerHpWhenDead;
                    }
                    else
                    {
                        damage = MonoStaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(actor.Id, actor.Level)).ReduceSummonerHpWhenDead;
                    }
                    // Counted as pending before launch so that ProcessDeadMonsterRoutine waits for
                    // it.
                    this._monsterDeadDamages[actor.Team] += damage;
                    // The target is the summoner of the dead monster's own team.
                    this._missiles[missileIndex].Go(
                        actor.gameObject,
                        this._actorContainer.GetSummoner(actor.Team).gameObject,
                        damage,
                        false,
                        0,
                        actor.Team
                        );
                    break;
                }
            }
            
        }

        public IEnumerator ProcessDeadMonsterRoutine(TeamType team)
        {
            // Works on a copy holding only monsters whose HP controller reports that dead
            // processing is needed.
            var deadMonster = new List<Actor>(this._actorContainer.GetMonsters(team));
            deadMonster.RemoveAll(mon => !mon.HpController.NeedProcessDead());

            for (int i = 0; i < deadMonster.Count; ++i)
            {
                deadMonster[i].HpController.ProcessDead();

                // Waits after monster i only if another follows and interval i exists. Three dead
                // monsters with intervals [0.2] wait 0.2 s after the first and not after the
                // second.
                if (i < deadMonster.Count - 1
                    && i < StaticInfoManager.Instance.DirectingInfo.MonsterDeadIntervalTimes.Count)
                {
                    yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.MonsterDeadIntervalTimes[i]);
                }
            }

            // Polls until every missile launched for this team has landed and subtracted its
            // damage.
            while (this._monsterDeadDamages[team] > 0)
            {
                yield return new WaitForSeconds(0.1f);
            }

            // Primed slots are forgotten only when the processed team is the current turn actor's
            // team.
            if (team == this._actorContainer.CurrentTurnActor.Team)
            {
                this._activeMissileIndex.Clear();
            }
        }

        private void OnArrived(GameObject target, float damage)
        {
            // The target must carry an Actor; the hit actor is passed as its own attacker, with
            // the MonsterDied reason.
            Actor hitActor = target.GetComponent<Actor>();
            hitActor.AnimationController.Hit();
            hitActor.ProcessDamage(hitActor, (int)damage, ChangeHpReason.MonsterDied);
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(
                EventAttributeType.OnGotMonsterDeadDamage,
                new OnGotMonsterDeadDamageParam(hitActor.MaxHp, hitActor.Hp, (int)damage));

            // Releasing the pending damage here is what ends the wait loop in
            // ProcessDeadMonsterRoutine.
            this._monsterDeadDamages[hitActor.Team] -= (int)damage;

            CameraShaker.Instance.StartShake(StaticInfoManager.Instance.DirectingInfo.SummonerAttackWhenMonsterDead.CameraShakeId);
            hitActor.Freeze(StaticInfoManager.Instance.DirectingInfo.SummonerAttackWhenMonsterDead.Freeze, hitActor);

            SingletonMonoBehaviour<EffectManager>.Instance.Attach(
                hitActor.gameObject,
                StaticInfoManager.Instance.DirectingInfo.SummonerAttackWhenMonsterDead.HitEffectPath?.GetValue());
        }

        public IEnumerator PickCapsuledMonsters(TeamType currentTurnTeam)
        {
            // Selects dead monsters of the turn team not yet captured. Each is recorded before its
            // capsule routine runs, and the routines run one after another.
            var beCapturedMonsters = _actorContainer.GetMonsters(currentTurnTeam).Where(actor => actor.IsDead && false == this._capturedMonsters.Contains(actor)).ToList();
            var summoner = _actorContainer.GetSummoner(currentTurnTeam);
            for (int i = 0; i < beCapturedMonsters.Count; ++i)
            {
                var monster = beCapturedMonsters[i];
                this._capturedMonsters.Add(monster);

                // Without a summoner, the monster is still recorded but no move routine runs.
                if (summoner != null)
                    yield return CoroutineManager.StartCoroutine(monster.MonsterCapsuleController.MoveToSummonerRoutine(summoner));
            }
        }

        public IEnumerator ReviveCapsuledMonsters(TeamType currentTurnTeam, List<int> notReviveActors)
        {
            var reviveActors = new List<Actor>();
            // The index advances only when nothing is removed. For example, [A, B, C] with A and C
            // on the turn team revives A and C and leaves [B].
            for (int i = 0; i < this._capturedMonsters.Count; )
            {
                // notReviveActors holds serials of monsters that stay captured.
                if (this._capturedMonsters[i].Team == currentTurnTeam && false == notReviveActors.Contains(this._capturedMonsters[i].Serial))
                {
                    reviveActors.Add(this._capturedMonsters[i]);
                    this._capturedMonsters.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            if (reviveActors.Count > 0)
            {
                var summoner = this._actorContainer.GetSummoner(currentTurnTeam);

                // If the summoner or its ReviveController is null, this yields null and the
                // routine ends after one frame.
                yield return summoner?.ReviveController?.ReviveSummonerAnimation(reviveActors);
            }
        }
    }
}
