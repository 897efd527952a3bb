/*
 * Runs one battle arena as a Unity component. Init builds the turn, shot, life-cycle, MP, AI,
 * mission, situation, animation and music controllers around one shared ActorContainer and
 * SkillActivator, then sends the skill set to the UI. Server messages then drive play: NextTurn
 * opens a turn, and ShotCoroutine replays a shot and hands off to CheckTurnEnd. CheckTurnEnd waits
 * for actors and skills to settle, plays faint and death phases, syncs actors and clears
 * IsTurnProcessing. Touch input returns here through ITouchHandler, and UI and mission news leaves
 * through the EventSystem singleton.
 */
using Input;
using Dratavex.Network.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AI;
using Types;
using Common.Types;
using TeamType = Common.Types.TeamType;
using Skill;
using Rule;
using Controllers;
using Debugger;
using Cameras;
using Events;
using DynamicInfo;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Effect;
using Mission;
using Pool;
using Utility;

/// <summary>
/// Made by CreateArena on a new GameObject. Init also registers the arena as a touch handler, so
/// the ITouchHandler members below receive the input handler's callbacks.
/// </summary>
public class ArenaEntity : MonoBehaviour, ITouchHandler
{
    /// <summary>
    /// Found in the scene by Init, which then gives it the actor container and the arena's center
    /// and extents.
    /// </summary>
    private SnappingDebugger _snappingDebugger;
    /// <summary>
    /// Holds the actors of both teams and the current turn actor. Nearly every controller built in
    /// Init receives this same instance.
    /// </summary>
    private ActorContainer _actorContainer;
    private TurnController _turnController;
    private PickShotController _pickShotController;
    private MonsterLifeCycleController _monsterLifeCycleController;
    private MonsterAliveGainMpController _monsterAliveGainMpController;
    private AIController _aiController;
    private MissionController _missionController;
    private ConditionController _conditionController;
    /// <summary>
    /// The only collaborator built at construction, so InitSkill, MissionController and ArenaHelper
    /// all share this single instance.
    /// </summary>
    private readonly SkillActivator _skillActivator = new SkillActivator();
    private SituationController _situationController;
    private StageBgmController _stageBgmController;
    private ShotAnimationController _shotAnimationController;

    private InputHandler _inputHandler;

    /// <summary>
    /// Becomes true only at the end of GameStartProcess, after every start-up delay has passed.
    /// </summary>
    private bool _gameStartReadyed;

    public IStatusController StatusController { get; private set; }
    /// <summary>
    /// Reads through to the container. The setter passes team and serial to the container and
    /// ignores null, so assigning null keeps the previous actor.
    /// </summary>
    public Actor CurrentTurnActor
    {
        get { return _actorContainer.CurrentTurnActor; }
        private set
        {
            if (value != null)
            {
                _actorContainer.SetCurrentTurnActor(value.Team, value.Serial);
            }
        }
    }
    /// <summary>
    /// Written only by NextTurn. CheckTurnEnd, SkipTurnProcess and CanDoShotResult decide which
    /// team a result belongs to from this value.
    /// </summary>
    public TeamType CurrentTurnTeam { get; private set; }
    public bool IsAllActionEnd { get { return _actorContainer.IsAllEnd(); } }
    public bool IsChangeTurnProcessing { get; set; }
    public int TurnCount { get { return _turnController.TurnCount; } }
    /// <summary>
    /// Outside a mission, this is just the start-up flag. Inside an active mission, the mission
    /// must also report that the turn may end.
    /// </summary>
    public bool IsGameStartReady
    {
        get
        {
            if(_missionController.Active)
            {
                return _gameStartReadyed && _missionController.TurnEndAvailable;
            }
            return _gameStartReadyed;
        }
    }
    /// <summary>
    /// Input counts as allowed in every input-handler state except Cant, which DisableInput sets.
    /// </summary>
    public bool ShotAllowable { get { return _inputHandler.CurrentState != InputHandler.State.Cant; } }
    /// <summary>
    /// CheckTurnEnd sets this to false as its final step. Raising it again is left to whoever
    /// starts a turn.
    /// </summary>
    public bool IsTurnProcessing { get; set; }
    
    /// <summary>
    /// Reports done whenever no mission is active, so callers can wait on it without checking for a
    /// mission first.
    /// </summary>
    public bool MissionResetDone
    {
        get
        {
            if (_missionController.Active == false)
                return true;
            return _missionController.StepResetDone;
        }
    }

    public int TurnElapsedTime
    {
        get
        {
            return _turnController.TurnElapsedSeconds;
        }
    }

    /// <summary>
    /// Overwritten by Init with the room id from ArenaInfo.
    /// </summary>
    public int RoomId { get; set; }
    /// <summary>
    /// Must be set before Init, which hands it to the StageBgmController when the stage starts.
    /// </summary>
    public string StageSceneId { get; set; }

    public event Action OnArenaInit;
    public event Action OnCountDownFinish;
    public event Action OnGameStartReady;
    public event Action OnStartFirstTurn;
    public event Action<TeamType> OnArenaEnd;

    /// <summary>
    /// AddComponent runs Awake at once on the new active object. The returned arena therefore
    /// already has its TurnController, but still needs Init.
    /// </summary>
    public static ArenaEntity CreateArena()
    {
        var gameObject = new GameObject("ArenaEntity");
        return gameObject.AddComponent<ArenaEntity>();
    }

    private void Awake()
    {
        _turnController = new TurnController();
        // The arena starts at the low frame rate. Shots and arrow drags raise it, and it drops
        // back afterwards.
        FPSRateTuner.ToLow();
    }

    /// <summary>
    /// Construction order matters. The input handler comes first, because the ArrowSharer and the
    /// touch registration need it. The actor container must be initialized before the turn
    /// controller, and the rules must be applied between building the container and filling it with
    /// teams.
    /// </summary>
    public void Init(ArenaInfo info)
    {
        StatusController = RuleMaker.CreateStatusController();
        _inputHandler = new GameObject("InputHandler").AddComponent<InputHandler>();
        AddTouchHandler(this);
        _snappingDebugger = FindObjectOfType<SnappingDebugger>();
        _actorContainer = new ActorContainer(new GameObject("ActorGroup"),
                                             StatusController,
                                             new ArrowSharer(_inputHandler.gameObject));
        // Rules are applied to the status controller after the container receives it, but before
        // any team is loaded into the container.
        RuleMaker.ApplyGeneralRule(StatusController as StatusController, info);
        _actorContainer.Init(info.TeamBlack, info.TeamWhite);
        // The turn controller reads the actors that were just loaded, plus the turn count from
        // ArenaInfo.
        _turnController.Init(_actorContainer, info.TurnCount);
        _pickShotController = new PickShotController(_actorContainer, _turnController, _inputHandler);
        _monsterLifeCycleController = new MonsterLifeCycleController(_actorContainer);
        _monsterAliveGainMpController = new MonsterAliveGainMpController(_actorContainer);
        _aiController = new AIController(_actorContainer);
        // The AI subscribes to the container's current-turn-actor change event through
        // AddTurnHandler.
        AddTurnHandler(_aiController);

        _missionController = new MissionController(this, _actorContainer, _skillActivator);
        // The turn timer runs only when the mission controller reports that a turn limit is on.
        _turnController.Active = _missionController.TurnLimitOn;
        _conditionController = new ConditionController(this, _actorContainer);
        
        _situationController = new GameObject("SituationController").AddComponent<SituationController>();
        _situationController.Init(_actorContainer);
        
        _shotAnimationController = new GameObject("ShotAnimationController").AddComponent<ShotAnimationController>();
        _shotAnimationController.Init(_situationController);

        _stageBgmController = new StageBgmController(StageSceneId);
        _stageBgmController.OnStartStage();

        // Center and extents come from the 2D arena info, mapped onto the X and Z axes at height
        // 0.
        _snappingDebugger.SetActorContainer(_actorContainer);
        _snappingDebugger.Center = new UnityEngine.Vector3(info.Center.X, 0, info.Center.Y);
        _snappingDebugger.Extents = new UnityEngine.Vector3(info.Extens.X, 0, info.Extens.Y);

        RoomId = info.RoomId;

        // InitSkill needs the actor container, so it runs after the container exists.
        InitSkill(info);

        // Gives ArenaHelper access to this arena. OnDestroy releases it.
        ArenaHelper.Init(this, _actorContainer, _skillActivator);

        // Raised last, so subscribers see a fully built arena.
        if(OnArenaInit != null)
            OnArenaInit();
    }

    /// <summary>
    /// Destroys every curved missile first, then resets the actors of both teams from the new info.
    /// Skills and controllers are left as they are.
    /// </summary>
    public void ResetArena(ArenaInfo info)
    {
        Controllers.ComboActionController.DestroyCurvedMissileAll();
        _actorContainer.ResetAllActor(info.TeamBlack, info.TeamWhite);
    }

    private void OnDestroy()
    {
        ArenaHelper.Release();
    }

    /// <summary>
    /// The null checks cover frames that run before Init has created these controllers.
    /// </summary>
    private void Update()
    {
        if (_monsterLifeCycleController != null)
            _monsterLifeCycleController.Update();

        if (_monsterAliveGainMpController != null)
            _monsterAliveGainMpController.Update();
    }

    /// <summary>
    /// Does the same per-frame work as Update, then advances the FrameController by one manual
    /// fixed step. It serves callers that step the simulation themselves.
    /// </summary>
    public void ManuallyUpdate()
    {
        if(_monsterLifeCycleController != null)
            _monsterLifeCycleController.Update();

        if (_monsterAliveGainMpController != null)
            _monsterAliveGainMpController.Update();

        FrameController.Instance.ManuallyFixedUpdate();
    }

    public void AddTouchHandler(ITouchHandler handler)
    {
        _inputHandler.AddTouchHandler(handler);
    }

    public void AddTurnHandler(ITurnHandler handler)
    {
        // Handlers are called whenever the container's current turn actor changes. Nothing here
        // ever unsubscribes them.
        _actorContainer.OnCurrentTurnActorChange += handler.OnSetCurrentTurnActor;
    }

    public void AddAIHandler(IAIHandler handler)
    {
        _aiController.AddHandler(handler);
    }

    public void AddMissionHandler(IMissionHandler handler)
    {
        _missionController.AddHandler(handler);
    }

    public void AddAI(string aiId)
    {
        _aiController.Create(aiId);
    }

    /// <summary>
    /// The monster is added, then looked up again by its uid. Appear(0) runs only if that lookup
    /// yields an Actor.
    /// </summary>
    public void AddMonster(ArenaInfo.Types.Monster monster, int positionIndex)
    {
        _actorContainer.AddMonster(monster, positionIndex);

        var newMonster = _actorContainer.GetActor(monster.MonsterUid) as Actor;

        if (newMonster != null)
            newMonster.Appear(0);
    }

    public void ChangeSummoner(int summonerSerial, ArenaInfo.Types.Monster summoner, int positionIndex)
    {
        // The old summoner is removed by its serial before the new one is added at the given
        // position index.
        _actorContainer.RemoveSummoner(summonerSerial);
        AddMonster(summoner, positionIndex);
    }

    public void AddSkill(TeamType team, int skillId, int level)
    {
        _skillActivator.AddTeamSkill(team, skillId, level);
    }

    /// <summary>
    /// If the skill was reserved, the UI first receives a Deselect that carries the remaining
    /// reserved ids. For example, with reserved ids [3, 7], removing 7 reports Deselect for 7 with
    /// [3]. The copy into temp keeps the list returned by GetReservedSkillId unchanged.
    /// </summary>
    public void RemoveSkill(TeamType team, int skillId) 
    {
        List<int> temp = new List<int>();
        temp.AddRange(GetReservedSkillId());
        if (temp.Remove(skillId))
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnToggleSkillResult
                                  , new OnToggleSkillResultParam(skillId, ToggleSkillResult.Deselect, temp));

        _skillActivator.RemoveTeamSkill(team, skillId);
    }

    public void RemoveAllSkill()
    {
        _skillActivator.RemoveAllTeamSkill(TeamType.Black);
        _skillActivator.RemoveAllTeamSkill(TeamType.White);
    }

    /// <summary>
    /// Resends OnInitRoom built from the team's current skill list. Unlike InitSkill, it also fills
    /// SummonerCurrentMp with the activator's MP.
    /// </summary>
    public void InvalidateSkillUI(TeamType team)
    {
        List<SkillActivator.SkillLevelInfo> list = _skillActivator.GetTeamSkillList(team);

        List<OnInitRoomParam.SkillInfo> uiSkillInfos = new List<OnInitRoomParam.SkillInfo>();
        foreach (SkillActivator.SkillLevelInfo skill in list)
        {
            uiSkillInfos.Add(new OnInitRoomParam.SkillInfo
            {
                Id = skill.Id,
                Level = skill.Level
            });
        }

        var onInitRoomParam = new OnInitRoomParam(RoomId, SingletonMonoBehaviour<MyInfo>.Instance,
                                 StaticInfoManager.Instance.MpInfo.MaxPoint, uiSkillInfos)
        {
            SummonerCurrentMp = _skillActivator.MyMp
        };

        SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnInitRoom, onInitRoomParam);
    }

    private void InitSkill(ArenaInfo info)
    {
        // Both teams are cleared before Init, so no skill from an earlier arena survives.
        _skillActivator.ClearTeamSkill(TeamType.Black);
        _skillActivator.ClearTeamSkill(TeamType.White);

        List<OnInitRoomParam.SkillInfo> uiSkillInfos = new List<OnInitRoomParam.SkillInfo>();
        List<int> mySkillIds = new List<int>();

        // The activator receives the same list object that the lambda below fills with this
        // player's skill ids.
        _skillActivator.Init(_actorContainer, new GameObject("Skills"), mySkillIds);

        // Every skill is registered for its team. Only skills of the local player's team go into
        // the UI list and mySkillIds.
        Action<ArenaInfo.Types.TeamContext> createSkill = (ArenaInfo.Types.TeamContext teamContext) =>
        {
            for (int i = 0; i < teamContext.Skills.Count; ++i)
            {
                var info = teamContext.Skills[i];
                _skillActivator.AddTeamSkill((TeamType)teamContext.Team, info.Id, info.Level);

                if (SingletonMonoBehaviour<MyInfo>.Instance.IsOurTeam((TeamType)teamContext.Team))
                {
                    mySkillIds.Add(info.Id);
                    uiSkillInfos.Add(new OnInitRoomParam.SkillInfo
                    {
                        Id = info.Id,
                        Level = info.Level,
                    });
                }
            }
        };

        createSkill(info.TeamBlack);
        createSkill(info.TeamWhite);

        // The UI is told about the room before the cooldowns below are reset.
        SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnInitRoom,
                new OnInitRoomParam(info.RoomId, SingletonMonoBehaviour<MyInfo>.Instance,
                    StaticInfoManager.Instance.MpInfo.MaxPoint, uiSkillInfos));

        // Only the local player's skills start with zero cooldown.
        for (int i = 0; i < mySkillIds.Count; ++i)
            _skillActivator.SetCoolTime(mySkillIds[i], 0);
    }

    /// <summary>
    /// Ends the stage. It stops the turn controller, hides both summoners' damage UIs, and tells
    /// the situation controller which team won. The loser then plays its defeat and the coroutine
    /// waits for the summoner-dead motion; this step is skipped when the loser has no summoner. The
    /// winner then plays, followed by the win delay, a camera zoom-out and OnArenaEnd.
    /// </summary>
    public IEnumerator StageEnd(TeamType wonTeam)
    {
        _turnController.OnStageEnd();

        // With two teams, the loser is whichever team did not win.
        TeamType loseTeam = (wonTeam == TeamType.Black) ? TeamType.White : TeamType.Black;
        var wonSummoner = _actorContainer.GetSummoner(wonTeam);
        var loseSummoner = _actorContainer.GetSummoner(loseTeam);

        if (wonSummoner != null)
        {
            var summonerDamageUI = wonSummoner.SummonerDamageUI;

            if (summonerDamageUI != null)
            {
                summonerDamageUI.SetActive(false);
            }
        }

        if (loseSummoner != null)
        {
            var summonerDamageUI = loseSummoner.SummonerDamageUI;

            if (summonerDamageUI != null)
            {
                summonerDamageUI.SetActive(false);
            }
        }

        // The situation controller learns the winner before either summoner plays its ending
        // motion.
        _situationController.OnStageEnd(wonTeam);

        if (loseSummoner != null)
        {
            loseSummoner.StageEnd(false);

            yield return SingletonMonoBehaviour<MotionAnimationController>.Instance.Animate(StaticInfoManager.Instance.DirectingInfo.MotionAnimation.SummonerDead);
        }

        if (wonSummoner != null)
            wonSummoner.StageEnd(true);

        // This delay runs even when neither summoner exists.
        yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.WinDirectingDelayTime);

        CameraManager.Instance.Director.ZoomOut();

        if (OnArenaEnd != null)
            OnArenaEnd(wonTeam);
    }

    /// <summary>
    /// Settles a turn after a shot or a skipped turn. The steps always run in the same order: wait
    /// for actors and skills, run interval actions, end trap skills, end the turn, process the
    /// opposing team, process the current team, sync the survivors, then apply the mission gate. It
    /// finishes by clearing IsTurnProcessing.
    /// </summary>
    public IEnumerator CheckTurnEnd(ShotResult info)
    {
        bool alert = false;
        // Polls once per frame until every actor action and every skill reports that it has ended.
        while (!_actorContainer.IsAllEnd() || !_skillActivator.IsAllEnd())
        {
            yield return null;

            // Logs the still-running actors and skills once per call, after the frame counter
            // passes 1000. The alert flag stops it from repeating.
            if(Controllers.FrameController.Instance.FrameCount > 1000 && !alert)
            {
                Debug.LogWarning(string.Format("CheckTurnEnd Delayed!{0}", Environment.NewLine) +
                                 string.Format("DoingActions : {0}{1}", String.Join(",", _actorContainer.GetActionDoingActors()), Environment.NewLine) +
                                 string.Format("DoingSkills : {0}", String.Join(",", _skillActivator.GetDoingSkills())));
                alert = true;
            }
        }
        _actorContainer.ActorRenderQueue();

        // The skills' post delay is waited only when it is non-zero.
        if (_skillActivator.PostDelay != 0)
            yield return new WaitForSeconds(_skillActivator.PostDelay);
        
        Debug.Log("[CheckTurnEnd] AllEnd.");

        // Interval actions run one after another, in the order of the serials the server sent.
        yield return CoroutineManager.StartCoroutine(DoIntervalAction(new List<int>(info.IntervalActions)));

        Debug.Log("[CheckTurnEnd] IntervalAction.");

        // A failed trap on either team ends that team's dummy trap skill.
        if (info.TeamBlackTrapFailed)
        {
            _skillActivator.DummyTrapSkillEnd(global::Common.Types.TeamType.Black);
        }

        if (info.TeamWhiteTrapFailed)
        {
            _skillActivator.DummyTrapSkillEnd(global::Common.Types.TeamType.White);
        }

        var currentTeam = CurrentTurnTeam;
        var oppositeTeam = currentTeam.GetEnemyTeam();

        _actorContainer.TurnEnd(currentTeam);
        _situationController.OnTurnEnd(currentTeam);

        // Faint turns are picked by team. For example, if Black is the current team,
        // enemyFaintTurn is TeamWhiteFaintTurn and currentSummonerFaintTurn is TeamBlackFaintTurn.
        int enemyFaintTurn = oppositeTeam == TeamType.Black ? info.TeamBlackFaintTurn : info.TeamWhiteFaintTurn;
        int currentSummonerFaintTurn = currentTeam == TeamType.Black ? info.TeamBlackFaintTurn : info.TeamWhiteFaintTurn;
        
        // Dead monsters of the opposing team are handled before the opposing summoner's faint and
        // actions.
        yield return CoroutineManager.StartCoroutine(_monsterLifeCycleController.ProcessDeadMonsterRoutine(oppositeTeam));
        
        float summonerFaintDelayTime = 0;
        float summonerFaintProcessTime = 0;

        // Sent after the opposing team's deaths are handled, but before either summoner's faint is
        // applied.
        SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnHaveDoneAllDamage, new EventParamType());

        var oppositeSummoner = _actorContainer.GetSummoner(oppositeTeam);
        // A dead or missing opposing summoner skips faint and summoner actions. The two delays are
        // used only when the faint turn changes; otherwise both waits are zero-length.
        if (oppositeSummoner != null && oppositeSummoner.IsDead == false)
        {
            if (oppositeSummoner.SummonerFaintTurn != enemyFaintTurn)
            {
                summonerFaintDelayTime = StaticInfoManager.Instance.DirectingInfo.PhaseTime.SummonerFaintDelayTime;
                summonerFaintProcessTime = StaticInfoManager.Instance.DirectingInfo.PhaseTime.SummonerFaintProcessTime;
            }

            yield return new WaitForSeconds(summonerFaintDelayTime);

            if (oppositeSummoner.SummonerFaintController != null)
                oppositeSummoner.SummonerFaintController.SetFaintTurn(enemyFaintTurn);

            yield return new WaitForSeconds(summonerFaintProcessTime);

            // The server's summoner action results are applied only to the opposing summoner.
            yield return CoroutineManager.StartCoroutine(oppositeSummoner.DoSummonerAction(new List<ShotResult.Types.SummonerActionResultInfo>(info.SummonerActionResults)));
        }

        Debug.Log("[CheckTurnEnd] SummonerAction.");

        // The current team's dead monsters are handled after the opposing summoner has acted.
        yield return CoroutineManager.StartCoroutine(_monsterLifeCycleController.ProcessDeadMonsterRoutine(currentTeam));
        
        // Reset, so the current summoner's timing does not inherit the delays chosen for the
        // opposing summoner.
        summonerFaintDelayTime = 0;
        summonerFaintProcessTime = 0;

        var currentSummoner = _actorContainer.GetSummoner(currentTeam);
        if (currentSummoner != null && currentSummoner.IsDead == false)
        {
            if (currentSummoner.SummonerFaintTurn != currentSummonerFaintTurn)
            {
                summonerFaintDelayTime = StaticInfoManager.Instance.DirectingInfo.PhaseTime.SummonerFaintDelayTime;
                summonerFaintProcessTime = StaticInfoManager.Instance.DirectingInfo.PhaseTime.SummonerFaintProcessTime;
            }

            yield return new WaitForSeconds(summonerFaintDelayTime);

            if (currentSummoner.SummonerFaintController != null)
                currentSummoner.SummonerFaintController.SetFaintTurn(currentSummonerFaintTurn);

            yield return new WaitForSeconds(summonerFaintProcessTime);
        }

        // Sync HP
        for (int i = 0; i < info.MonsterSyncInfos.Count; ++i)
            SyncAlive(info.MonsterSyncInfos[i]);

        // During a mission, the UI is told that the turn can end, and the coroutine then waits
        // until the mission allows it.
        if (_missionController.Active)
        {
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnTurnEndAvailable, new EventParamType());
            yield return new UnityEngine.WaitUntil(() => _missionController.TurnEndAvailable);
        }

        _actorContainer.ActorRenderQueue();

        // Cleared only after every phase above has finished.
        IsTurnProcessing = false;

        Debug.Log(string.Format("FinishTurn : {0}, ShotInfo size : {1}", info.Pid, info.CalculateSize()));
    }
    
    /// <summary>
    /// Revives capsuled monsters first, then picks them, each step waiting for the previous one.
    /// </summary>
    public IEnumerator ReviveAndPickCapsuledMonsters(TeamType currentTurnTeam, List<int> notReviveActors)
    {
        yield return CoroutineManager.StartCoroutine(_monsterLifeCycleController.ReviveCapsuledMonsters(currentTurnTeam, notReviveActors));
        yield return CoroutineManager.StartCoroutine(_monsterLifeCycleController.PickCapsuledMonsters(currentTurnTeam));
    }

    /// <summary>
    /// Applies a skipped turn. Skill results are attached, the turn controller is marked as
    /// released and shot, and the current team's turn is ended. With no skill results, only the
    /// fixed skip time is waited; otherwise the full CheckTurnEnd runs.
    /// </summary>
    public IEnumerator SkipTurnProcess(global::Dratavex.Network.Protocol.ShotResult shotResult)
    {
        foreach (var skillResultPair in shotResult.SkillResults)
        {
            // Result keys are skill serials, cast to int to match the activator's lookup.
            int serial = (int)skillResultPair.Key;
            // GetActiveSkill may return null for an unknown serial. Such serials are skipped, as in
            // DoIntervalAction.
            SkillImpl skill = _skillActivator.GetActiveSkill(serial);
            if (skill == null)
                continue;
            var skillResultInfos = new List<Controllers.SkillResultInfo>();

            for (int j = 0; j < skillResultPair.Value.SkillResultInfos.Count; ++j)
            {
                var info = skillResultPair.Value.SkillResultInfos[j];
                // The server's 2D position becomes X and Z, with Y set to 0.
                skillResultInfos.Add(new Controllers.SkillResultInfo
                {
                    FrameCount = info.FrameCount,
                    HitActor = _actorContainer.GetActor(info.TargetSerial),
                    Param = new KeyValuePair<SkillResultParameterType, string>((SkillResultParameterType)info.Param.Key, info.Param.Value),
                    Position = new Vector3(info.Position.X, 0, info.Position.Y),
                });
            }

            skill.SetSkillResult(skillResultInfos);
        }

        // Same release-then-shot order as ShotCoroutine.
        _turnController.OnArrowRelease();
        _turnController.OnShot();

        _actorContainer.TurnEnd(CurrentTurnTeam);

        if (shotResult.SkillResults.Count == 0)
            yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.SkipTurnTime);
        else
            yield return CoroutineManager.StartCoroutine(CheckTurnEnd(shotResult));
    }

    public void ProcessAliveGainMp(TeamType currentTurnTeam, int deltaMp)
    {
        // Started and not awaited, so the MP gain plays alongside the rest of NextTurn.
        CoroutineManager.StartCoroutine(_monsterAliveGainMpController.ProcessAliveGainMp(currentTurnTeam, deltaMp));
    }

    /// <summary>
    /// Sets the turn's team and its UTC start time, then starts the elapsed-time coroutine without
    /// waiting for it.
    /// </summary>
    public void ApplyChangeTurn(TeamType currentTurnTeam, DateTime utcStartTime)
    {
        _turnController.OnChangeTurn(currentTurnTeam, utcStartTime);
        CoroutineManager.StartCoroutine(_turnController.TimeElapseProcess());
    }

    /// <summary>
    /// Opens a turn. It sets CurrentTurnTeam, starts the MP gain, and marks which monsters may
    /// shoot. It optionally picks the shooter, notifies the situation, container, skill and AI
    /// controllers, and broadcasts OnChangeTurn. First-turn effects are added when TurnCount is 1.
    /// </summary>
    public IEnumerator NextTurn(global::Common.Types.TeamType currentTurnTeam, int currentTurnserial, int nextTurnChangeMpAmount,
                                              Dictionary<int, int> blackShotRemainTurns, Dictionary<int, int> whiteShotRemainTurns, bool turnSkipped, int currentTurnAliveGainMp)
    {
        CurrentTurnTeam = currentTurnTeam;

        ProcessAliveGainMp(currentTurnTeam, currentTurnAliveGainMp);

        SetShotableMonsters(currentTurnTeam, blackShotRemainTurns, whiteShotRemainTurns);

        // Serial 0 means the server named no shooter, so the current pick stays. A named shooter
        // goes through with the flag set to true, where player picks pass false.
        if (currentTurnserial != 0)
        {
            _pickShotController.ChangeShotActor(currentTurnserial, true);
        }

        _situationController.OnChangeTurn(currentTurnTeam, turnSkipped);
        _actorContainer.BeginNextTurn(currentTurnTeam);

        _skillActivator.TurnStart(currentTurnTeam);
        _aiController.OnChangeTurn(currentTurnTeam, turnSkipped);

        Debug.Log(string.Format("NextTurnChangeMpAmount : {0}", nextTurnChangeMpAmount));

        // When there is no current turn actor, the event reports serial 0.
        var param = new OnChangeTurnParam()
        {
            SkipTurn = turnSkipped,
            Team = currentTurnTeam,
            CurrentTurnSerial = CurrentTurnActor?.Serial ?? 0,
            NextTurnChangeMpAmount = nextTurnChangeMpAmount
        };

        SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnChangeTurn, param);

        // Only on the first turn does the team's summoner get its first-turn effect and
        // OnStartFirstTurn fire.
        if (TurnCount == 1)
        {
            var turnSummoner = _actorContainer.GetSummoner(currentTurnTeam);
            if (turnSummoner != null)
                SingletonMonoBehaviour<EffectManager>.Instance.Attach(turnSummoner.gameObject, turnSummoner.Info.SummonerDirectingInfo?.Situation.FirstTurn?.GetValue());

            if (OnStartFirstTurn != null)
                OnStartFirstTurn();
        }

        // Skipped turns leave the drag restriction untouched.
        if(turnSkipped == false)
            Controllers.DontDragMonsterController.OnChangeTurn(currentTurnTeam, _actorContainer.CurrentTurnActor);

        // The single yield makes NextTurn take one frame as a coroutine.
        yield return null;
    }

    /// <summary>
    /// Waits on the given instruction, usually the next turn, before adding buffs. Targets that are
    /// missing or are not an Actor are skipped.
    /// </summary>
    public IEnumerator AddBuffs(List<BuffInfo> buffs, YieldInstruction nextTurn)
    {
        yield return nextTurn;

        for (int i = 0; i < buffs.Count; ++i)
        {
            var buffInfo = buffs[i];
            
            var buffTarget = _actorContainer.GetActor(buffInfo.TargetSerial) as Actor;
            if (buffTarget == null)
                continue;

            buffTarget.AddBuff(buffInfo.BuffId, buffInfo.BuffLevel, buffInfo.StackCount, buffInfo.IsReset);
        }
    }
    
    /// <summary>
    /// The current TurnCount is passed along with the remaining shot turns for each team.
    /// </summary>
    public void SetShotableMonsters(global::Common.Types.TeamType currentTurnTeam, Dictionary<int, int> blackShotRemainTurns, Dictionary<int, int> whiteShotRemainTurns)
    {
        _pickShotController.SetShotableMonsters(currentTurnTeam, blackShotRemainTurns, whiteShotRemainTurns, TurnCount);
    }

    public void ChangeShotActor(int serial)
    {
        _pickShotController.ChangeShotActor(serial, false);
    }

    /// <summary>
    /// Replays a shot received from the server. It turns off shotable effects and input, raises the
    /// frame rate, and waits for any shot animation. It marks the shot in the turn controller,
    /// casts skills and traps, attaches the server's results, moves the shooter, and then runs
    /// CheckTurnEnd before lowering the frame rate.
    /// </summary>
    public IEnumerator ShotCoroutine(ShotResult info)
    {
        _actorContainer.ShowShotableEffectAll(false);

        DisableInput();

        FPSRateTuner.ToHigh();

        _shotAnimationController.ShotInfoReceive();
        // A routine exists only if the shot animation is running, so without one the shot proceeds
        // at once.
        if (_shotAnimationController.ShotAnimationRoutine != null)
            yield return _shotAnimationController.ShotAnimationRoutine;

        Debug.Log("OnShotStart Progress : 01");

        _turnController.OnArrowRelease();

        // The server's simulated situations are set between the arrow release and the shot.
        _situationController.SetSimulatedSitautions(info.Situations);

        _turnController.OnShot();

        Debug.Log("OnShotStart Progress : 02");
        // If the server's shooter differs from the local turn actor, the server wins and the local
        // actor is replaced, unless no monster here has the server's serial.
        if (CurrentTurnActor == null || CurrentTurnActor.Serial != info.MonsterSerial)
        {
            Debug.LogError(string.Format("Invalid Monster Serial on shot, Original : {0}, Shot : {1}", CurrentTurnActor?.Serial ?? 0, info.MonsterSerial));
            CurrentTurnActor = _actorContainer.GetMonster(info.MonsterSerial);
        }

        var shotMonster = CurrentTurnActor;

        Debug.Log("OnShotStart Progress : 03");

        // Each listed skill is cast by the shooter with no results yet; they are attached further
        // down by serial. The returned skill is not used.
        for (int i = 0; i < info.ActiveSkillInfos.Count; ++i)
        {
            var skill = _skillActivator.ActiveSkill(shotMonster, info.ActiveSkillInfos[i].Id,
                                        info.ActiveSkillInfos[i].Serial, null);
        }

        var enemySummoner = _actorContainer.GetSummoner(shotMonster.Team.GetEnemyTeam());

        // Trap skills are cast from the shooter's enemy summoner, one after another. Each one
        // waits its start time, so traps with start times of 0.5 s and 1.0 s add 1.5 s before the
        // results are attached.
        for (int i = 0; i < info.ActiveTrapSkillInfos.Count; ++i)
        {
            var skill = _skillActivator.ActiveSkill(enemySummoner, info.ActiveTrapSkillInfos[i].Id,
                                        info.ActiveTrapSkillInfos[i].Serial, null);

            _skillActivator.DummyTrapSkillEnd(shotMonster.Team.GetEnemyTeam());

            ShotActionInfo skillInfo = skill.Info.ShotAction;
            yield return new WaitForSeconds(skillInfo.Skill_StartTime);
        }

        Debug.Log("OnShotStart Progress : 04");

        Debug.Log("OnShotStart Progress : 05");

        // Converts the results just as SkipTurnProcess does, and skips any serial with no active
        // skill.
        foreach (var skillResultPair in info.SkillResults)
        {
            int serial = (int)skillResultPair.Key;
            Debug.Log(string.Format("SkillResults Serial : {0}", serial));
            SkillImpl skill = _skillActivator.GetActiveSkill(serial);
            if (skill == null)
                continue;
            var skillResultInfos = new List<Controllers.SkillResultInfo>();

            for (int j = 0; j < skillResultPair.Value.SkillResultInfos.Count; ++j)
            {
                var skillResult = skillResultPair.Value.SkillResultInfos[j];
                skillResultInfos.Add(new Controllers.SkillResultInfo
                {
                    FrameCount = skillResult.FrameCount,
                    HitActor = _actorContainer.GetActor(skillResult.TargetSerial),
                    Param = new KeyValuePair<SkillResultParameterType, string>((SkillResultParameterType)skillResult.Param.Key, skillResult.Param.Value),
                    Position = new Vector3(skillResult.Position.X, 0, skillResult.Position.Y),
                });
            }

            skill.SetSkillResult(skillResultInfos);
        }

        Debug.Log("OnShotStart Progress : 06");
        _skillActivator.Clear();

        // Runs after the results are attached and before the shooter starts moving.
        FrameController.Instance.Reset();

        // The shooter moves only when the result carries positions.
        if(info.Positions.Count > 0)
            shotMonster.Go(info);

        yield return CoroutineManager.StartCoroutine(CheckTurnEnd(info));

        // Returns to the low frame rate only after the whole turn has settled.
        FPSRateTuner.ToLow();
    }

    /// <summary>
    /// Casts an instant skill chosen by the server. The current turn actor's arrow is shown again.
    /// Pick mode ends if the skill is an instant-pick skill, and the pending pick is cancelled
    /// before the cast. Results built here carry no position.
    /// </summary>
    public void ActiveSkill(int actorSerial, int skillId, int skillSerial, Google.Protobuf.Collections.RepeatedField<Dratavex.Network.Protocol.SkillResultInfo> results)
    {
        CurrentTurnActor.ShowArrow();

        var skillInfo = StaticInfoManager.Instance.SkillInfos[skillId];
        // Only skills whose static info names an instant type change the input mode and shotable
        // effects.
        if(skillInfo != null && skillInfo.InstantSkillType != InstantSkillType.None)
        {
            _inputHandler.SetMonsterPickSkillType(InstantSkillType.None);
            _inputHandler.SetReady();

            _actorContainer.ShowShotableEffectAll(true);
        }

        var skillResultInfos = new List<Controllers.SkillResultInfo>();

        for (int j = 0; j < results.Count; ++j)
        {
            var skillResult = results[j];
            skillResultInfos.Add(new Controllers.SkillResultInfo
            {
                FrameCount = skillResult.FrameCount,
                HitActor = _actorContainer.GetActor(skillResult.TargetSerial),
                Param = new KeyValuePair<SkillResultParameterType, string>((SkillResultParameterType)skillResult.Param.Key, skillResult.Param.Value),
            });
        }

        var actor = (Actor)_actorContainer.GetActor(actorSerial);

        _skillActivator.CancelInstantSkillPick();
        _skillActivator.ActiveSkill(actor, skillId, skillSerial, skillResultInfos);

        SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.SkillTargetSelectSfxPath);
    }

    /// <summary>
    /// On an AI turn with AI active, the AI's toggled-skill path runs with its chosen target, and
    /// nothing is reserved.
    /// </summary>
    public void SetReservedActiveSkillId(int skillId, ToggleSkillResult result)
    {
        if (_aiController.Active && _aiController.IsAITurn)
        {
            _aiController.OnActiveToggledInstantSkill(_aiController.SkillTargetSerial);
            return;
        }

        // Select reserves the skill and any other result releases it. Input is set back to Ready
        // either way.
        _skillActivator.SetReservedActiveSkillId(skillId, result == ToggleSkillResult.Select);
        _inputHandler.SetReady();

        var skillInfo = StaticInfoManager.Instance.SkillInfos[skillId];

        // Selecting an instant skill switches input to target picking, hiding the shotable effects
        // and the arrow. Deselecting undoes each of these steps.
        if (skillInfo != null && skillInfo.InstantSkillType != InstantSkillType.None)
        {
            if (result == ToggleSkillResult.Select)
            {
                _inputHandler.SetMonsterPickSkillType(skillInfo.InstantSkillType);
                _skillActivator.InstantSkillPick(CurrentTurnActor.Team, skillId);
                _actorContainer.ShowShotableEffectAll(false);
                CurrentTurnActor.HideArrow();
            }
            else if (result == ToggleSkillResult.Deselect)
            {
                _inputHandler.SetMonsterPickSkillType(InstantSkillType.None);
                _skillActivator.CancelInstantSkillPick();
                _actorContainer.ShowShotableEffectAll(true);
                CurrentTurnActor.ShowArrow();
            }
        }
    }

    public List<int> GetReservedSkillId()
    {
        return _skillActivator.GetReservedSkillId();
    }

    public int GetToggledInstantSkillId()
    {
        return _skillActivator.ToggledInstantSkillId;
    }

    public void ChangeMp(int currentMp, ChangeMpReason reason)
    {
        _skillActivator.ChangeMp(currentMp, reason);
    }

    public void CountDownFinish()
    {
        // Started without waiting, so callers return at once.
        CoroutineManager.StartCoroutine(GameStartProcess());
    }

    /// <summary>
    /// Start-up timeline: wait for the actors' appear effects, add the fight UI delay outside
    /// single missions, raise OnCountDownFinish, wait the game-start delay, then set the ready flag
    /// and raise OnGameStartReady.
    /// </summary>
    private IEnumerator GameStartProcess()
    {
        var delay = _actorContainer.ShowAppearEffects();

        yield return new WaitForSeconds(delay);

        if (SingletonMonoBehaviour<MyInfo>.Instance.IsSingleMission == false)
            yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.FightUIDelayTime);

        if (OnCountDownFinish != null)
            OnCountDownFinish();

        yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.GameStartDelayTime);

        _gameStartReadyed = true;

        if (OnGameStartReady != null)
            OnGameStartReady();
    }

    /// <summary>
    /// The skill is cast with no server results. Its static info is then read by id, and the turn
    /// ends for the team of CurrentTurnActor as read after the wait.
    /// </summary>
    public IEnumerator ReadyForBattle(int skillId, int skillSerial)
    {
        // 시전
        _skillActivator.ActiveSkill(CurrentTurnActor, skillId, skillSerial, null);

        SkillInfo skillInfo = StaticInfoManager.Instance.SkillInfos[skillId];

        // 스킬의 발동시간까지 대기
        yield return new WaitForSeconds(skillInfo.ShotAction.Skill_StartTime);

        // 턴종료
        _actorContainer.TurnEnd(CurrentTurnActor.Team);
    }

    /// <summary>
    /// Snaps each team to its own list of server positions.
    /// </summary>
    public void Snapping(SnappingResult result)
    {
        _actorContainer.Snapping(TeamType.Black, new List<SnappingResult.Types.Position>(result.TeamBlack));
        _actorContainer.Snapping(TeamType.White, new List<SnappingResult.Types.Position>(result.TeamWhite));
    }

    /// <summary>
    /// Applies the server's position, facing, HP and shield to one actor. A missing serial is
    /// logged and skipped. 2D vectors map to X and Z with Y set to 0.
    /// </summary>
    public void SyncAlive(ShotResult.Types.MonsterSyncInfo syncInfo)
    {
        var actor = _actorContainer.GetActor(syncInfo.Serial);

        if (actor == null)
        {
            Debug.LogError(string.Format("Actor not found, Serial : {0}", syncInfo.Serial));
            return;
        }

        actor.Sync(new Vector3(syncInfo.Position.X, 0, syncInfo.Position.Y),
                   new Vector3(syncInfo.Direction.X, 0, syncInfo.Direction.Y),
                   (int)syncInfo.Hp,
                   (int)syncInfo.Shield);
    }

    /// <summary>
    /// Summoners also get their faint turn, and the local player's summoner gets its MP reset with
    /// reason Init. A changed level is applied to any Actor. The base sync runs last in every case.
    /// </summary>
    public void SyncAlive(ResetSingleArenaResult.Types.SyncInfo syncInfo)
    {
        var actor = _actorContainer.GetActor(syncInfo.BaseSyncInfo.Serial);
        if (actor is Actor)
        {
            var monster = actor as Actor;

            if (monster.IsSummoner)
            {
                if (monster.SummonerFaintController != null)
                    monster.SummonerFaintController.SetFaintTurn(syncInfo.FaintTurn);
                if (SingletonMonoBehaviour<MyInfo>.Instance.IsOurTeam(monster) == true)
                    _skillActivator.ChangeMp(syncInfo.Mana, ChangeMpReason.Init);
            }

            if (monster.Level != syncInfo.BaseSyncInfo.Level)
                monster.Info.ChangeLevel(syncInfo.BaseSyncInfo.Level);
        }
        SyncAlive(syncInfo.BaseSyncInfo);
    }

    /// <summary>
    /// Returns quietly when called before Init or when the team has no summoner.
    /// </summary>
    public void Speech(SpeechInfo speechInfo)
    {
        if (_actorContainer == null) return;
        var summoner = _actorContainer.GetSummoner((TeamType)speechInfo.Team);
        if (summoner == null) return;

        summoner.ShowEmotion(speechInfo.Speech);
    }

    #region ITouchHandler

    /// <summary>
    /// Adds up the usage cost of reserved skills marked as deadly cost. For example, reserved
    /// skills costing 20 (deadly) and 30 (not deadly) give 20. The shot animation then starts. It
    /// always reports the release as handled.
    /// </summary>
    public bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position)
    {
        var reservedSkillIds = GetReservedSkillId();
        int deadlyCost = 0;

        for (int i = 0; i < reservedSkillIds.Count; ++i)
        {
            var skillInfo = StaticInfoManager.Instance.SkillInfos[reservedSkillIds[i]];
            if (skillInfo.ShotAction.IsDeadlySkillCost)
                deadlyCost += skillInfo.UsingCost;
        }

        ShotAnimation(reservedSkillIds, deadlyCost);

        return true;
    }

    /// <summary>
    /// Pressing or dragging the arrow raises the frame rate, and any other arrow state lowers it.
    /// </summary>
    public bool OnShotInputChanged(int monsterSerial, SyncArrowState state, Vector3 worldPosition)
    {
        if (state == SyncArrowState.Press || state == SyncArrowState.Drag)
            FPSRateTuner.ToHigh();
        else
            FPSRateTuner.ToLow();

        return true;
    }

    /// <summary>
    /// On the local player's turn, a pick needs Ready input, a monster from the turn actor's team,
    /// and a monster that can still shoot. Outside the local turn, only arena matches check
    /// CanShot. A pick the monster cannot make sends OnFailPickMonster with AlreadyShoted.
    /// </summary>
    public bool OnChangeShotActor(int monsterSerial)
    {
        var newMonster = _actorContainer.GetMonster(monsterSerial);

        if(SingletonMonoBehaviour<MyInfo>.Instance.IsOurTeam(_actorContainer.CurrentTurnActor.Team))
        {
            // 공격 가능 상태가 아니면
            if (_inputHandler.CurrentState != InputHandler.State.Ready)
                return false;

            // 차례인 몬스터와 클릭한 몬스터의 팀이 서로 다르다
            if (_actorContainer.CurrentTurnActor.Team != newMonster.Team)
                return false;

            if (!_pickShotController.CanShot(newMonster))
            {
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnFailPickMonster, new OnFailPickMonsterParam(monsterSerial, FailPickMonsterReason.AlreadyShoted));
                return false;
            }
        }
        else if(SingletonMonoBehaviour<MyInfo>.Instance.MatchType == ArenaMatchType.Arena)
        {
            if (!_pickShotController.CanShot(newMonster))
            {
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnFailPickMonster, new OnFailPickMonsterParam(monsterSerial, FailPickMonsterReason.AlreadyShoted));
                return false;
            }
        }

        // A pick that passes is applied with the flag false, unlike server-named shooters in
        // NextTurn.
        _pickShotController.ChangeShotActor(monsterSerial, false);

        return true;
    }

    /// <summary>
    /// Returns null with a logged error when the serial has no actor. On an AI turn with AI active,
    /// the AI's skill id replaces the player's toggled id.
    /// </summary>
    public ActiveInstanceSkill CreateActiveInstantSkillInfo(int monsterSerial)
    {
        var actor = (Actor)_actorContainer.GetActor(monsterSerial);

        if (actor == null)
        {
            Debug.LogError(string.Format("Actor not found, Serial : {0}", monsterSerial));
            return null;
        }

        int toggledSkillId = GetToggledInstantSkillId();
        if (_aiController.Active == true && _aiController.IsAITurn == true)
            toggledSkillId = _aiController.UseSkillId;

        return _skillActivator.CreateActiveInstantSkillInfo(actor, toggledSkillId);
    }

    /// <summary>
    /// Fails when there is no actor or input is not Ready. Otherwise the activator decides for the
    /// toggled skill.
    /// </summary>
    public bool OnActiveToggledInstantSkill(int monsterSerial)
    {
        var actor = (Actor)_actorContainer.GetActor(monsterSerial);

        if (actor == null)
        {
            return false;
        }

        // 공격 가능 상태가 아니면
        if (_inputHandler.CurrentState != InputHandler.State.Ready)
            return false;

        return _skillActivator.CanActiveInstantSkill(actor, GetToggledInstantSkillId());
    }

    public void SetMonsterHeader(GameObject header, int serial)
    {
        var actor = _actorContainer.GetMonster(serial);

        if (actor == null)
        {
            Debug.LogError(string.Format("Monster not found, Serial : {0}", serial));
            return;
        }

        actor.SetMonsterHeader(header);
    }

    public void SetSummonerDamageUI(GameObject summonerDamageUI, bool isMyTeam)
    {
        // Picks the local player's team or the enemy team, then attaches the UI to that team's
        // summoner if one exists.
        var actor = _actorContainer.GetSummoner(isMyTeam ? SingletonMonoBehaviour<MyInfo>.Instance.Team : SingletonMonoBehaviour<MyInfo>.Instance.GetEnemyTeamType());

        if (actor == null)
        {
            return;
        }

        actor.SetSummonerDamageUI(summonerDamageUI);
    }
    #endregion

    #region AccessSystem

    /// <summary>
    /// Mission id 1 blocks toggling skills; the call then reports Locked.
    /// </summary>
    public ToggleSkillResult ToggleSkill(int skillId)
    {
        if (SingletonMonoBehaviour<MyInfo>.Instance.SelectedMissionId == 1)
            return ToggleSkillResult.Locked;

        // Other missions toggle through the activator for the current turn actor, with the flag
        // false.
        return _skillActivator.ToggleSkill(CurrentTurnActor, skillId, false);
    }

    public void SetShotTimer(GameObject timer)
    {
        _turnController.SetShotTimer(timer);
    }

    /// <summary>
    /// Summoners and monsters leave through different container calls. Removing the monster whose
    /// turn is active first clears the turn controller's shot monster. Actors that are not an Actor
    /// are removed by team and serial.
    /// </summary>
    public void RemoveAlive(int serial)
    {
        var actor = _actorContainer.GetActor(serial);

        if (actor == null)
        {
            Debug.LogError(string.Format("Actor not found, Serial : {0}", serial));
            return;
        }

        if (actor is Actor)
        {
            var monster = actor as Actor;
            if (monster.IsSummoner)
            {
                _actorContainer.RemoveSummoner(serial);
            }
            else
            {
                if (monster.IsActiveTurn)
                    _turnController.SetShotMonster(null);
                _actorContainer.RemoveMonster(serial);
            }
        }
        else
        {
            _actorContainer.RemoveAlive(actor.Team, serial);
        }
    }

    /// <summary>
    /// Visits the team's monsters first and its summoner last.
    /// </summary>
    public void ActorForEach(TeamType team, Action<Actor> action)
    {
        var monsters = _actorContainer.GetMonsters(team);

        foreach(var monster in monsters)
        {
            action(monster);
        }

        var summoner = _actorContainer.GetSummoner(team);
        action(summoner);
    }

    public void SetControllableTurnSeconds(int time)
    {
        _turnController.TotalTurnSeconds = time;
    }

    public void TimeOver(int deltaHp)
    {
        _turnController.TimeOver(deltaHp);
    }

    #endregion

    #region MissionRelated
    
    public void OnResetMission(int stepIndex)
    {
        _missionController.OnResetMission(stepIndex);
    }

    public void OnRetryMission()
    {
        _missionController.OnRetryMission();
    }

    public void OnEndMission()
    {
        _missionController.OnEndMission();
    }
    #endregion

    public void ClearSkillCoolTimes()
    {
        _skillActivator.ClearCoolTimes();
    }

    public void ForceEndAllSkills()
    {
        _skillActivator.ForceEndAllSkills();
    }

    public void DisableInput()
    {
        _inputHandler.SetCant();
    }

    public void EnableInput()
    {
        _inputHandler.SetReady();
    }

    /// <summary>
    /// The shooter is the current team's summoner. Emotions on both summoners are cancelled before
    /// the animation plays. OnSkillActive is sent only when skills were reserved.
    /// </summary>
    public void ShotAnimation(List<int> skillIds, int deadlySkillCost)
    {
        var shooter = _actorContainer.GetSummoner(CurrentTurnActor.Team);

        var blackSummoner = _actorContainer.GetSummoner(TeamType.Black);
        if (blackSummoner != null)
            blackSummoner.CancelEmotion();

        var whiteSummoner = _actorContainer.GetSummoner(TeamType.White);
        if (whiteSummoner != null)
            whiteSummoner.CancelEmotion();

        _shotAnimationController.ShotAnimation(shooter, skillIds.Count, deadlySkillCost);
        
        if (skillIds.Count != 0)
        {
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillActive, new OnSkillActiveParam(skillIds, SingletonMonoBehaviour<MyInfo>.Instance.IsOurTeam(CurrentTurnActor)));
        }
    }
    
    public List<SkillActivator.SkillLevelInfo> GetTeamSkillList(TeamType team)
    {
        return _skillActivator.GetTeamSkillList(team);
    }

    /// <summary>
    /// Runs each skill's interval action to completion before the next, skipping serials with no
    /// active skill.
    /// </summary>
    private IEnumerator DoIntervalAction(List<int> skillSerials)
    {
        for (int i = 0; i < skillSerials.Count; ++i)
        {
            var skill = _skillActivator.GetActiveSkill(skillSerials[i]);
            if (skill == null)
                continue;

            yield return CoroutineManager.StartCoroutine(skill.DoIntervalAction());
        }
    }

    public bool OnSelectActor(int serial)
    {
        return true;
    }

	/// <summary>
	/// Rejects a result while a turn change is in progress, or when the shooter's team is not the
	/// current turn team. A serial with no monster here is let through, and ShotCoroutine then
	/// settles the shooter.
	/// </summary>
	public bool CanDoShotResult(ShotResult shotResult)
	{
        if (IsChangeTurnProcessing)
        {
            Debug.Log("Cannot apply ShotResult, IsChangeTurnProcessing");
            return false;
        }

        var shotMonster = _actorContainer.GetMonster(shotResult.MonsterSerial);
        if (shotMonster == null)
        {
            Debug.Log(string.Format("Shot Monster not found, Serial : {0}", shotResult.MonsterSerial));
            return true;
        }

        if (CurrentTurnTeam != shotMonster.Team)
        {
            Debug.Log(string.Format("Invalid ShotMonster Team! ShotMonster Team : {0}, CurrentTurnTeam : {1}",
                shotMonster.Team, this.CurrentTurnTeam));
            return false;
        }

        return true;
	}

    /// <summary>
    /// Applies the server's cooldowns first, then resets MP with reason Init.
    /// </summary>
    public void Sync(PlayerSyncInfo info)
    {
        foreach (PlayerSyncInfo.Types.CoolTimePair coolTime in info.CoolTimes)
        {
            _skillActivator.SetCoolTime(coolTime.Id, coolTime.CoolTime);
        }

        _skillActivator.ChangeMp(info.Mana, ChangeMpReason.Init);
    }
}
