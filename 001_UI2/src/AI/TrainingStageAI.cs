/*
 * Runs a computer-controlled team's turn in a training stage. When that team's turn starts and is
 * not skipped, the skill behaviour runs first, and then the shot behaviour gets a ranked list of
 * shot candidates. For each living, shotable monster, a guide line is traced in many test
 * directions, and the actors each line touches are collected in order. Each touched list is cut
 * where a heavy or sling shooter would stop, then scored for ally combo triggers, enemy hits and
 * lock-on follow-ups. If no enemy summoner is found, every direction scores zero.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AI.Behaviour;
using Common;
using Common.StaticData;
using Common.StaticData.ComboAction;
using Common.StaticInfo;
using DynamicInfo;
using Http;
using UnityEngine;

#endregion

namespace AI
{
    public class TrainingStageAI : AbstractAI
    {
        /// <summary>
        /// Both behaviours stay null until Init runs; a turn started before that would dereference
        /// them.
        /// </summary>
        private ShotBehaviour _shotBehaviour;
        private SkillBehaviour _skillBehaviour;

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void Init()
        {
            base.Init();
            // These are built after base.Init, so they receive the handler, container and team as
            // base initialization leaves them.
            _shotBehaviour = new ShotBehaviour(aiHandler, actorContainer);
            _skillBehaviour = new SkillBehaviour(aiHandler, actorContainer, team);
        }

        public override void OnChangeTurn(Common.Types.TeamType currentTeam, bool turnSkipped)
        {
            base.OnChangeTurn(currentTeam, turnSkipped);

            // Only this AI's own, unskipped turn starts the sequence; every other call just gets
            // the base handling.
            if (team != currentTeam || turnSkipped)
            {
                return;
            }

            CoroutineManager.StartCoroutine(TurnStartProcess());
        }

        /// <summary>
        /// The skill coroutine is waited on fully. CalculateShotInfo is only evaluated when the
        /// second yield is reached, so scoring sees the board as the skills left it.
        /// </summary>
        private IEnumerator TurnStartProcess()
        {
            // 스킬행동
            yield return CoroutineManager.StartCoroutine(_skillBehaviour.Do());

            // 슛행동
            yield return CoroutineManager.StartCoroutine(_shotBehaviour.Do(CalculateShotInfo()));
        }

        /// <summary>
        /// Returns every (owner, point, direction) candidate with the highest point first, or an
        /// empty list when no living shotable monster exists.
        /// </summary>
        private List<Tuple<Actor, int, Vector3>> CalculateShotInfo()
        {
            var shotableMonsters = new List<Actor>(actorContainer.GetMonsters(team)
                .FindAll(mon => !mon.IsDead && mon.IsShotable == true));

            if (shotableMonsters.Count == 0)
            {
                return new List<Tuple<Actor, int, Vector3>>();
            }

            var shotPointDatas = new List<ShotPointData>();

            for (int i = 0; i < shotableMonsters.Count; i++)
            {
                var shotOwner = shotableMonsters[i];
                shotPointDatas.Add(CalculateShotPoints(shotOwner));
            }

            // ShotPoint 정렬
            var shotInfo = new List<Tuple<Actor, int, Vector3>>();
            // Flattens each owner's directions into one list. For example, an owner on a
            // four-monster team has 3 aimed plus 36 sweep directions, so two such owners give 78
            // candidates.
            shotInfo.AddRange(
                shotPointDatas.SelectMany(pointData => pointData.DirectionPoints,
                    (pointData, directionData) =>
                        Tuple.Create(pointData.ShotOwner, directionData.Item1, directionData.Item2)));

            // Shuffling before the descending sort keeps candidates with equal points from always
            // coming out in owner and angle order.
            shotInfo.Shuffle();
            shotInfo.Sort((a, b) =>
            {
                if (a.Item2 > b.Item2)
                {
                    return -1;
                }

                return 1;
            });

            return shotInfo;
        }

        private ShotPointData CalculateShotPoints(Actor shotOwner)
        {
            if (shotOwner == null)
            {
                return null;
            }
            
            var shotPointData = new ShotPointData();
            shotPointData.ShotOwner = shotOwner;

            // Aimed directions point toward each other monster returned for the owner's own team,
            // with the owner itself removed.
            List<Actor> enemyMonsters =
                new List<Actor>(actorContainer.GetMonsters(shotOwner.Team));
            enemyMonsters.Remove(shotOwner);

            var touchedActorDatas = new List<Tuple<Vector3, List<ActorBase>>>();
            // Each call appends a new entry, and the callback writes into the last entry. This
            // relies on all touches for a direction being reported before the next direction is
            // added, and touches are stored in the order they are reported.
            System.Action<Vector3> touchActorAction = dir =>
            {
                touchedActorDatas.Add(new Tuple<Vector3, List<ActorBase>>(dir, new List<ActorBase>()));

                ArenaHelper.GetGuideLinePositions(shotOwner, dir, 5,
                    StaticInfoManager.Instance.ArrowInfo.GuideLine.WallBoundCount, 3,
                    touchMon =>
                    {
                        touchedActorDatas[touchedActorDatas.Count - 1].Item2.Add(touchMon);
                    });
            };

            for (int i = 0; i < enemyMonsters.Count; ++i)
            {
                var targetMon = enemyMonsters[i];
                Vector3 dir = (targetMon.transform.position - shotOwner.transform.position).normalized;
                touchActorAction(dir);
            }

            // Adds 36 sweep directions, 10 degrees apart around the vertical axis, which together
            // cover the full circle starting from Vector3.forward.
            for (int i = 0; i < 36; i++)
            {
                Vector3 dir = (Quaternion.Euler(0, 10f * i, 0) * Vector3.forward).normalized;
                touchActorAction(dir);
            }

            for (int i = 0; i < touchedActorDatas.Count; i++)
            {
                int point = GetDirectionPoint(shotOwner, touchedActorDatas[i].Item1, touchedActorDatas[i].Item2);
                shotPointData.DirectionPoints.Add(Tuple.Create(point, touchedActorDatas[i].Item1));
            }

            return shotPointData;
        }

        /// <summary>
        /// Sums touch points and lock-on points for one direction. The trimming step edits
        /// touchedActors in place, so both scorers see the shortened list.
        /// </summary>
        private int GetDirectionPoint(Actor shotOwner, Vector3 direction, List<ActorBase> touchedActors)
        {
            int point = 0;
            Actor enemySummoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if (enemySummoner == null)
            {
                return point;
            }

            // 발사주체 멈추는 타겟들을 체크한다. (탄성 오브젝트들)
            RemoveTouchActorsAfterStop(shotOwner, touchedActors);

            // 대상이 누구냐
            // 아군이든 상대든 누구냐
            // 및 스킬 체크
            point += GetTouchActorPoint(shotOwner, touchedActors);

            // 락온 체크
            point += GetLockOnSuccessPoint(shotOwner, touchedActors);

            return point;
        }

        /// <summary>
        /// Applies only to shooters with a nonzero SlingActionInfoId or Large/Extra_Large size, and
        /// cuts the list just after the first actor not on this AI's team. For example, [ally A,
        /// enemy B, ally C, enemy D] becomes [A, B]. A list with no such actor, or with it last, is
        /// unchanged.
        /// </summary>
        private void RemoveTouchActorsAfterStop(Actor shotOwner, List<ActorBase> touchedActors)
        {
            Common.Types.SizeType mySize = shotOwner.Info.ActorInfo.PusingInfo.SizeType;

            if (shotOwner.Info.ActorInfo.SlingActionInfoId == 0 && mySize != Common.Types.SizeType.Large && mySize != Common.Types.SizeType.Extra_Large)
            {
                return;
            }

            ActorBase stopAfterTarget = touchedActors.Find(actor => actor.Team != team);
            if (stopAfterTarget == null)
            {
                return;
            }

            int startIdx = touchedActors.IndexOf(stopAfterTarget);
            if (startIdx == touchedActors.Count - 1)
            {
                return;
            }

            touchedActors.RemoveRange(startIdx + 1, touchedActors.Count - startIdx - 1);
        }

        /// <summary>
        /// Enemy scoring depends on SummonerFaintTurn. Above 0, only a touch on the summoner
        /// scores, giving 6. Otherwise only non-summoner enemies score, giving 3 plus 2 at 40%
        /// health or less. Enemy touches are not de-duplicated. For example, two enemy monsters,
        /// one at 30%, give 3 + 3 + 2 = 8.
        /// </summary>
        private int GetTouchActorPoint(Actor shotOwner, List<ActorBase> touchedActors)
        {
            Common.Types.TeamType myTeam = shotOwner.Team;
            Actor enemySummoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if (enemySummoner == null)
            {
                return 0;
            }

            int point = 0;
            List<Actor> activatedMonsters = new List<Actor>();
            for (int i = 0; i < touchedActors.Count; ++i)
            {
                // Touched objects that are not Actors add nothing.
                Actor touchedActor = touchedActors[i] as Actor;
                if (touchedActor == null)
                {
                    continue;
                }

                if (touchedActor.Team == myTeam)
                {
                    // Each ally's combo points count once per direction, tracked through
                    // activatedMonsters, however often that ally is touched.
                    if (touchedActor.CanComboAction && !activatedMonsters.Contains(touchedActor))
                    {
                        // 아군 콤보 액션들이면 좋음.
                        point += GetComboActivatePoint(touchedActor);
                        activatedMonsters.Add(touchedActor);
                    }
                }
                else
                {
                    // 소환사에 닿은 경우
                    if (enemySummoner.SummonerFaintTurn > 0 && touchedActor.IsSummoner)
                    {
                        point += 6;
                        continue;
                    }
                    // 상대팀 닿았으면 좋음.
                    else if (enemySummoner.SummonerFaintTurn <= 0 && !touchedActor.IsSummoner)
                    {
                        point += 3;
                        // 몸이 약하면 좀더 좋다.
                        float touchedActorHp = touchedActor.Hp / touchedActor.MaxHp;

                        if (touchedActorHp <= 0.4f)
                        {
                            point += 2;
                        }
                    }
                }
            }

            return point;
        }

        /// <summary>
        /// Ranged combo types give 10. Melee types give 15 if any living actor of the opposing team
        /// stands within 10 units; the break stops after the first such actor. Any other type, or
        /// no usable combo, gives 0.
        /// </summary>
        private int GetComboActivatePoint(Actor activatedMonster)
        {
            int point = 0;

            if (!activatedMonster.CanComboAction)
            {
                return point;
            }

            ComboActionInfo info = activatedMonster.Info.ComboActionInfo;
            if (info == null)
            {
                return point;
            }

            // 원거리 공격들이 더 점수가 높다.
            if (info is HomingMissile || info is LockOnLaser || info is LockOnMissile
                || info is LockOnRush || info is SlingMissile || info is Missile
                || info is Laser || info is Grab)
            {
                point += 10;
            }

            // 근접 공격들
            if (info is Bomb || info is NearLaser || info is NearMissile || info is NearRush
                || info is Slash || info is Rush || info is ChainSlash)
            {
                var enemys = new List<ActorBase>(actorContainer.GetActors(Types.Helper.GetEnemyTeam(team)));

                for (int j = 0; j < enemys.Count; ++j)
                {
                    ActorBase enemy = enemys[j];
                    if (enemy.IsDead)
                    {
                        continue;
                    }

                    float distance = (enemys[j].transform.position - activatedMonster.transform.position).magnitude;
                    if (distance <= 10f)
                    {
                        point += 15;
                        break;
                    }
                }
            }
            return point;
        }

        /// <summary>
        /// Adds 15 for each distinct ally with a usable LockOnMissile combo that is followed in
        /// touch order by a valid enemy target, using the same faint rule as GetTouchActorPoint.
        /// For example, [ally L, enemy monster E] scores 15 here, plus 10 and 3 from
        /// GetTouchActorPoint.
        /// </summary>
        private int GetLockOnSuccessPoint(Actor shotOwner, List<ActorBase> touchedActors)
        {
            Common.Types.TeamType myTeam = shotOwner.Team;
            int point = 0;
            Actor enemySummoner = actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
            if (enemySummoner == null)
            {
                return 0;
            }

            // 내팀으로 터치한 몬스터 중에 락온 콤보 액션을 발동시킬 수 있는 경우 받은 배열에서 해당 후보를 찾는다.
            List<ActorBase> lockOnCandidates = touchedActors.FindAll(actorBase =>
            {
                Actor actor = actorBase as Actor;
                if (actor == null)
                {
                    return false;
                }

                return actor.Team == myTeam && actor.CanComboAction &&
                       actor.Info.ComboActionInfo is LockOnMissile;
            });

            // Distinct keeps one entry per ally, so an ally touched twice is scored once.
            lockOnCandidates = lockOnCandidates.Distinct().ToList();
            for (int i = 0; i < lockOnCandidates.Count; i++)
            {
                Actor activateLockOnActor = lockOnCandidates[i] as Actor;
                if (activateLockOnActor == null)
                {
                    continue;
                }

                // Positions come from IndexOf, meaning each actor's first touch. A target first
                // touched before the ally does not count, even if it is touched again afterwards.
                int lockOnIndex = touchedActors.IndexOf(activateLockOnActor);
                // 이 대상보다 배열 위치가 더 후방에 있으면서, 적한테 부딪힌 상대가 있는지 찾는다.
                // 없는 경우는 이것이 가능하지 아니하다.
                ActorBase lockOnTarget = touchedActors.Find(actor =>
                {
                    // 락온 몬스터보다 먼저 부딪혔으면 제외
                    if (touchedActors.IndexOf(actor) <= lockOnIndex)
                    {
                        return false;
                    }

                    // 상대방이 소환사
                    if (enemySummoner.SummonerFaintTurn > 0 && actor == enemySummoner)
                    {
                        return true;
                    }
                    // 일반 몬스터
                    else if (enemySummoner.SummonerFaintTurn <= 0 && actor.Team != myTeam &&
                             actor is Actor && !((Actor) actor).IsSummoner)
                    {
                        return true;
                    }

                    return false;
                });

                if (lockOnTarget != null)
                {
                    point += 15;
                }
            }

            return point;
        }
    }
}
