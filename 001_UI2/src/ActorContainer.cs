/*
 * Owns every actor in an arena battle. It instantiates summoners and monsters from the arena team
 * data, and minions on demand, parents them under one GameObject and indexes them three ways:
 * summoners by team, non-summoner monsters per team in _monsters, and everything including minions
 * per team in _allActors. Init or ResetAllActor must run before most other calls, since the
 * dictionaries and per-team entries are created there. Removal keeps all three indexes in step and
 * raises OnActorRemoved for summoners and monsters. Per-turn calls such as SetCurrentTurnActor,
 * BeginNextTurn, TurnEnd and IsAllEnd walk summoners and monsters but not minions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dratavex.Network.Protocol;
using Common.StaticInfo;
using Common.Types;
using TeamType = Common.Types.TeamType;
using Controllers;
using Rule;
using DynamicInfo;
using Effect;
using Events;
using Utility;
using UnityEngine;

public class ActorContainer
{
    public delegate void OnCurrentTurnActorChangeFunc(Actor prev, Actor current);
    public event OnCurrentTurnActorChangeFunc OnCurrentTurnActorChange;

    public event Action<Actor> OnActorAdded;
    public event Action<Actor> OnActorRemoved;
    
    /// <summary>
    /// Prefabs are loaded once in the constructor; every AddMonster and AddTestMonster clones
    /// _actorRes, and every AddMinion clones _minionRes.
    /// </summary>
    readonly GameObject _actorRes;
    readonly GameObject _minionRes;

    GameObject _actorParent;

    /// <summary>
    /// Three indexes over the same actors: _monsters holds non-summoner Actors, _summoners one
    /// summoner per team, _allActors every ActorBase of a team including summoners and minions.
    /// </summary>
    Dictionary<TeamType, List<Actor>> _monsters;
    Dictionary<TeamType, Actor> _summoners;
    Dictionary<TeamType, List<ActorBase>> _allActors;

    private IStatusController _statusController;

    private Actor _currentTurnActor;
    private Pool.ArrowSharer _arrowSharer;

    /// <summary>
    /// Replaced with a new object on each AddMonster, so each OnInitActor message carries its own
    /// parameter.
    /// </summary>
    private OnInitActorParam _onInitActorParam = new OnInitActorParam();

    public ActorContainer(GameObject actorParent, IStatusController statusController, Pool.ArrowSharer arrowSharer)
    {
        _statusController = statusController;
        _actorRes = BundleManager.Load<GameObject>("prefab:Actor");
        _minionRes = BundleManager.Load<GameObject>("prefab:Minion");
        _actorParent = actorParent;
        _arrowSharer = arrowSharer;
    }

    public Actor CurrentTurnActor
    {
        get
        {
            return _currentTurnActor;
        }

        // Raises OnCurrentTurnActorChange only when the value actually changes; setting the same
        // actor twice fires nothing. RemoveMonster writes the field directly and so clears it
        // without the event.
        private set
        {
            if(value != _currentTurnActor)
            {
                Actor prev = _currentTurnActor;
                _currentTurnActor = value;

                OnCurrentTurnActorChange?.Invoke(prev, _currentTurnActor);
            }
        }
    }

    #region Add/Remove
    public void Init(ArenaInfo.Types.TeamContext teamBlack, ArenaInfo.Types.TeamContext teamWhite)
    {
        // Registered fixed updates are dropped and fresh dictionaries built, but existing actor
        // objects are not destroyed here; ResetAllActor is the path that destroys them first.
        FrameController.Instance.ClearFixedUpdate();
        _monsters = new Dictionary<TeamType, List<Actor>>();
        _summoners = new Dictionary<TeamType, Actor>();
        _allActors = new Dictionary<TeamType, List<ActorBase>>();

        //서머너, 몬스터 추가
        if (teamBlack.Summoner != null)
        {
            // Summoners take position index 0 and AddMonsters numbers monsters from 1. A team with
            // neither a summoner nor monsters gets no dictionary entry, so later lookups such as
            // GetMonsters for that team throw KeyNotFoundException.
            AddMonster(teamBlack.Summoner, 0);
            // GetSummoner is non-null here only if the new actor's IsSummoner flag was set, since
            // AddMonster files it by that flag rather than by where it came from in the team
            // context.
            GetSummoner(TeamType.Black).SummonerFaintController?.SetFaintTurn(teamBlack.FaintTurn);
        }

        AddMonsters(teamBlack);

        if (teamWhite.Summoner != null)
        {
            AddMonster(teamWhite.Summoner, 0);
            GetSummoner(TeamType.White).SummonerFaintController?.SetFaintTurn(teamWhite.FaintTurn);
        }

        AddMonsters(teamWhite);
    }

    /// <summary>
    /// Throws KeyNotFoundException unless both teams have a monster list. Summoners
    /// go first, then the leftover monsters, then whatever is still in _allActors, such as minions.
    /// </summary>
    void RemoveAllActors()
    {
        RemoveSummonerAll();
        RemoveMonsterAll(_monsters[TeamType.Black]);
        RemoveMonsterAll(_monsters[TeamType.White]);
        RemoveAliveAll(_allActors[TeamType.Black]);
        RemoveAliveAll(_allActors[TeamType.White]);
    }

    public void ResetAllActor(ArenaInfo.Types.TeamContext teamBlack, ArenaInfo.Types.TeamContext teamWhite)
    {
        // Reuses the existing dictionaries, so the team keys from the previous Init remain even if
        // a team is now empty.
        RemoveAllActors();

        //서머너, 몬스터 추가
        if(teamBlack.Summoner != null)
        {
            AddMonster(teamBlack.Summoner, 0);
            GetSummoner(TeamType.Black).SummonerFaintController?.SetFaintTurn(teamBlack.FaintTurn);
        }
        
        AddMonsters(teamBlack);

        if (teamWhite.Summoner != null)
        {
            AddMonster(teamWhite.Summoner, 0);
            GetSummoner(TeamType.White).SummonerFaintController?.SetFaintTurn(teamWhite.FaintTurn);
        }
        
        AddMonsters(teamWhite);
    }

    public void AddMonster(ArenaInfo.Types.Monster monster, int index)
    {
        _onInitActorParam = new OnInitActorParam();

        // The protocol's team value is cast straight to TeamType; team keys are created on the
        // first actor of that team, with _monsters lists sized for five.
        TeamType team = (TeamType)monster.Team;

        if (!_monsters.ContainsKey(team))
        {
            _monsters.Add(team, new List<Actor>(5));
        }
        if (!_allActors.ContainsKey(team))
        {
            _allActors.Add(team, new List<ActorBase>());
        }

        // Actor 버전 하나로 통합 
        var actorInst = UnityEngine.Object.Instantiate(_actorRes);
        actorInst.transform.parent = _actorParent.transform;
        // The 2D arena position maps X to local x and Y to local z with y fixed at 0; for example
        // Position (3, -2) places the actor at local (3, 0, -2) under the actor parent.
        actorInst.transform.localPosition = new Vector3(monster.Position.X, 0, monster.Position.Y);
        actorInst.transform.rotation = Quaternion.identity;
        actorInst.name = string.Format("{0}_{1}({2})", team, monster.Id, monster.MonsterUid);

        Actor actor = actorInst.GetComponent<Actor>();
        actor.Init(this, _statusController,
                    monster.MonsterUid,
                    monster.Id,
                    monster.Level, team,
                    (int)monster.Hp,
                    (int)monster.Shield,
                    index);
        // Actors are filed by their own IsSummoner flag after Init: summoners get a collide-range
        // effect whose path depends on whether they are on our team, while other monsters get the
        // shared arrow object and join _monsters.
        if(true == actor.IsSummoner)
        {
            // Dictionary.Add throws ArgumentException if the team already has a summoner, so a
            // second summoner per team is not accepted.
            _summoners.Add(team, actor);

            EffectManager.Instance.Attach(actor.gameObject, MyInfo.Instance.IsOurTeam(actor) ? StaticInfoManager.Instance.EffectInfo.OurTeamCollideRangeEffectPath?.GetValue() : StaticInfoManager.Instance.EffectInfo.EnemyCollideRangeEffectPath?.GetValue());
        }
        else
        {
            actor.SetArrowSharer(_arrowSharer);
            _monsters[team].Add(actor);
        }

        _allActors[team].Add(actor);

        var rotation = Quaternion.identity;
        //화살표 방향에 따른 몬스터 방향 회전
        if (team.Equals(TeamType.White))
        {
            // White actors are rotated 180 degrees about the up axis so they face the other way;
            // Black actors keep the identity rotation.
            rotation = Quaternion.AngleAxis(180, Vector3.up);
        }
        actor.Rotate(rotation);

        _onInitActorParam.Info = actor.Info;
        // OnActorAdded fires after the actor is indexed and rotated, so handlers can already find
        // it through GetActor.
        OnActorAdded?.Invoke(actor);
        EventSystem.Instance.SendMessage(EventAttributeType.OnInitActor, _onInitActorParam);
    }

    public void AddMonsters(ArenaInfo.Types.TeamContext teamContext)
    {
        for (int i = 0; i < teamContext.Monsters.Count; i++)
        {
            var monster = teamContext.Monsters[i];
            // Monster position indexes start at 1 because 0 belongs to the summoner; the entry at
            // list index i gets i+1.
            AddMonster(monster, i+1);
        }
    }

    /// <summary>
    /// Minions go only into _allActors, not _monsters, so turn handling, IsAllEnd and
    /// DeadActorCount ignore them while GetActor, IsSyncPositionEnd and Snapping include them. The
    /// team must already have an _allActors entry. Shield and position index are passed as 0.
    /// </summary>
    public Minion AddMinion(int serial, int id, int level, TeamType team, int hp, Vector3 position, Vector3 direction)
    {
        var minionInst = UnityEngine.Object.Instantiate(_minionRes);
        minionInst.transform.parent = _actorParent.transform;
        // Sets the world position directly, unlike AddMonster, which sets the local position.
        minionInst.transform.position = position;
        minionInst.name = team.ToString() + "_Minion_" + id + "(" + serial + ")";
        var minion = minionInst.GetComponent<Minion>();
        minion.Init(this, _statusController, serial, id, level, team, hp, 0, 0);
        minion.LoadModel(direction);
        _allActors[team].Add(minion);

        return minion;
    }

    void RemoveSummoner(Actor summoner)
    {
        _allActors[summoner.Team].Remove(summoner);
        _summoners.Remove(summoner.Team);
        // Clear runs before OnActorRemoved and Destroy; Unity defers the actual destruction to the
        // end of the frame, so handlers still see a live GameObject.
        summoner.Clear();
        OnActorRemoved?.Invoke(summoner);
        GameObject.Destroy(summoner.gameObject);
    }

    void RemoveMonster(Actor monster)
    {
        // Compares by serial and assigns the field directly, so OnCurrentTurnActorChange is not
        // raised when the turn actor is removed.
        if (_currentTurnActor?.Serial == monster.Serial)
        {
            _currentTurnActor = null;
        }

        _allActors[monster.Team].Remove(monster);
        _monsters[monster.Team].Remove(monster);
        monster.Clear();
        OnActorRemoved?.Invoke(monster);
        GameObject.Destroy(monster.gameObject);
        // OnMonsterRemoved is sent last, after the monster has left both indexes and
        // OnActorRemoved has run.
        EventSystem.Instance.SendMessage(EventAttributeType.OnMonsterRemoved, new OnMonsterRemovedParam(monster.Serial));
    }

    /// <summary>
    /// Removes from _allActors only and destroys the object, without Clear or OnActorRemoved;
    /// RemoveAllActors uses it for whatever is left after summoners and monsters, such as minions.
    /// </summary>
    void RemoveAlive(ActorBase actorBase)
    {
        _allActors[actorBase.Team].Remove(actorBase);
        GameObject.Destroy(actorBase.gameObject);
    }

    /// <summary>
    /// Removes the first actor of the team with the given serial; unknown serials do nothing. The
    /// break ends the scan as soon as the list has shrunk.
    /// </summary>
    public void RemoveAlive(TeamType team, int serial)
    {
        var actors = _allActors[team];
        for(int i = 0; i < actors.Count; ++i)
        {
            var alive = actors[i];
            if(alive.Serial == serial)
            {
                actors.Remove(alive);
                GameObject.Destroy(alive.gameObject);
                break;
            }
        }
    }

    public void RemoveSummoner(int summonerSerial)
    {
        // GetActor searches _allActors, so a minion's serial yields an ActorBase that is not an
        // Actor; the as cast turns that into null and the call returns.
        Actor summoner = this.GetActor(summonerSerial) as Actor;
        if (summoner == null)
        {
            return;
        }

        RemoveSummoner(summoner);
    }

    public void RemoveMonster(int monsterSerial)
    {
        Actor monster = this.GetMonster(monsterSerial);

        // GetMonster searches only _monsters, which holds no summoners, so a summoner serial
        // already comes back null; the IsSummoner test is a second guard.
        if (monster == null || monster.IsSummoner)
        {
            Debug.Log("Can't remove summoner or invalid monster");
            return;
        }

        RemoveMonster(monster);
    }

    public void RemoveSummonerAll()
    {
        Actor summoner;
        if (_summoners.TryGetValue(TeamType.Black, out summoner))
            RemoveSummoner(summoner);
        if (_summoners.TryGetValue(TeamType.White, out summoner))
            RemoveSummoner(summoner);
    }

    public void RemoveMonsterAll(List<Actor> monsters)
    {
        // Copying first matters because RemoveMonster removes from this very list: walking [A, B,
        // C] directly, removing A shifts B to index 0, the loop moves to index 1 and hits C, and B
        // is skipped.
        var monsterSetClone = new List<Actor>();
        monsterSetClone.AddRange(monsters);

        for (int i = 0; i < monsterSetClone.Count; i++)
        {
            RemoveMonster(monsterSetClone[i]);
        }
    }

    public void RemoveAliveAll(List<ActorBase> list)
    {
        // Same copy as RemoveMonsterAll, since RemoveAlive removes from the list being walked.
        var monsterSetClone = new List<ActorBase>();
        monsterSetClone.AddRange(list);
        for (int i = 0; i < monsterSetClone.Count; i++)
        {
            RemoveAlive(monsterSetClone[i]);
        }
    }
    #endregion

    #region Utility

    /// <summary>
    /// Only _summoners and _monsters are set up; _allActors is left as it was and AddTestMonster
    /// never adds to it, so GetActor and IsSyncPositionEnd do not see test actors.
    /// </summary>
    public void TestInit()
    {
        _summoners = new Dictionary<TeamType, Actor>();

        _monsters = new Dictionary<TeamType, List<Actor>>();
        _monsters.Add(TeamType.Black, new List<Actor>());
        _monsters.Add(TeamType.White, new List<Actor>());
    }

    public void AddTestMonster(int serial, Vector3 position, int id, int level, TeamType teamType,
                                int hp, int shield, int positionIndex)
    {
        // Actor 버전 하나로 통합 됨.
        var actorInst = UnityEngine.Object.Instantiate(_actorRes);
        actorInst.transform.parent = _actorParent.transform;
        // Test actors take a world position directly, and their name follows the same
        // team_id(serial) pattern as AddMonster.
        actorInst.transform.position = position;
        actorInst.transform.rotation = Quaternion.identity;
        actorInst.name = teamType + "_" + id + "(" + serial + ")";

        var actor = actorInst.GetComponent<Actor>();
        actor.Init(this, _statusController, serial, id, level, teamType, hp, shield, positionIndex);

        Quaternion rotation = Quaternion.identity;
        //화살표 방향에 따른 몬스터 방향 회전
        if (teamType == TeamType.White)
        {
            rotation = Quaternion.AngleAxis(180, Vector3.up);
        }
        actor.Rotate(rotation);

        //Summoner, Monster 구분 - 20.12.31
        if(actor.IsSummoner)
        {
            _summoners.Add(teamType, actor);
        }
        else
        {
            actor.SetArrowSharer(_arrowSharer);
            _monsters[teamType].Add(actor);
        }
    }

    public Actor GetMonster(int serial)
    {
        // Linear scan over both teams that returns the first non-summoner with the serial or null;
        // summoners and minions are never found here.
        foreach (var monsters in _monsters)
        {
            for (int i = 0; i < monsters.Value.Count; i++)
            {
                if (monsters.Value[i].Serial == serial)
                {
                    return monsters.Value[i];
                }
            }
        }

        return null;
    }

    public ActorBase GetActor(int serial)
    {
        // Same scan over _allActors, so summoners and minions are found too.
        foreach (var entity in _allActors)
        {
            for (int i = 0; i < entity.Value.Count; i++)
            {
                if (entity.Value[i].Serial == serial)
                {
                    return entity.Value[i];
                }
            }
        }
        return null;
    }

    public List<Actor> GetMonsters(TeamType team)
    {
        // Returns the live list, not a copy; callers that remove actors while iterating it must
        // copy it first, as RemoveMonsterAll does.
        return _monsters[team];
    }

    public List<ActorBase> GetActors(TeamType team)
    {
        return _allActors[team];
    }

    public bool IsAllEnd()
    {
        // True only when every monster and summoner reports IsAllActionEnd; minions are not
        // checked, and with no actors registered the result is true.
        var monstersPair = _monsters.GetEnumerator();
        while (monstersPair.MoveNext())
        {
            for (int i = 0; i < monstersPair.Current.Value.Count; i++)
            {
                if (!monstersPair.Current.Value[i].IsAllActionEnd())
                {
                    return false;
                }
            }
        }

        var monstersSummoner = _summoners.GetEnumerator();
        while (monstersSummoner.MoveNext())
        {
            if (!monstersSummoner.Current.Value.IsAllActionEnd())
            {
                return false;
            }
        }


        return true;
    }

    public List<Actor> GetActionDoingActors()
    {
        // Collects monsters first, then summoners, each in dictionary order, keeping those that
        // have not finished their actions; an empty result matches IsAllEnd returning true.
        var monsters = new List<Actor>();

        var monstersPair = _monsters.GetEnumerator();
        while (monstersPair.MoveNext())
        {
            for (int i = 0; i < monstersPair.Current.Value.Count; i++)
            {
                if (!monstersPair.Current.Value[i].IsAllActionEnd())
                {
                    monsters.Add(monstersPair.Current.Value[i]);
                }
            }
        }

        var monstersSummoner = _summoners.GetEnumerator();
        while (monstersSummoner.MoveNext())
        {
            if (!monstersSummoner.Current.Value.IsAllActionEnd())
            {
                monsters.Add(monstersSummoner.Current.Value);
            }
        }
        return monsters;
    }

    public bool IsSyncPositionEnd()
    {
        // Unlike IsAllEnd this walks _allActors, so minions must also finish syncing.
        foreach(var actors in _allActors)
        {
            for(int i = 0; i < actors.Value.Count; i++)
            {
                if(!actors.Value[i].IsSyncPositionDone)
                {
                    return false;
                }
            }
        }

        return true;
    }
    #endregion

    public Actor GetSummoner(TeamType team)
    {
        // Null-safe before Init has created the dictionary, and returns null for a team without a
        // summoner.
        if(null == _summoners || !_summoners.ContainsKey(team))
        {
            return null;
        }

        return _summoners[team];
    }

    public int DeadActorCount(TeamType team)
    {
        int deadCount = 0;

        // Counts only non-summoner monsters still in the list; removed monsters, summoners and
        // minions are not counted.
        var monsters = _monsters[team];
        for (int i = 0; i < monsters.Count; ++i)
        {
            if (monsters[i].IsDead)
            {
                ++deadCount;
            }
        }

        return deadCount;
    }

    public void SetCurrentTurnActor(TeamType team, int serial)
    {
        // The draggable-position order is fetched once and handed to every monster.
        var orderByyShotDraggablePosition = ArenaHelper.GetOrderByyShotDraggablePosition();

        bool isTurnEntity = false;
        foreach (var pair in _monsters)
        {
            bool isCurrentTeam = team == pair.Key;
            for (int i = 0; i < pair.Value.Count; i++)
            {
                // isTurnEntity is recomputed per monster, so a matching serial in the other team
                // still counts as the turn entity for ChangeMode but never becomes
                // CurrentTurnActor. For team Black and serial 7: Black monster 7 gets
                // ChangeMode(true, true, true), other Black monsters (true, false, false), White
                // monsters (false, false, false). If no Black monster has serial 7,
                // CurrentTurnActor keeps its old value.
                isTurnEntity = pair.Value[i].Serial == serial;
                if (isCurrentTeam && isTurnEntity)
                {
                    CurrentTurnActor = pair.Value[i];
                    pair.Value[i].ChangeMode(isCurrentTeam, isTurnEntity, true);
                }
                else
                {
                    pair.Value[i].ChangeMode(isCurrentTeam, isTurnEntity, false);
                }
                pair.Value[i].SetShotDraggablePosition(orderByyShotDraggablePosition);
            }
        }
    }

    public void TurnEnd(TeamType currentTurn)
    {
        // Monsters end their turn before summoners; BeginNextTurn uses the opposite order.
        foreach (var pair in _monsters)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                pair.Value[i].TurnEnd(currentTurn);
            }
        }

        foreach(var pair in _summoners)
        {
            pair.Value.TurnEnd(currentTurn);
        }
    }

    public Actor GetDeadSummoner()
    {
        foreach (var pair in _summoners)
        {
            if(pair.Value.IsDead)
            {
                return pair.Value;
            }
        }
        return null;
    }

    public void Snapping(TeamType teamType, List<SnappingResult.Types.Position> infos)
    {
        var actors = _allActors[teamType];
        for (int i = 0; i < actors.Count; ++i)
        {
            var actor = actors[i];

            // Server positions are matched to actors by MonsterUid against Serial; actors without
            // an entry keep their position, and entries for unknown serials are ignored.
            var findIndex = infos.FindIndex((c) => c.MonsterUid == actor.Serial);
            if (findIndex != -1)
            {
                actor.SyncPosition(new Vector3(infos[findIndex].Position_.X, 0, infos[findIndex].Position_.Y));
            }
        }
    }

    public void BeginNextTurn(TeamType currentTurnTeam)
    {
        // 소환사, 몬스터 BeginNextTurn 호출
        foreach (var pair in _summoners)
        {
            pair.Value.BeginNextTurn(currentTurnTeam);
        }
        foreach (var pair in _monsters)
        {
            for (int i = 0; i < pair.Value.Count; ++i)
            {
                pair.Value[i].BeginNextTurn(currentTurnTeam);
            }
        }

        // 콤보 사이즈 변경
        ChangeComboSize(currentTurnTeam);

        //Shotable Effect ON
        ShowShotableEffectAll(true);
    }

    // Normal: defenseSize
    // Combo : comboSize
    private void ChangeComboSize(TeamType team)
    {
        foreach (var pair in _monsters)
        {
            for (int i = 0; i < pair.Value.Count; i++)
            {
                Actor m = pair.Value[i];
                // Monsters of the team whose turn it is get ComboSize as their defense collider
                // radius, the others their DefenseSize. On White's turn, a White monster with
                // ComboSize 1.5 gets radius 1.5 while every Black monster falls back to its
                // DefenseSize. Summoners are not changed.
                m.DefenseCollider.radius = m.Team == team ? m.Info.ActorInfo.ComboSize : m.DefenseSize;
            }
        }
    }

    public float ShowAppearEffects()
    {
        //turnTeam : 0 , otherTeam : 1
        float delay = 0F;

        //black
        Actor actor0;
        // TryGetValue leaves actor0 null when Black has no summoner, which the null check then
        // skips.
        _summoners.TryGetValue(TeamType.Black, out actor0);
        if (actor0 != null)
        {
            actor0.Appear(0);
        }

        //white
        Actor actor1;
        _summoners.TryGetValue(TeamType.White, out actor1);

        //싱글모드에서는 딜레이 없음.
        if(!MyInfo.Instance.IsSingleMission)
            delay = StaticInfoManager.Instance.DirectingInfo.SecondTurnTeamAppearDelayTime;

        // The White side, summoner and monsters, appears after delay, taken from DirectingInfo
        // except in single missions where it stays 0; Black always appears at 0. The same delay is
        // returned.
        if (actor1 != null)
            actor1.Appear(delay);

        // Both team keys must exist in _monsters here, otherwise the lookup throws
        // KeyNotFoundException.
        foreach (var actor in _monsters[TeamType.Black])
        {
            actor.Appear(0);
        }

        foreach (var actor in _monsters[TeamType.White])
        {
            actor.Appear(delay);
        }

        return delay;
    }

    /// <summary>
    /// The team's summoner plays the summon animation for the monster's position index, the routine
    /// waits for it to finish, then revives the monster. With no summoner it ends at once and the
    /// monster is not revived.
    /// </summary>
    public IEnumerator ReviveMonster(TeamType team, Actor monster)
    {
        var summoner = GetSummoner(team);
        if (null == summoner)
        {
            yield break;
        }

        summoner.AnimationController.Summon(monster.PositionIndex);
        yield return CoroutineManager.StartCoroutine(summoner.AnimationController.WaitUntilAnimationFinish());
        monster.Revive(false, 1.0F);
    }

    public void ShowShotableEffectAll(bool value)
    {
        // Effects are toggled only while the current turn actor belongs to our team; otherwise
        // nothing changes, hiding included. When toggled, monsters of both teams are affected, not
        // just the turn team.
        if (false == MyInfo.Instance.IsOurTeam(CurrentTurnActor))
        {
            return;
        }

        foreach (var actor in _monsters[TeamType.Black])
        {
            actor.ShowShotableEffect(value);
        }

        foreach (var actor in _monsters[TeamType.White])
        {
            actor.ShowShotableEffect(value);
        }
    }

    public void ActorRenderQueue()
    {
        // Monsters and summoners are included but minions are not.
        List<Actor> actors = new List<Actor>();
        actors.AddRange(_monsters[TeamType.Black]);
        actors.AddRange(_monsters[TeamType.White]);
        actors.AddRange(_summoners.Values);
        // Sorts by z, front to back, with the direction flipped for a White player. Equal z values
        // compare as equal.
        actors.Sort((lhs, rhs) =>
        {
            if (lhs.transform.position.z == rhs.transform.position.z)
                return 0;
            return lhs.transform.position.z > rhs.transform.position.z ? (MyInfo.Instance.Team == TeamType.Black ? -1 : 1) : (MyInfo.Instance.Team == TeamType.Black ? 1 : -1);
        });

        // The sorted index becomes each actor's render queue value, so the first actor in the
        // order gets 0, the next 1, and so on.
        for (int i = 0; i < actors.Count; i++)
        {
            actors[i].SetRenderQueue(i);
        }
    }

}
