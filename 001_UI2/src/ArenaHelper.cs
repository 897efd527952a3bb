/*
 * Static helper that runs against the arena, actor container and skill activator stored by Init,
 * which must be called before any other member, and cleared by Release. It chooses auto-play shot
 * directions, picks a point where the player may start a drag, and checks skill and actor
 * ownership. GetComboActivatableDirection traces many candidate directions through
 * GetGuideLinePositions, which sphere-casts a bouncing path and reports every actor touched along
 * it. A selector such as GetBestShotDirection then scores each direction by the actors it touches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DynamicInfo;
using Effect;
using System;
using Common.Types;
using Common.StaticInfo;
using Controllers;
using Common.StaticData;
using Common.StaticData.ComboAction;
using Common;
using Utility;

public static class ArenaHelper
{
    #region Variable
    /// <summary>
    /// Shared by all callers; Init sets these fields and Release nulls them, so calls made after
    /// Release hit null references.
    /// </summary>
    public static ArenaEntity _arenaEntity;
    private static ActorContainer _actorContainer;
    private static SkillActivator _skillActivator;
    #endregion

    #region Function: Init, Release
    public static void Init(ArenaEntity arenaEntity, ActorContainer actorContainer, SkillActivator skillActivator)
    {
        _arenaEntity = arenaEntity;
        _actorContainer = actorContainer;
        _skillActivator = skillActivator;
    }
    #endregion

    #region Function
    public static void Release()
    {
        _arenaEntity = null;
        _actorContainer = null;
        _skillActivator = null;
    }
    #endregion

    #region Auto Play
    public delegate Vector3 DirectionSelector(Actor shotOwner, List<Tuple<Vector3, List<ActorBase>>> directionData);

    /// <summary>
    /// Builds one candidate per actor that GetMonsters returns for the owner's team, excluding the
    /// owner, aimed from the owner toward that actor, plus 36 fixed directions 10 degrees apart
    /// around the Y axis. Each candidate is traced with the given bounce limits, and the touched
    /// Actors are recorded in hit order before selectorFunc picks the final direction. Returns zero
    /// when shotOwner is null.
    /// </summary>
    public static Vector3 GetComboActivatableDirection(Actor shotOwner, DirectionSelector selectorFunc, int monsterBoundCount, int wallBoundCount, int maxBoundCount)
    {
        if (shotOwner == null)
            return Vector3.zero;

        List<Actor> monsterList = new List<Actor>(_actorContainer.GetMonsters(shotOwner.Team));
        monsterList.Remove(shotOwner);

        List<Vector3> directions = new List<Vector3>();
        List<Actor> actors = new List<Actor>();
        List<Tuple<Vector3, List<ActorBase>>> directionData = new List<Tuple<Vector3, List<ActorBase>>>();

        // Adds the entry before tracing because the touch callback appends to the last element of
        // directionData.
        Action<Vector3> func = dir =>
        {
            directionData.Add(new Tuple<Vector3, List<ActorBase>>(dir, new List<ActorBase>()));

            GetGuideLinePositions(shotOwner, dir, monsterBoundCount, wallBoundCount, maxBoundCount, (touchMon) =>
            {
                var actor = touchMon as Actor;
                if (actor != null)
                    directionData[directionData.Count - 1].Item2.Add(touchMon);

            });
        };

        for (int i = 0; i < monsterList.Count; i++)
        {
            Actor monster = monsterList[i];
            Vector3 direccion = (monster.transform.position - shotOwner.transform.position).normalized;

            func.Invoke(direccion);
        }


        // Covers the full circle: i = 0..35 gives yaw angles 0, 10, ... 350 degrees.
        for (int i = 0; i < 36; i++)
        {
            Vector3 direccion = (Quaternion.Euler(0.0f, 10 * i, 0.0f) * Vector3.forward).normalized;

            func.Invoke(direccion);
        }

        return selectorFunc.Invoke(shotOwner, directionData);
    }

    // directionData의 Tuple<방향, 해당 방향 타격된 몬스터 리스트>
    public static Vector3 GetBestShotDirection(Actor shotOwner, List<Tuple<Vector3, List<ActorBase>>> directionData)
    {
        Actor enemySummoner = _actorContainer.GetSummoner(MyInfo.Instance.GetEnemyTeamType());
        if (enemySummoner == null)
            return Vector3.zero;

        TeamType myTeam = shotOwner.Team;

        List<Tuple<Vector3, int>> score = new List<Tuple<Vector3, int>>();
        for (int i = 0; i < directionData.Count; i++)
        {
            var data = directionData[i];

            int dirScore = 0;
            foreach (ActorBase actorBase in data.Item2)
            {
                Actor actor = actorBase as Actor;
                if (actor == null)
                    continue;

                // 공격형 유닛거나 
                if (actor.Team == myTeam)
                {
                    if (actor.CanComboAction == true)
                        dirScore += 10;
                }

                // 적군 정령 쓰러짐
                else if (enemySummoner.SummonerFaintTurn > 0 && actor.IsSummoner)
                {
                    dirScore += 6;
                }

                // 적군 일반 몹
                else if(enemySummoner.SummonerFaintTurn <= 0 && actor.IsSummoner == false )
                {
                    dirScore += 3;
                }
            }

            // A유닛이 콤보 발동하면 B유닛에게 타겟되는 경우
            ActorBase lockOnActor = data.Item2.Find(actorBase => 
            {
                Actor actor = actorBase as Actor;
                if (actor == null)
                    return false;

                return actor.Team == myTeam
                    && actor.CanComboAction == true
                    && actor.Info.ComboActionInfo is LockOnMissile;
            });

            if (lockOnActor != null)
            {
                // Only actors touched after the lock-on ally count, so the target must lie further
                // along the path than the ally.
                int lockOnIndex = data.Item2.IndexOf(lockOnActor);

                ActorBase targetActorBase = data.Item2.Find(actor =>
                {
                    if (data.Item2.IndexOf(actor) <= lockOnIndex)
                        return false;

                    // 적 정령 타격
                    if (enemySummoner.SummonerFaintTurn > 0 && actor == enemySummoner)
                    {
                        return true;
                    }
                    // 일반 유닛
                    if (enemySummoner.SummonerFaintTurn <= 0 && actor.Team != myTeam && actor is Actor && (actor as Actor).IsSummoner == false)
                    {
                        return true;
                    }

                    return false;
                });
                
                if (targetActorBase != null)
                {
                    dirScore += 15;
                }
            }


            // direction이 상하좌우에 가까우면 점수 많이 깍기
            if (Vector3.Angle(data.Item1, Vector3.left) < 10.0f 
                || Vector3.Angle(data.Item1, Vector3.right) < 10.0f 
                || Vector3.Angle(data.Item1, Vector3.forward) < 10.0f
                || Vector3.Angle(data.Item1, Vector3.back) < 10.0f)
            {
                dirScore -= 100;
            }
            

            score.Add(new Tuple<Vector3, int>(data.Item1, dirScore));
        }

        if (score.Count == 0)
            return Vector3.zero;

        // Shuffles first; OrderByDescending is a stable sort, so directions tied on score keep the
        // random order and one of them is chosen at random.
        return score.OrderBy(a => Guid.NewGuid()).OrderByDescending(value => value.Item2).First().Item1;
    }
    #endregion

    #region Function: GetShotDraggablePosition
    /// <summary>
    /// 누구의 타겟이 아니면서 누구의 순서인지 알 수 없는 Dragable 한 곳을 반환 합니다
    /// </summary>
    /// <returns></returns>
    public static Vector3 GetOrderByyShotDraggablePosition()
    {
        float x = 22.5f;
        float y = 30f;
        Rect rect = new Rect(Vector2.zero, new Vector2(x, y));
        rect.center = new Vector2(0.0f, 0.0f);
        
        List<ActorBase> allActor = new List<ActorBase>();
        allActor.AddRange(_actorContainer.GetActors(TeamType.Black));
        allActor.AddRange(_actorContainer.GetActors(TeamType.White));

        List<Bounds> avoidPositons = new List<Bounds>();
        for (int i = 0; i < allActor.Count; i++)
        {
            avoidPositons.Add(new Bounds(allActor[i].transform.position, Vector3.one * 6));
        }

        Vector3[] positions = new Vector3[]
        {
            new Vector3(0.0f, 0, -14.0f),
        };

        Vector3 result = Vector3.zero;
        for (int i = 0; i < positions.Length; i++)
        {
            result = positions[i];

            if(MyInfo.Instance.IsOurTeam(TeamType.White))
            {
                result = -result;
            }

            if (i == positions.Length -1)
                break;

            if (CanDraggable(avoidPositons, result))
                break;
        }

        return result;
    }

    /// <summary>
    /// Uses the fixed point when the input type is OrderByy. Otherwise it needs the "Walls" object
    /// and a current turn actor, returning zero if either is missing. It samples x in [-11.25,
    /// 11.25] and z in [-15, 15], since the rect is 22.5 by 30 centred on the origin.
    /// </summary>
    public static Vector3 GetShotDraggablePosition()
    {
        if (GameManager.Instance.UserConfig.InputType == Common.Types.InputType.OrderByy)
            return GetOrderByyShotDraggablePosition();

        GameObject go = GameObject.Find("Walls");
        Actor turnActor = _actorContainer.CurrentTurnActor;
        if (go == null || turnActor == null)
            return Vector3.zero;

        Vector3 leftPosition = go.transform.Find("Left").position;
        Vector3 rightPostion = go.transform.Find("Right").position;
        Vector3 topPosition = go.transform.Find("Top").position;
        Vector3 bottomPosition = go.transform.Find("Bottom").position;

        float x = 22.5f;
        float y = 30f;
        Rect rect = new Rect(Vector2.zero, new Vector2(x, y));
        rect.center = new Vector2(0.0f, 0.0f);

        List<ActorBase> allActor = new List<ActorBase>();
        allActor.AddRange(_actorContainer.GetActors(TeamType.Black));
        allActor.AddRange(_actorContainer.GetActors(TeamType.White));

        List<Bounds> avoidPositons = new List<Bounds>();

        for (int i = 0; i < allActor.Count; i++)
        {
            // Each box is 10 units wide, so a sample closer than 5 units on x or z to any actor of
            // either team is rejected.
            avoidPositons.Add(new Bounds(allActor[i].transform.position, Vector3.one * 10));
        }

        Vector3 result = Vector3.zero;
        // Samples random points in the rect until one lies outside every box; after a bounded
        // number of tries the last sample is returned even if it overlaps an actor.
        int attempts = 0;
        do
        {
            result = new Vector3(UnityEngine.Random.Range(rect.xMin, rect.xMax), 0, UnityEngine.Random.Range(rect.yMin, rect.yMax));
        }
        while (!CanDraggable(avoidPositons, result) && ++attempts < 100);

        return result;
    }
    #endregion

    #region GetGuideLinePositions
    /// <summary>
    /// Returns the path as points starting at the owner. Each cast starts at the last point, and
    /// each hit adds a point and reflects dir off an axis-aligned normal. Hits with no ActorBase,
    /// or on an own-team summoner, count as walls; any other stopping actor counts as a monster.
    /// The loop ends when a limit is reached or a 200-unit cast hits nothing. Example: limits 1
    /// monster, 2 walls and 2 total stop after the first monster hit or after two walls.
    /// </summary>
    public static List<Vector3> GetGuideLinePositions(Actor owner, Vector3 dir, int maxMonsterHitCount, int maxWallHitCount, int totalHitCount, Action<ActorBase> touchActorFunc)
    {
        List<Vector3> result = new List<Vector3>(){ owner.transform.position };
        
        dir = dir.normalized;
        RaycastHit hitInfo = new RaycastHit();

        int wallHitCount = 0;
        int monsterHitCount = 0;

        int mask = LayerMask.GetMask(new string[] { "Actor", "Stage" });

        bool isPenetrateEnemy = false;
        var slingInfo = owner.MoveController?.StaticInfo as SlingInfo;
        if (slingInfo != null && slingInfo.IsPenetrateEnemy == true)
            isPenetrateEnemy = true;

        float defaultLength = 200.0f;
        ActorBase lastHitActor = null;
        var monInfo = owner.MoveController.StaticInfo;

        // 몬스터 카운트, 벽 카운트 조건에 맞으면 lastHit, 안맞으면 break
        while (wallHitCount < maxWallHitCount && monsterHitCount < maxMonsterHitCount && wallHitCount + monsterHitCount < totalHitCount)
        {
            if (GetGuideLineHitInfo(owner, result[result.Count-1], monInfo.AttackSize, dir, defaultLength, mask, lastHitActor, isPenetrateEnemy, touchActorFunc, out hitInfo))
            {
                // The actor just hit is passed as exceptActor on the next cast, so the sphere is
                // not stopped again by the body it is bouncing off.
                lastHitActor = null;
                result.Add(GetCentroid(result[result.Count - 1], dir, hitInfo.distance, monInfo.AttackSize));
                ActorBase hitActor = hitInfo.collider.GetComponent<ActorBase>();

                if (hitActor == null || (hitActor is Actor && (hitActor as Actor).IsSummoner && hitActor.Team == owner.Team))
                {
                    ++wallHitCount;
                }
                else
                {
                    ++monsterHitCount;
                }
                lastHitActor = hitActor;
                

                Vector3 reflectNormal = GetOrthogonalNormal(hitInfo.normal, dir);
                dir = Vector3.Reflect(dir, reflectNormal);

                continue;
            }
            break;
        }

        if(result.Count > 0)
        {
            // Adds one more segment, capped at GuideLineReflectLength, unless the shot stops on
            // hit and its last bounce was on an actor from another team.
            if (owner.Info.MoveInfo.StopWhenHit == false || lastHitActor == null || lastHitActor.Team == owner.Team)
            {
                // 마지막 지점 기준으로 한번 판정해서 결과 리턴 or GuideLineReflectLength 거리 만큼 진행한 지점을 최종 위치로 구하기
                if (GetGuideLineHitInfo(owner, result[result.Count - 1], monInfo.AttackSize, dir, StaticInfoManager.Instance.DirectingInfo.GuideLineReflectLength, mask, lastHitActor, isPenetrateEnemy, touchActorFunc, out hitInfo))
                {
                    result.Add(GetCentroid(result[result.Count - 1], dir, hitInfo.distance, monInfo.AttackSize));
                }
                else
                {
                    result.Add(result[result.Count - 1] + dir * StaticInfoManager.Instance.DirectingInfo.GuideLineReflectLength);
                }
            }
        }
        
        return result;
    }

    /// <summary>
    /// Checks the cast hits from nearest to farthest. Zero-distance hits are skipped; in Unity
    /// these are colliders already overlapping at the cast origin. Any collider without an
    /// ActorBase stops the cast. Allied non-summoner Actors other than the owner are reported and
    /// passed through. Enemies and own summoners are reported and stop the cast unless the sling
    /// penetrates enemies. Returns false when nothing stops it; callers use hit only when the
    /// result is true.
    /// </summary>
    private static bool GetGuideLineHitInfo(Actor owner, Vector3 pos, float radius, Vector3 dir, float length, int mask, ActorBase exceptActor, bool isPenetrateEnemy, Action<ActorBase> touchActorFunc, out RaycastHit hit)
    {
        hit = new RaycastHit();

        var hits = new List<RaycastHit>(Physics.SphereCastAll(pos, radius, dir, length, mask));
        hits.Sort(delegate (RaycastHit a, RaycastHit b) 
        {
            if (a.distance > b.distance) return 1;
            if (a.distance < b.distance) return -1;
            return 0;
        });

        for (int i = 0; i < hits.Count; i++)
        {
            hit = hits[i];

            if (hit.distance == 0)
                continue;

            ActorBase actorBase = hit.collider.GetComponent<ActorBase>();
            if(actorBase == null)
            {
                return true;
            }

            if (actorBase.Serial == owner.Serial || actorBase.IsDead)
                continue;

            Actor actor = actorBase as Actor;
            if (actorBase.Team == owner.Team)
            {
                // Actor가 아닌 아군 오브젝트면 continue
                if (actor == null)
                    continue;

                // 아군 유닛은 move controller 초이스에 영향을 주고 통과
                if (actor != owner && !actor.IsSummoner)
                {
                    if (touchActorFunc != null)
                        touchActorFunc.Invoke(actor);

                    continue;
                }
            }
            
            // 적군 또는 아군 정령이면 일단 결과 배열에 담기
            // exceptActor는 여러 타점 판정 또는 콤보 연계시에 사용, null이 아니면서 해당 유닛과 충돌이 발생하면 다시 판정
            if (exceptActor?.Serial == actorBase.Serial)
            {
                continue;
            }

            if (touchActorFunc != null)
                touchActorFunc.Invoke(actorBase);

            if (isPenetrateEnemy)
                continue;
            
            return true;
        }

        return false;
    }

    /// <summary>
    /// Flips the surface normal and chooses, among the four axis directions not pointing against
    /// toward, the one closest to it. Example: moving (0,0,1) into a normal of (0,0,-1) flips to
    /// forward; back is excluded, and forward wins with dot 1, so Reflect then turns dir to
    /// (0,0,-1). If no axis qualifies, the flipped normal itself is returned.
    /// </summary>
    public static Vector3 GetOrthogonalNormal(Vector3 normal, Vector3 toward)
    {
        Vector3[] vd = new Vector3[] { Vector3.forward, Vector3.back, Vector3.left, Vector3.right };

        normal = -normal;
        Vector3 result = normal;
        float maxVal = float.MinValue;
        for (int i = 0; i < vd.Length; i++)
        {
            // direction을 기준으로 앞에 있는 요소만 체크
            // 뒤쪽은 체크하지 않기, reflect각도가 날카로워 지는 경우가 있음(미관)
            float direactionDot = Vector3.Dot(vd[i], toward);
            if (direactionDot < 0)
                continue;

            float val = Vector3.Dot(normal, vd[i]);
            if (val > maxVal)
            {
                result = vd[i];
                maxVal = val;
            }
        }
        return result;
    }

    /// <summary>
    /// Gives the sphere centre at the hit, origin + dir * distance, which becomes the next cast
    /// origin.
    /// </summary>
    public static Vector3 GetCentroid(Vector3 origin, Vector3 dir, float distance, float radius)
    {
        Vector3 centroid = origin;
        centroid += dir * distance;
        return centroid;
    }
    #endregion

    #region CanUse
    /// <summary>
    /// Bounds.Contains includes the box surface, so a point exactly on an edge counts as blocked.
    /// </summary>
    private static bool CanDraggable(List<Bounds> bounds, Vector3 position)
    {
        for (int i = 0; i < bounds.Count; i++)
        {
            if (bounds[i].Contains(position))
            {
                return false;
            }
        }
        return true;
    }

    public static bool CanUseAnySkill()
    {
        return _skillActivator.CanUseAnySkill();
    }
    #endregion

    #region Helper
    /// <summary>
    /// ORs over every actor of the team, so it is true when transform is an actor's own transform
    /// or a descendant of one, as IsChildOfRecursive reports. It is false for a team with no
    /// actors.
    /// </summary>
    public static bool IsChildOf(TeamType team, Transform transform)
    {
        bool result = false;
        _actorContainer.GetActors(team).ForEach(actor => result |= transform == actor.transform || transform.IsChildOfRecursive(actor.transform));
        return result;
    }
    #endregion
}
