/*
 * Drives one battle participant on the client, either a summoner or a monster. Init reads the
 * actor's static data into BaseInfo and builds the controllers for its role, then registers
 * OnFixedUpdate with the frame controller so those controllers advance each fixed tick. Server
 * shot results enter through Go, which starts movement and hands combo, sling and auto actions to
 * the right controllers. Sync and SyncPosition bring position, hp and facing in line with
 * authoritative values. Press, Drag and Release steer the aiming arrow. BeginNextTurn, TurnEnd and
 * ChangeMode attach and detach effects by the serials EffectManager returns, where a serial of
 * zero means nothing is attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using Common.StaticData;
using Common.StaticData.Action;
using Common.StaticData.Actor;
using Common.StaticInfo;
using Controllers;
using UnityEngine;
using TeamType = Common.Types.TeamType;
using AttackType = Common.Types.AttackType;

[SelectionBase]
public class Actor : ActorBase
{
    #region SharedData

    /// <summary>
    /// Colours shared by every Actor instance. They are parsed once from the ColorInfo HTML colour
    /// strings and used for the outline that ShowShotableEffect draws.
    /// </summary>
    private class SharedData
    {
        public Color MyTeamShotableColor;
        public Color EnemyTeamShotableColor;
        public Color ShotDisableColor;
    }

    /// <summary>
    /// Stays null until the first Init call creates it. Later actors reuse the same instance and do
    /// not parse the strings again.
    /// </summary>
    private static SharedData _sharedData;

    #endregion

    #region BaseInfo

    /// <summary>
    /// Holds one actor's static data. The constructor resolves the actor info and any action, move
    /// and directing infos by id. ApplyLevelData resolves the rows that depend on level. Hp and
    /// Shield are read live from the HpController, and MaxHp is read from the status controller.
    /// </summary>
    public class BaseInfo
    {
        private Actor _owner;
        
        private Rule.IStatusController _statusCont;
        private HpController _hpCont;

        private int _serial;
        private int _id;
        int _level;
        bool _isMono;
        TeamType _team;
        
        /// <summary>
        /// The level argument is not stored directly. ChangeLevel runs as the last step, because
        /// ApplyLevelData reads SummonerActionInfo, which must already be resolved by then.
        /// </summary>
        public BaseInfo(Actor owner, Rule.IStatusController statusCont, HpController hpCont, int serial, int id, int level, bool isMono, TeamType team)
        {
            _owner = owner;
            _statusCont = statusCont;
            _hpCont = hpCont;

            _serial = serial;
            _id = id;
            _isMono = isMono;
            _team = team;

            ActorInfo = StaticInfoManager.Instance.ActorInfos[Id];

            // An info id of zero means the actor has no such action, so the matching property
            // stays null.
            if (0 != ActorInfo.ComboActionInfoId)
                ComboActionInfo = StaticInfoManager.Instance.ComboActionInfos[ActorInfo.ComboActionInfoId];
            if (0 != ActorInfo.SlingActionInfoId)
                SlingActionInfo = StaticInfoManager.Instance.SlingActionInfos[ActorInfo.SlingActionInfoId];
            if (0 != ActorInfo.AutoActionInfoId)
                AutoActionInfo = StaticInfoManager.Instance.AutoActionInfos[ActorInfo.AutoActionInfoId];
            if (0 != ActorInfo.SummonerActionInfoId)
                SummonerActionInfo = StaticInfoManager.Instance.SummonerActionInfos[ActorInfo.SummonerActionInfoId];
            // MoveInfoId is converted with Convert.ToInt32, and zero means no move info.
            int moveId = System.Convert.ToInt32(ActorInfo.MoveInfoId);
            if (0 != moveId)
            {
                MoveInfo = StaticInfoManager.Instance.MoveInfos[System.Convert.ToInt32(ActorInfo.MoveInfoId)];
            }
            // Summoner directing data is looked up by the actor's own Id, not by a separate info
            // id.
            if (Common.Types.ActorType.Summoner == ActorInfo.Type)
            {
                SummonerDirectingInfo = StaticInfoManager.Instance.SummonerDirectingInfos[Id];
            }

            ChangeLevel(level);
        }

        /// <summary>
        /// Stores the new level and re-resolves the rows that depend on level. The id-keyed infos
        /// set in the constructor do not change.
        /// </summary>
        public void ChangeLevel(int level)
        {
            _level = level;
            ApplyLevelData();
        }

        /// <summary>
        /// IsMono selects MonoStaticInfoManager or StaticInfoManager. Both are keyed by (Id,
        /// Level). For example, id 7 at level 3 looks up key (7, 3). The summoner action parameter
        /// row is fetched only when the actor has a summoner action.
        /// </summary>
        void ApplyLevelData()
        {
            if (false == IsMono)
            {
                TableInfo = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(Id, Level));

                if (null != SummonerActionInfo)
                    SummonerActionTableInfo = StaticInfoManager.Instance.SummonerActionParamTable.Get(new IntegerKeyType(SummonerActionInfo.Id, Level));
            }
            else
            {
                TableInfo = MonoStaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(Id, Level));

                if (null != SummonerActionInfo)
                    SummonerActionTableInfo = MonoStaticInfoManager.Instance.SummonerActionParamTable.Get(new IntegerKeyType(SummonerActionInfo.Id, Level));
            }
        }

        public int Serial { get { return _serial; } }
        public int Id { get { return _id; } }
        public int Level { get { return _level; } }
        public bool IsMono { get { return _isMono; } }
        public TeamType Team { get { return _team; } }

        public Common.StaticData.Actor.ActorInfo ActorInfo { get; private set; }
        public Common.StaticData.ComboAction.ComboActionInfo ComboActionInfo { get; private set; }
        public Common.StaticData.SlingAction.SlingActionInfo SlingActionInfo { get; private set; }
        public Common.StaticData.AutoAction.AutoActionInfo AutoActionInfo { get; private set; }
        public Common.StaticData.SummonerAction.SummonerActionInfo SummonerActionInfo { get; private set; }
        public Common.StaticData.Actor.ActorTable TableInfo { get; private set; }
        public Common.StaticData.SummonerAction.SummonerActionParam SummonerActionTableInfo { get; private set; }
        public MoveInfo MoveInfo { get; private set; }
        public SummonerDirectingInfo SummonerDirectingInfo { get; private set; }

        /// <summary>
        /// The float returned by the status controller is truncated to int.
        /// </summary>
        public int MaxHp { get { return (int)_statusCont.GetMaxHp(_owner); } }
        /// <summary>
        /// Returns 0 when there is no HpController.
        /// </summary>
        public int Hp { get { return _hpCont?.Hp ?? 0; } }
        public int Shield { get { return _hpCont?.Shield ?? 0; } }

        /// <summary>
        /// Looks up the parameter row by (combo action id, level, table type) in the mono or normal
        /// table, chosen by IsMono. It returns the row's summoner value when the target is a
        /// summoner and its monster value otherwise. So the same row can yield different numbers
        /// for two targets.
        /// </summary>
        public float GetComboActionTableValue(Actor target, Common.Types.ActionTableType type)
        {
            MonsterActionParam param = null;
            if(false == IsMono)
                param = StaticInfoManager.Instance.ComboActionParamTable[new ActionKeyType(ComboActionInfo.Id, Level, type)];
            else
                param = MonoStaticInfoManager.Instance.ComboActionParamTable[new ActionKeyType(ComboActionInfo.Id, Level, type)];

            if (target.IsSummoner)
                return param.SummonerValue;
            else
                return param.MonsterValue;
        }

        /// <summary>
        /// Works like GetComboActionTableValue, but is keyed by the sling action id in the sling
        /// parameter tables.
        /// </summary>
        public float GetSlingActionTableValue(Actor target, Common.Types.ActionTableType type)
        {
            MonsterActionParam param = null;
            if (false == IsMono)
                param = StaticInfoManager.Instance.SlingActionParamTable[new ActionKeyType(SlingActionInfo.Id, Level, type)];
            else
                param = MonoStaticInfoManager.Instance.SlingActionParamTable[new ActionKeyType(SlingActionInfo.Id, Level, type)];

            if (target.IsSummoner)
                return param.SummonerValue;
            else
                return param.MonsterValue;
        }
    }
    #endregion
    
    /// <summary>
    /// Raised from Arrived after the skill and sling controllers have been told of the arrival.
    /// </summary>
    public delegate void OnArrivedFunc(Actor actor);
    public event OnArrivedFunc OnArrived;

    /// <summary>
    /// Raised from Revive before the model is reactivated. It carries the hp rate given to Revive.
    /// </summary>
    public delegate void OnReviveFunc(Actor revivedMonster, float hpRate);
    public event OnReviveFunc OnRevive;

    /// <summary>
    /// Raised from Hit only for skill hits, after the defender starts shaking and before any freeze
    /// is applied.
    /// </summary>
    public delegate void OnSkillHitFunc(Actor attacker, ActorBase defender, int skillId);
    public event OnSkillHitFunc OnSkillHit;

    public override event OnDamagedFunc OnDamaged;
    public override event OnHpChangeFunc OnHpChanged;
    public override event OnDeadFunc OnDead;
    
    /// <summary>
    /// Which of these are created depends on the role chosen in Init. Summoners get the faint and
    /// revive controllers. Monsters get move, normal hit, input, combo, sling, auto and capsule
    /// controllers. The others are created for both, so the role-specific ones stay null for the
    /// other role.
    /// </summary>
    MoveController _moveCont = null;
    NormalHitController _normalHitCont = null;
    ModelController _modelCont = null;
    SkillController _skillCont = null;
    ComboActionController _comboActionCont = null;
    SlingActionController _slingActionCont = null;
    AutoActionController _autoActionCont = null;
    Controllers.IInputController _inputController = null;
    HpController _hpCont = null;
    ScaleController _scaleCont = null;
    RotationController _rotationCont = null;
    BuffController _buffCont = null;
    PressController _pressCont = null;
    MonsterCapsuleController _monsterCapsuleCont = null;
    DirectingMoveController _directingMoveCont = null;
    SummonerFaintcontroller _summonerFaintCont;
    ReviveController _reviveCont = null;

    private ActorContainer _actorContainer = null;
    private BaseInfo _info = null;
    /// <summary>
    /// Captured at the end of Init from the spawn transform, and restored by
    /// SettingFirstPositionFromTest.
    /// </summary>
    private Vector3 _firstPosition { get; set; }

    public Vector3 FirstPosition
    {
        get
        {
            return _firstPosition;
        }
    }

    /// <summary>
    /// Returns 0 for actors without a faint controller, that is, monsters.
    /// </summary>
    public int SummonerFaintTurn
    {
        get
        {
            return _summonerFaintCont?.FaintTurn ?? 0;
        }
    }

    /// <summary>
    /// Picks the small-monster bounce count when the move does not stop on hit, and the
    /// large-monster count when it does. It reads Info.MoveInfo, which is null when the actor has
    /// no move info id.
    /// </summary>
    public int GuideLineMonsterBoundCount
    {
        get
        {
            if (false == this.Info.MoveInfo.StopWhenHit)
                return StaticInfoManager.Instance.ArrowInfo.GuideLine.SmallMonsterBoundCount;
            else
                return StaticInfoManager.Instance.ArrowInfo.GuideLine.LargeMonsterBoundCount;
        }
    }

    public int PositionIndex { get; private set; }
    /// <summary>
    /// Set to false while the SyncPos coroutine is moving the transform, and back to true when it
    /// snaps to the target.
    /// </summary>
    private bool _isSyncPositionDone = true;
    public override bool IsSyncPositionDone
    {
        get
        {
            return _isSyncPositionDone;
        }

        protected set
        {
            _isSyncPositionDone = value;
        }
    }

    /// <summary>
    /// Handle of the running SyncPos coroutine, kept so that a newer sync can stop it first.
    /// </summary>
    private YieldInstruction _syncCoroutine;
    /// <summary>
    /// Remaining turns of combo seal. TurnEnd decrements it, and CanComboAction allows combo only
    /// when it is zero or below.
    /// </summary>
    private int _sealComboTurnCount = 0;
    /// <summary>
    /// These serials come from EffectManager.Attach. Zero means no effect is held, and every Detach
    /// in this class is followed by a reset to zero.
    /// </summary>
    private int _idleEffectSerial = 0;
    private int _sealComboEffectSerial = 0;
    private int _shotReadyEffectSerial = 0;
    private int _attackTurnIdleEffectSerial = 0;
    private int _enemyNextTurnEffectSerial = 0;
    /// <summary>
    /// Remaining turns of skill seal, counted down in TurnEnd in the same way as the combo seal.
    /// </summary>
    private int _sealSkillTurnCount = 0;
    private int _sealSkillEffectSerial = 0;
    private int _shotableEffectSerial = 0;
    private int _notShotableEffectSerial = 0;
    private int _barrierEffectSerial = 0;
    /// <summary>
    /// Allocated once in Init and refilled for each OnSpecialAttack message, so Hit does not
    /// allocate per back attack or counter.
    /// </summary>
    private Events.OnSpecialAttackParam _specialAttackParam = null;

    // 동작 종료를 기다림
    bool _isComboActionAnimationWaiting = false;
    /// <summary>
    /// Set by the delayed-start coroutines. The matching Stop method clears the flag, so a start
    /// still waiting on its delay is dropped.
    /// </summary>
    bool _isSlingActionAnimationWaiting = false;
    bool _isAutoActionAnimationWaiting = false;
    bool _isSummonerActionAnimationWaiting = false;

    public BaseInfo Info { get { return _info; } }

    public int MaxHp { get { return _info.MaxHp; } }
    public int Hp { get { return _hpCont?.Hp ?? 0; } }
    public int Shield { get { return _hpCont?.Shield ?? 0; } }
    public override int Id { get { return _info.Id; } }
    public int Level { get { return _info.Level; } }
    /// <summary>
    /// Only Hp counts, so an actor with 0 hp and some shield is dead.
    /// </summary>
    public override bool IsDead { get { return Hp <= 0; } }
    public bool IsActiveTeam { get; private set; }
    public bool IsActiveTurn { get; private set; }

    /// <summary>
    /// True only when no seal turns remain and a combo action info id is configured.
    /// </summary>
    public bool CanComboAction {  get { return _sealComboTurnCount <= 0
        && 0 != _info.ActorInfo.ComboActionInfoId; } }

    public bool IsStrongComboAction { get { return _buffCont?.IsStrongComboAction() ?? false; } }
    public bool IsStrongSlingAction { get { return _buffCont?.IsStrongSlingAction() ?? false; } }
    /// <summary>
    /// Auto actions count as strong only outside the actor's own active turn, and only while the
    /// strong-combo buff holds.
    /// </summary>
    public bool IsStrongAutoAction { get { return (IsActiveTurn == false) && IsStrongComboAction; } }
    public bool IsStrongNormalHit { get { return _buffCont?.IsStrongNormalHit() ?? false; } }

    public override int Serial { get { return _info.Serial; } }
    public override TeamType Team { get { return _info.Team; } }
    /// <summary>
    /// Black maps to White, and any other team maps to Black.
    /// </summary>
    public override TeamType OtherTeam { get { return Team == TeamType.Black ? TeamType.White : TeamType.Black; } }
    public override float DefenseSize { get { return Info.ActorInfo.DefenseSize; } }
    public bool IsSummoner { get { return Info.ActorInfo.Type == Common.Types.ActorType.Summoner; } }
    public bool IsShotable { get; private set; }


    public GameObject CurrentModel { get { return _modelCont == null ? null : _modelCont.CurrentModel; } }
    public HpController HpController { get { return _hpCont; } }
    public MoveController MoveController { get { return _moveCont; } }
    public AnimationController AnimationController { get { return _modelCont == null ? null : _modelCont.Animation; } }
    public ComboActionController ComboActionController { get { return _comboActionCont; } }
    public SlingActionController SlingActionController { get { return _slingActionCont; } }
    public AutoActionController AutoActionController { get { return _autoActionCont; } }
    public MonsterCapsuleController MonsterCapsuleController { get { return _monsterCapsuleCont; } }
    public DirectingMoveController DirectingMoveController { get { return _directingMoveCont; } }
    public SummonerFaintcontroller SummonerFaintController { get { return _summonerFaintCont; } }
    public ReviveController ReviveController { get { return _reviveCont; } }
    public SphereCollider DefenseCollider { get { return _defenseCollider; } }
    public GameObject SummonerDamageUI { get { return _summonerDamageUI; } }


    /// <summary>
    /// Handle of the pending Unfreeze coroutine. Freeze stops it before starting a new one, so only
    /// the latest freeze's duration applies.
    /// </summary>
    private YieldInstruction freeze = null;

    /// <summary>
    /// The interpolation coroutine for a remote player's arrow, together with the last arrow
    /// position received, which is where the next interpolation starts.
    /// </summary>
    private YieldInstruction _syncArrowRoutine = null;
    private Vector3 _lastArrowSyncPosition;

    // 충돌
    SphereCollider _defenseCollider;

    // 몬스터 머리
    GameObject _monsterHeader;
    // 소환사 데미지UI
    GameObject _summonerDamageUI;

    // 소환사 전용
    Actions.SummonerAction.ISummonerAction _summonerAction;

    /// <summary>
    /// Filled in Init from the guide line's MaxBoundCount.
    /// </summary>
    public int MaxGuideLineBoundCount;

    /// <summary>
    /// For example, team Black, id 12 and serial 3 give "Black12(3)".
    /// </summary>
    public override string ToString()
    {
        return $"{Team}{Id}({Serial})";
    }

    /// <summary>
    /// Called by the frame controller once Init has subscribed it. Controllers tick in a fixed
    /// order: normal hit, move, combo, sling, auto, directing move, skill. The move controller gets
    /// the delta from Time.fixedDeltaTime.
    /// </summary>
    public void OnFixedUpdate(float fixedDeltaTime, int frameCount)
    {
        float delta = Time.fixedDeltaTime;

        _normalHitCont?.FixedUpdate(frameCount);
        _moveCont?.FixedUpdate(delta, frameCount);
        _comboActionCont?.FixedUpdate(frameCount);
        _slingActionCont?.FixedUpdate(frameCount);
        _autoActionCont?.FixedUpdate(frameCount);
        _directingMoveCont?.FixedUpdate(frameCount);
        _skillCont?.FixedUpdate(frameCount);

        // The blob shadow mirrors whether the current model is active in the hierarchy, and it
        // follows the model controller's shadow position each tick.
        if (_modelCont != null && _modelCont.CurrentModel != null && _shadowProjector != null)
        {
            // 혹시할일 없겠지만 액터가 켜질때도 끄자
            if (_shadowProjector.gameObject.activeInHierarchy != _modelCont.CurrentModel.activeInHierarchy)
                _shadowProjector.gameObject.SetActive(_modelCont.CurrentModel.activeInHierarchy);

            _shadowProjector.gameObject.transform.position = _modelCont.ShadowPosition;
        }
    }

    public ActorContainer GetActorContainer()
    {
        return _actorContainer;
    }

    /// <summary>
    /// Turns network number parameters into client ActionParam values. Type is cast numerically to
    /// the client enum, and the other fields are copied.
    /// </summary>
    static Func<Dratavex.Network.Protocol.ShotResult.Types.NumberActionResultParam, ActionParam<float>> _conv1 = p => new ActionParam<float>
    {
        Type = (Common.Types.ActionResultParamType)p.Type,
        Frame = p.Frame,
        Index = p.Index,
        Param = p.Param
    };

    /// <summary>
    /// Network 2D vectors lie on the ground plane, so X maps to x and Y maps to z, with height 0.
    /// For example, (2, 5) becomes (2, 0, 5).
    /// </summary>
    static Func<Dratavex.Network.Protocol.ShotResult.Types.Vector2ActionResultParam, ActionParam<Vector3>> _conv3 = p => new ActionParam<Vector3>
    {
        Type = (Common.Types.ActionResultParamType)p.Type,
        Frame = p.Frame,
        Index = p.Index,
        Param = new Vector3(p.Param.X, 0, p.Param.Y)
    };

    /// <summary>
    /// Must run before any other member, because it creates BaseInfo, the HpController and every
    /// controller the other methods use.
    /// </summary>
    public override void Init(ActorContainer actorContainer, Rule.IStatusController statusController,
        int serial, int id, int level, TeamType team, int hp, int shield, int positionIndex)
    {
        // Lazily fills the shared colours. The bool results of TryParseHtmlString are ignored.
        if (null == _sharedData)
        {
            _sharedData = new SharedData();

            ColorUtility.TryParseHtmlString(StaticInfoManager.Instance.ColorInfo.MyTeamShotAbleColor, out _sharedData.MyTeamShotableColor);
            ColorUtility.TryParseHtmlString(StaticInfoManager.Instance.ColorInfo.EnemyTeamShotAbleColor, out _sharedData.EnemyTeamShotableColor);
            ColorUtility.TryParseHtmlString(StaticInfoManager.Instance.ColorInfo.ShotDisableColor, out _sharedData.ShotDisableColor);
        }

        // Without this subscription none of the controllers would receive fixed ticks.
        Controllers.FrameController.Instance.OnFixedUpdate += OnFixedUpdate;

        IsActiveTurn = false;

        _actorContainer = actorContainer;
        this.statusController = statusController;

        // A missing entry is only logged here, and the method carries on.
        var staticActorInfo = StaticInfoManager.Instance.ActorInfos[id];
        if (staticActorInfo == null)
        {
            Debug.Log($"StaticInfo is null Id : {id}, Count : {StaticInfoManager.Instance.ActorInfos.Count()}, Path : {StaticInfoManager.Instance.ResourcePath}");
        }

        PositionIndex = positionIndex;

        // The HpController is created before BaseInfo because BaseInfo keeps a reference to it. Hp
        // and shield are set only after BaseInfo exists.
        _hpCont = new HpController(this);
        // IsMonoStage decides whether BaseInfo reads the mono tables or the normal tables.
        _info = new BaseInfo(this, statusController, _hpCont, serial, id, level, DynamicInfo.MyInfo.Instance.IsMonoStage, team);
        _hpCont.Init(hp, shield);

        // Shake moves position only, not rotation.
        ShakeCont = gameObject.AddComponent<ShakeController>();
        ShakeCont.ShakePosition = true;
        ShakeCont.ShakeRotation = false;

        _scaleCont = new ScaleController(this);

        _rotationCont = new RotationController(this);
        _buffCont = new BuffController(this);
        _pressCont = new PressController(this);
        _directingMoveCont = new DirectingMoveController(this);

        // OnModelChanged is subscribed before Init, so the model set during Init already retargets
        // the shake controller.
        _modelCont = new ModelController(this);
        _modelCont.OnModelChanged += OnModelChanged;
        _modelCont.Init();

        _skillCont = new SkillController(this);

        // The branch is chosen from the static actor info: summoners get faint and revive
        // handling, everything else gets the monster controllers.
        if (Common.Types.ActorType.Summoner == staticActorInfo.Type)
        {
            _summonerFaintCont = new SummonerFaintcontroller(this);
            _reviveCont = new ReviveController(this);

            if (Info.ActorInfo.SummonerActionInfoId != 0)
            {
                // 소환사 스킬 생성
                StringBuilder sb = new StringBuilder();
                sb.Append("Actions.SummonerAction.");
                sb.Append(Info.SummonerActionInfo.GetType().Name);
                Type type = Type.GetType(sb.ToString());
                _summonerAction = Activator.CreateInstance(type, Info.SummonerActionInfo) as Actions.SummonerAction.ISummonerAction;
                _summonerAction.Init(this);
            }
        }
        else
        {
            _moveCont = new MoveController(this);
            _normalHitCont = new NormalHitController(this);

            // UserConfig를 읽어 프리뷰 설정 후 객체를 생성하도록 함
            if (GameManager.Instance.UserConfig.InputType == Common.Types.InputType.Old)
            {
                _inputController = new InputController2(this);
            }
            else
            {
                _inputController = new InputController(this);
            }

            _comboActionCont = new ComboActionController(this);
            _slingActionCont = new SlingActionController(this);
            _autoActionCont = new AutoActionController(this);
            _monsterCapsuleCont = new MonsterCapsuleController(this);

            // Each controller's Init runs only after all monster controllers have been
            // constructed.
            _moveCont.Init();
            _inputController.Init();
            _comboActionCont.Init();
            _slingActionCont.Init();
            _autoActionCont.Init();

            // The idle effect serial is kept so that ProcessDead can detach it and Revive can
            // attach it again.
            _idleEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, _info.ActorInfo.Effect.IdleEffectPath?.GetValue());
        }

        // The scene must contain an object named "Walls" with "Top" and "Bottom" children. Their z
        // positions, together with the static rotate limits, bound the rotation pre-controller.
        GameObject objWalls = GameObject.Find("Walls");
        var topWall = objWalls.transform.Find("Top");
        var botWall = objWalls.transform.Find("Bottom");

        _rotationCont.InitPrecontroller(topWall.transform.position.z, botWall.transform.position.z, staticActorInfo.RotateMinValue, staticActorInfo.RotateMaxValue);

        _firstPosition = this.transform.position;

        // A SphereCollider must be on the same GameObject. Its radius is set to DefenseSize.
        _defenseCollider = this.GetComponent<SphereCollider>();
        _defenseCollider.radius = this.DefenseSize;

        _specialAttackParam = new Events.OnSpecialAttackParam();

        MaxGuideLineBoundCount = StaticInfoManager.Instance.ArrowInfo.GuideLine.MaxBoundCount;

        // 그림자. 몬스터에 1회만 생성하면됨.
        GameObject blobShadowProjectorphabResource = BundleManager.Load<GameObject>("prefab:BlobShadowProjector");
        GameObject blobShadowProject = UnityEngine.GameObject.Instantiate(blobShadowProjectorphabResource);
        _shadowProjector = blobShadowProject.GetComponent<Projector>();

        if (_shadowProjector != null)
        {
            _shadowProjector.orthographicSize = Info.ActorInfo.ShadowSize == 0.0f ? 1.0f + Info.ActorInfo.DefenseSize : Info.ActorInfo.ShadowSize;
            blobShadowProject.transform.parent = transform;
        }
    }

    /// <summary>
    /// Only the model controller is cleared here.
    /// </summary>
    public void Clear()
    {
        _modelCont?.Clear();
    }

    // 몬스터 탭 이펙트를 위함
    public Common.StaticData.VAPathInfo OverrideDefenderHitEffect;


/// <summary>
/// A dead summoner ignores sync except in single mission. The dead state is read before the hp
/// sync, so a change in either direction can be detected afterwards.
/// </summary>
public override void Sync(Vector3 position, Vector3 towardDir, int hp, int shield)
    {
        if (IsSummoner && IsDead && !DynamicInfo.MyInfo.Instance.IsSingleMission)
            return;

        bool isDead = IsDead;
        if (this.transform.position != position)
            SyncPosition(position);

        _hpCont?.Sync(hp, shield);

        // Only monsters have a move controller. A facing error with a squared length above 0.01 (a
        // distance of 0.1) is logged, and the server direction is applied anyway, both to the move
        // controller and to the model rotation.
        if (_moveCont != null)
        {
            if ((_moveCont.TowardDir - towardDir).sqrMagnitude > 0.01f)
            {
                Debug.LogWarning($"Toward direction sync not alloable, Expected : {towardDir.ToString("G4")}, Actual : {_moveCont.TowardDir.ToString("G4")}");
            }

            _moveCont.TowardDir = towardDir;
            _rotationCont.Rotate(Quaternion.LookRotation(towardDir), _modelCont.CurrentModel?.transform);
        }

        // Going from alive to dead runs the death handling. Going from dead to alive only
        // reactivates the model, without the Revive effects.
        if (isDead != IsDead)
        {
            if (IsDead)
                ProcessDead();
            else
                _modelCont?.ActiveCurrentModel();
        }
    }

    /// <summary>
    ///  lerp로 천천히 이동한다.
    /// </summary>
    public override void SyncPosition(Vector3 position)
    {
        if (null != _syncCoroutine)
            CoroutineManager.StopCoroutine(_syncCoroutine);

        _syncCoroutine = CoroutineManager.StartCoroutine(SyncPos(position));
    }

    /// <summary>
    /// Each step moves the fraction speed of the remaining gap and then waits 0.03 s, until the gap
    /// is below 0.1. It then snaps to the target. For example, with speed 0.5 and a gap of 1, the
    /// gap goes 0.5, 0.25, 0.125, 0.0625, and the loop stops after 4 steps.
    /// </summary>
    private IEnumerator SyncPos(Vector3 position)
    {
        var speed = StaticInfoManager.Instance.DirectingInfo.SanpingMoveSpeed;

        _isSyncPositionDone = false;
        float gap = Vector3.Distance(this.transform.position, position);

        while (gap >= 0.1f)
        {
            this.transform.position = Vector3.Lerp(this.transform.position, position, speed);
            gap = Vector3.Distance(this.transform.position, position);

            yield return new WaitForSeconds(0.03f);
        }

        this.transform.position = position;
        _isSyncPositionDone = true;
    }

    /// <summary>
    /// Summoners are refused because headers belong to monsters. The header becomes a child of the
    /// actor, lies flat facing up, and is scaled to 0.04.
    /// </summary>
    public void SetMonsterHeader(GameObject header)
    {
        bool flip = true;

        if (IsSummoner)
        {
            Debug.LogError($"Can not set header to summoner, {this.ToString()}");
            return;
        }

        _monsterHeader = header;

        // flipDirection is true when the local player is on the White team. In that case the
        // header is turned 180 degrees about Y and its z offset is negated, so it reads correctly
        // from that side.
        bool flipDirection = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsOurTeam(TeamType.White) == flip;

        header.transform.SetParent(this.transform);
        header.transform.rotation = Quaternion.Euler(90f, flipDirection ? 180f : 0f, 0f);
        header.transform.localScale = Vector3.one * 0.04f;

        Vector3 headerOffset = _info.ActorInfo.Model.HeaderOffset.Convert();
        headerOffset.z *= flipDirection ? -1.0f : 1.0f;
        header.transform.localPosition = headerOffset;

    }
    /// <summary>
    /// Uses the same flip rule as SetMonsterHeader, but places the UI at the actor's origin with no
    /// offset and no scaling.
    /// </summary>
    public void SetSummonerDamageUI(GameObject damageUI)
    {
        bool flip = true;

        _summonerDamageUI = damageUI;
        bool flipDirection = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsOurTeam(TeamType.White) == flip;
        damageUI.transform.SetParent(this.transform);
        damageUI.transform.localPosition = new Vector3(0, 0, 0);
        damageUI.transform.rotation = Quaternion.Euler(90f, flipDirection ? 180f : 0f, 0f);
    }


    /// <summary>
    /// Keeps the current hp and replaces only the shield.
    /// </summary>
    public void SetShieldAmount(int shield)
    {
        _hpCont?.Sync(Hp, shield);
    }

    public void SetArrowSharer(Pool.ArrowSharer arrowSharer)
    {
        _inputController?.SetArrowSharer(arrowSharer);
    }

    /// <summary>
    /// Actors with none of these controllers, such as summoners, count as finished at once.
    /// </summary>
    public bool IsAllActionEnd()
    {
        if (IsMoving())
            return false;

        if (_comboActionCont != null && _comboActionCont.IsDoing)
            return false;

        if (_slingActionCont != null && _slingActionCont.IsDoing)
            return false;

        if (_autoActionCont != null && _autoActionCont.IsDoing)
            return false;

        return true;
    }
    public bool IsMoving()
    {
        if (_moveCont == null)
            return false;
        return _moveCont.IsMoving;
    }

    /// <summary>
    /// Without a move controller the default facing is +z for Black and -z for any other team,
    /// matching DefaultRotation. The setter has no effect in that case.
    /// </summary>
    public Vector3 TowardDir
    {
        get
        {
            if (_moveCont == null)
            {
                return (Team == TeamType.Black) ? Vector3.forward : Vector3.back;
            }
            else
            {
                return _moveCont.TowardDir;
            }
        }

        private set
        {
            if (null != _moveCont)
                _moveCont.TowardDir = value;
        }
    }

    /// <summary>
    /// 회전 방향 lock.
    /// </summary>
	public bool LockDirection
    {
        get
        {
            if (null != _moveCont)
                return _moveCont.LockDirection;
            else
                return false;
        }

        set
        {
            if (null != _moveCont)
                _moveCont.LockDirection = value;
        }
    }

    /// <summary>
    /// World offsets are returned unchanged. Every other type is treated as local to the current
    /// facing on the ground plane. Right is forward turned a quarter turn clockwise, and the result
    /// is forward × Z + right × X, with Y dropped. For example, facing (0,0,1) with X=2 and Z=3
    /// gives (2, 0, 3).
    /// </summary>
    public Vector3 GetOffset(OffsetInfo offsetInfo)
    {
        if (offsetInfo.Type == Common.Types.OffsetType.World)
        {
            return new Vector3(offsetInfo.X, offsetInfo.Y, offsetInfo.Z);
        }
        else
        {
            Vector2 forward = new Vector2(TowardDir.x, TowardDir.z);
            Vector2 right = new Vector2(forward.y, -forward.x);

            right = forward * offsetInfo.Z + right * offsetInfo.X;

            return new Vector3(right.x, 0f, right.y);
        }
    }

    /// <summary>
    /// Same local mapping for an explicit direction. Unlike the instance overload, any offset type
    /// other than World or Local yields a zero vector.
    /// </summary>
    public static Vector3 GetOffset(OffsetInfo offsetInfo, Vector3 dir)
    {
        if (offsetInfo.Type == Common.Types.OffsetType.World)
        {
            return new Vector3(offsetInfo.X, offsetInfo.Y, offsetInfo.Z);
        }
        else if (offsetInfo.Type == Common.Types.OffsetType.Local)
        {
            var forward = new Vector2(dir.x, dir.z);
            var right = new Vector2(forward.y, -forward.x);

            right = forward * offsetInfo.Z + right * offsetInfo.X;

            return new Vector3(right.x, 0f, right.y);
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Black keeps the identity rotation and other teams turn 180 degrees, so each side faces the
    /// other.
    /// </summary>
    public Quaternion DefaultRotation { get { return Team == TeamType.Black ? Quaternion.Euler(Vector3.zero) : Quaternion.Euler(0, 180, 0); } }

    /// <summary>
    /// 몹에 데미지를 가했을때 내가 주는 데미지(보정치)
    /// </summary>
    public float GetAttackerDamage(float damage, AttackType type)
    {
        // 보정이 들어갈 시 여기서 계산

        return damage;
    }

    /// <summary>
    /// 몹에게 공격 당했을때 내가 받는 데미지(보정치)
    /// </summary>
    public float GetDefenderDamage(float damage, AttackType type)
    {
        return damage;
    }

    /// <summary>
    /// The old hp is captured before the change, so OnHpChanged listeners receive both the previous
    /// value and the signed delta. For example, 50 hp and 8 damage report old 50 and delta -8.
    /// </summary>
    public void ProcessDamage(Actor attacker, int damage, Common.Types.ChangeHpReason reason)
    {
        var oldHp = Hp;
        _hpCont.ChangeHp(-damage, reason);

        OnHpChanged?.Invoke(this, oldHp, -damage, reason);
    }

    public void ChangeMaxHp(int maxHp)
    {
    }

	/// <summary>
	/// Heals with reason ActiveSkill. Unlike ProcessDamage, this class raises no OnHpChanged here.
	/// </summary>
	public void RecoverHp(int delta)
    {
        _hpCont.ChangeHp(delta, Common.Types.ChangeHpReason.ActiveSkill);
    }

    /// <summary>
    /// Delayed starts all follow the same pattern. Raise the waiting flag, wait, and start the
    /// animation only if no Stop call cleared the flag in the meantime.
    /// </summary>
    private IEnumerator DelayComboActionAniamtion(float waitTime)
    {
        _isComboActionAnimationWaiting = true;

        yield return new WaitForSeconds(waitTime);
        if (false == _isComboActionAnimationWaiting)
            yield break;

        _isComboActionAnimationWaiting = false;
        _modelCont?.Animation.ActiveComboAction();
    }

    private IEnumerator DelaySlingActionAnimation(float waitTime)
    {
        _isSlingActionAnimationWaiting = true;

        yield return new WaitForSeconds(waitTime);
        if (false == _isSlingActionAnimationWaiting)
            yield break;
            
        _isSlingActionAnimationWaiting = false;
        _modelCont?.Animation.ActiveSlingAction();
    }

    private IEnumerator DelayAutoActionAniamtion(float waitTime)
    {
        _isAutoActionAnimationWaiting = true;

        yield return new WaitForSeconds(waitTime);
        if (false == _isAutoActionAnimationWaiting)
            yield break;

        _isAutoActionAnimationWaiting = false;
        _modelCont?.Animation.ActiveAutoAction();
    }

    /// <summary>
    /// Besides the animation, this announces a speech bubble for the summoner action, flagged with
    /// whether the actor belongs to the local player's team.
    /// </summary>
    private IEnumerator DelaySummonerActionAnimation(float waitTime)
    {
        _isSummonerActionAnimationWaiting = true;

        yield return new WaitForSeconds(waitTime);
        if (false == _isSummonerActionAnimationWaiting)
            yield break;

        _isSummonerActionAnimationWaiting = false;
        _modelCont?.Animation.ActiveSummonerAction();

        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnShowSpeechBubble,
            new Events.OnShowSpeechBubbleParam(Events.OnShowSpeechBubbleParam.SpeechType.SummonerAction, Info.SummonerActionInfo.Id, DynamicInfo.MyInfo.Instance.IsOurTeam(this)));
    }

   /// <summary>
   /// The start is delayed by the configured AnimationStartTime, and StopComboActionAnimation can
   /// cancel it before it fires.
   /// </summary>
   public void PlayComboActionAnimation()
    {
        CoroutineManager.StartCoroutine(DelayComboActionAniamtion(Info.ComboActionInfo.ClientInfo.AnimationStartTime));
    }

    /// <summary>
    /// Clearing the flag first stops a delayed start from firing after this stop.
    /// </summary>
    public void StopComboActionAnimation(bool hasExitTime = true)
    {
        _isComboActionAnimationWaiting = false;
        _modelCont?.Animation.StopComboAction(hasExitTime);
    }

    public void PlaySlingActionAnimation()
    {
        CoroutineManager.StartCoroutine(DelaySlingActionAnimation(Info.SlingActionInfo.ClientInfo.AnimationStartTime));
    }

    public void StopSlingActionAnimation(bool hasExitTime = true)
    {
        _isSlingActionAnimationWaiting = false;
        _modelCont?.Animation.StopSlingAction(hasExitTime);
    }

    public void PlayAutoActionAnimation()
    {
        CoroutineManager.StartCoroutine(DelayAutoActionAniamtion(Info.AutoActionInfo.ClientInfo.AnimationStartTime));
    }

    public void StopAutoActionAnimation(bool hasExitTime = true)
    {
        _isAutoActionAnimationWaiting = false;
        _modelCont?.Animation.StopAutoAction(hasExitTime);
    }

    public void PlaySummonerActionAnimation()
    {
        CoroutineManager.StartCoroutine(DelaySummonerActionAnimation(Info.SummonerActionInfo.ClientInfo.AnimationStartTime));
    }

    /// <summary>
    /// Handles a server shot result for a monster. It swaps the shot-ready effect for a shot
    /// effect, then starts input, movement and normal hits in that order. Actors without a move
    /// controller only log an exception.
    /// </summary>
    public void Go(Dratavex.Network.Protocol.ShotResult shotResult)
    {
        if (null == _moveCont)
        {
            Debug.LogException(new Exception($"moveCont is null Id : {Id}"));
            return;
        }

        Effect.EffectManager.Instance.Detach(_shotReadyEffectSerial);
        _shotReadyEffectSerial = 0;
        Effect.EffectManager.Instance.Attach(gameObject, _info.ActorInfo.Effect.ShotEffectPath?.GetValue());

        _inputController.Shot();
        _moveCont.Go(shotResult);
        _normalHitCont?.GoHit(shotResult);

        // A combo action is reserved on the target monster's combo controller, with this actor as
        // the trigger. The full damage and extend lists are passed along.
        for (int i = 0; i < shotResult.ComboActionActivates.Count; ++i)
        {
            var comboActionActivate = shotResult.ComboActionActivates[i];
            var target = _actorContainer.GetMonster(comboActionActivate.TargetSerial);

            target._comboActionCont.Reserve(this, comboActionActivate.FrameCount, shotResult.ComboActionDamages, shotResult.ComboActionExtends);
        }

        // A sling action is reserved on this actor's own sling controller and aimed at the
        // resolved target.
        for (int i = 0; i < shotResult.SlingActionActivates.Count; ++i)
        {
            var slingActionActivate = shotResult.SlingActionActivates[i];
            var target = _actorContainer.GetActor(slingActionActivate.TargetSerial);

            _slingActionCont.Reserve(target, slingActionActivate.FrameCount, shotResult.SlingActionDamages, shotResult.SlingActionExtends);
        }

        // Auto action results are rebuilt from network parameters, with entity serials resolved to
        // actors. Each result is reserved on the actor in its Target parameter. Results whose
        // target is null or not an Actor are skipped.
        for (int i = 0; i < shotResult.AutoActionResults.Count; ++i)
        {
            var autoActionInfo = shotResult.AutoActionResults[i];

            var addAutoActionInfo = new AutoActionResultInfo();
            addAutoActionInfo.Numbers.AddRange(autoActionInfo.NumberParams.Select(_conv1));
            addAutoActionInfo.Actors.AddRange(autoActionInfo.EntityParams.Select(p => new ActionParam<ActorBase>
            {
                Type = (Common.Types.ActionResultParamType)p.Type,
                Frame = p.Frame,
                Index = p.Index,
                Param = _actorContainer.GetActor(p.Serial)
            }));
            addAutoActionInfo.Vectors.AddRange(autoActionInfo.Vector2Params.Select(_conv3));

            var target = addAutoActionInfo.Actors.Find(p => p.Type == Common.Types.ActionResultParamType.Target);
            if (null == target.Param)
                continue;

            var targetActor = target.Param as Actor;
            if (null == targetActor)
                continue;

            targetActor.AutoActionController.Reserve(addAutoActionInfo);
        }
    }

    public void SetMoveSpeedRate(float rate)
    {
        if (null != _modelCont)
            _modelCont.Animation.SetMoveSpeed(rate);
    }

    /// <summary>
    /// Runs after the given delay, so the default of 0 still defers to a coroutine step.
    /// </summary>
    public void Appear(float delay = 0)
    {
        CoroutineManager.StartCoroutine(DelayAppear(delay));
    }

    /// <summary>
    /// Plays the appear animation, attaches the summoner appear effect outside single mission, and
    /// reapplies the current mode effects without forcing the model animation.
    /// </summary>
    IEnumerator DelayAppear(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (null != _modelCont)
        {
            _modelCont.Animation.Appear();
        }

        if (IsSummoner)
        {
            if (!DynamicInfo.MyInfo.Instance.IsSingleMission)
            {
                Effect.EffectManager.Instance.Attach(gameObject, Info.SummonerDirectingInfo?.Situation.Appear?.GetValue());
            }
        }

        ChangeMode(IsActiveTeam, IsActiveTurn, false);
    }

    /// <summary>
    /// 스킬 발동
    /// </summary>
    public void ActiveSkill(Skill.SkillImpl skill)
    {
        if (null == _skillCont || null == skill)
            return;

        _skillCont.ActiveSkill(skill);
    }

    /// <summary>
    /// 도착하였습니다.
    /// </summary>
    public void Arrived()
    {
        _skillCont?.Arrived();
        _slingActionCont.Arrived();

        OnArrived?.Invoke(this);
    }

    /// <summary>
    /// Only parabolic moves shake the camera on arrival. The shake id depends on whether an enemy
    /// was hit.
    /// </summary>
    public void ShakeCameraWhenArrived(bool isEnemyHitted)
    {
        if (_moveCont.StaticInfo is ParabolicInfo)
        {
            if (isEnemyHitted)
                Cameras.CameraShaker.Instance.StartShake(Info.ActorInfo.HitArriveCameraShakeId);
            else
                Cameras.CameraShaker.Instance.StartShake(Info.ActorInfo.NoHitArriveCameraShakeId);
        }
    }

    /// <summary>
    /// A rate of 1.0 revives to full hp.
    /// </summary>
    public void SetFullHpFromTest()
    {
        _hpCont.Revive(1.0f);
    }

    public void SettingFirstPositionFromTest()
    {
        transform.position = _firstPosition;
    }

    /// <summary>
    /// Listeners hear about the revive before the model and effects return. The idle effect serial
    /// is replaced so that ProcessDead can remove it again later.
    /// </summary>
    public void Revive(bool isSkill, float hpRate)
    {
        OnRevive?.Invoke(this, hpRate);

        _modelCont.ActiveCurrentModel();
        _idleEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, _info.ActorInfo.Effect.IdleEffectPath?.GetValue());
        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnRevive, new Events.OnReviveParam(Serial));

        Effect.EffectManager.Instance.Attach(gameObject, Info.ActorInfo.Effect.AppearEffectPath?.GetValue());
        Appear();
    }

    /// <summary>
    /// Pressing clears the active-turn idle effect and the shotable hints on all actors. When the
    /// press controller accepts the press, it announces the press and informs the drag guard. The
    /// position then goes to the input controller with the pressed monster looked up by serial.
    /// </summary>
    public void Press(Vector3 pos, int pressedActorSerial)
    {
        Effect.EffectManager.Instance.Detach(_attackTurnIdleEffectSerial);
        _attackTurnIdleEffectSerial = 0;

        _actorContainer.ShowShotableEffectAll(false);

        _pressCont.OnPressed(pos);

        if (_pressCont.IsPressed)
        {
            Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnActiveMonsterPress,
                new Events.OnActiveMonsterPressParam(Serial));
        }

        if (_pressCont.IsPressed)
            Controllers.DontDragMonsterController.OnMonsterPressed(this);

        _inputController.Press(pos, _actorContainer.GetMonster(pressedActorSerial));
    }

    /// <summary>
    /// For the local team, a drag that is not pressed resets the drag guard. The shot-ready effect
    /// is attached once while input reports a valid drag and removed when it reports an invalid
    /// one.
    /// </summary>
    public void Drag(Vector3 pos, int pressedActorSerial)
    {
        if (_pressCont.IsPressed == false && Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsOurTeam(this))
            Controllers.DontDragMonsterController.OnMonsterNotPressed();

        _modelCont.Animation.SetShotReady(true);

        if (_inputController.Drag(pos, _actorContainer.GetMonster(pressedActorSerial)) == false)
        {
            Effect.EffectManager.Instance.Detach(_shotReadyEffectSerial);
            _shotReadyEffectSerial = 0;
        }
        else
        {
            if (_shotReadyEffectSerial == 0)
                _shotReadyEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, Info.ActorInfo.Effect.ShotReadyEffectPath?.GetValue());
        }
    }

    /// <summary>
    /// Resets other same-team monsters, excluding summoners, to the main material. It also removes
    /// the drag effect before handing the release to the press controller.
    /// </summary>
    public bool Release(Vector3 pos, out Vector3 direction, out float speedRate, out Vector3 position)
    {
        // 같은 팀의 다른 몬스터 재질을 기본으로 되돌린다.
        var otherFlyMonsters = new List<ActorBase>(_actorContainer.GetActors(Team));
        otherFlyMonsters.Remove((ActorBase)this);
        otherFlyMonsters.RemoveAll(new Predicate<ActorBase>((ActorBase actorBase) => (actorBase as Actor)?.IsSummoner == true));
        otherFlyMonsters.ForEach((ActorBase mon) => mon.SetMaterialType(ActorMaterialType.Main));

        // 드래그 중 이었던 이펙트 삭제
        Effect.EffectManager.Instance.Detach(_shotReadyEffectSerial);
        _shotReadyEffectSerial = 0;

        bool pressed = false;
        _pressCont.OnReleased(pos);

        if (pressed)
        {
            direction = Vector3.zero;
            speedRate = 0f;
            position = Vector3.zero;

            _modelCont.Animation.Release();
            _modelCont.Animation.SetShotReady(false);

            Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnActiveMonsterRelease,
                new Events.OnActiveMonsterReleaseParam(Serial));

            return false;
        }

        // The out values come from the input controller. A shotable release starts the shot
        // animation. Otherwise the active-turn idle effect and the shotable hints return, so the
        // player can aim again.
        _modelCont.Animation.SetShotReady(false);

        bool shotable = _inputController.Release(pos, out direction, out speedRate, out position);

        if (shotable)
        {
            Effect.EffectManager.Instance.Detach(_attackTurnIdleEffectSerial);
            _attackTurnIdleEffectSerial = 0;

            _modelCont.Animation.Shot_Set();
        }
        else
        {
            _attackTurnIdleEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, Info.ActorInfo.Effect.ActiveTurnIdleEffectPath?.GetValue());

            _actorContainer.ShowShotableEffectAll(true);
        }

        return shotable;
    }

    /// <summary>
    /// Cancels aiming and restores the same idle state as a failed Release.
    /// </summary>
    public void HideArrow()
    {
        Effect.EffectManager.Instance.Detach(_shotReadyEffectSerial);
        _shotReadyEffectSerial = 0;

        _inputController.Disable();
        _attackTurnIdleEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, Info.ActorInfo.Effect.ActiveTurnIdleEffectPath?.GetValue());

        _actorContainer.ShowShotableEffectAll(true);
        _modelCont.Animation.SetShotReady(false);
    }

    public void ShowArrow()
    {
        _inputController.Enable();
    }

    /// <summary>
    /// Replays a remote player's aiming. Press records the start, Drag interpolates from the last
    /// received position to the new one, and Release stops interpolation and runs the local Release
    /// with its outputs discarded.
    /// </summary>
    public void SyncOthersArrow(Common.Types.SyncArrowState state, Vector3 worldPosition)
    {
        switch (state)
        {
            case Common.Types.SyncArrowState.Press:
                _inputController.Press(worldPosition, null);
                _lastArrowSyncPosition = worldPosition;
                break;
            case Common.Types.SyncArrowState.Drag:
                CoroutineManager.StopCoroutine(_syncArrowRoutine);
                _syncArrowRoutine = CoroutineManager.StartCoroutine(SyncArrowLerpProcess(_lastArrowSyncPosition, worldPosition));
                _lastArrowSyncPosition = worldPosition;
                break;
            case Common.Types.SyncArrowState.Release:
                CoroutineManager.StopCoroutine(_syncArrowRoutine);
                _syncArrowRoutine = null;

                Vector3 syncDirection, syncStatePosition;
                float syncSpeedRate;
                Release(worldPosition, out syncDirection, out syncSpeedRate, out syncStatePosition);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Spreads one remote update over ChangeNotifyInterval, calling Drag each frame. For example,
    /// with an interval of 0.1 s and frames of 0.025 s, t goes 0.25, 0.5, 0.75, 1. A final Drag
    /// lands exactly on the end position.
    /// </summary>
    IEnumerator SyncArrowLerpProcess(Vector3 startWorldPosition, Vector3 endWorldPosition)
    {
        float elapsedTime = 0.0f;

        while (elapsedTime < Input.InputHandler.ChangeNotifyInterval)
        {
            elapsedTime += Time.deltaTime;

            Vector3 currentWorldPos = Vector3.Lerp(startWorldPosition, endWorldPosition, elapsedTime / Input.InputHandler.ChangeNotifyInterval);

            Drag(currentWorldPos, 0);

            yield return null;
        }

        Drag(endWorldPosition, 0);
    }

    /// <summary>
    /// Turns instantly and updates the facing direction, without taking the direction lock.
    /// </summary>
    public void Rotate(Quaternion q)
    {
        if (LockDirection)
            return;

        _rotationCont.Rotate(q, _modelCont.CurrentModel?.transform);
        TowardDir = q * Vector3.forward;
    }

    public void RotateForward(float time)
    {
        this.RotateInSeconds(DefaultRotation, time);
    }

    /// <summary>
    /// The look direction includes any height difference between the two transforms.
    /// </summary>
    public void RotateToTarget(Transform target, float time)
    {
        if (null == target || LockDirection)
            return;

        var rot = Quaternion.LookRotation(target.transform.position - this.transform.position);
        RotateInSeconds(rot, time);
    }

    /// <summary>
    /// Only the Default and Monster rotate types act. Other types leave the facing unchanged.
    /// </summary>
    public void RotateByInfo(ActionRotateInfo rotateInfo, Transform target = null)
    {
        if (LockDirection)
            return;

        if (rotateInfo.Type == Common.Types.ActionRotateType.Default)
        {
            RotateInSeconds(DefaultRotation, rotateInfo.Time);
        }
        else if (rotateInfo.Type == Common.Types.ActionRotateType.Monster)
        {
            RotateToTarget(target, rotateInfo.Time);
        }
    }

    /// <summary>
    /// seconds 만큼 시간이 걸려서 회전한다.
    /// </summary>
    public void RotateInSeconds(Quaternion endRotation, float time)
    {
        if (LockDirection)
            return;

        _rotationCont.RotateInSeconds(endRotation, time, _modelCont.CurrentModel?.transform);
        TowardDir = endRotation * Vector3.forward;
        LockDirection = true;

        CoroutineManager.StartCoroutine(DelayUnlockDirection(time));
    }

    public void RotateByCurve(Quaternion endRotation, AnimationCurve curve, float rotateTime)
    {
        if (LockDirection)
            return;

        _rotationCont.RotateByCurve(_modelCont.CurrentModel?.transform, endRotation, curve, rotateTime);
        TowardDir = endRotation * UnityEngine.Vector3.forward;
        LockDirection = true;

        CoroutineManager.StartCoroutine(DelayUnlockDirection(rotateTime));
    }

    /// <summary>
    /// Releases the lock when the time is up, even if another lock was taken meanwhile.
    /// </summary>
    private IEnumerator DelayUnlockDirection(float time)
    {
        yield return new WaitForSeconds(time);

        LockDirection = false;
    }

    /// <summary>
    /// Logs the death, notifies listeners and removes the idle effect. Monsters also shake the
    /// camera and lose every attached effect, while summoners keep their other effects. An OnDead
    /// message is then broadcast with serial and team.
    /// </summary>
    public void ProcessDead()
    {
        Logger.ArenaLogger.OnMonsterDead(this);

        OnDead?.Invoke(this);
        Effect.EffectManager.Instance.Detach(_idleEffectSerial);

        if (false == IsSummoner)
        {
            Cameras.CameraShaker.Instance.StartShake(Info.ActorInfo.DeadCameraShakeId);
            Effect.EffectManager.Instance.DetachAll(gameObject);
        }

        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnDead, new Events.OnDeadParam(Info.Serial, Info.Team));
    }

    /// <summary>
    /// A null defender is ignored. Back attacks and counters announce themselves before any other
    /// handling.
    /// </summary>
    public void Hit(ActorBase defender, float damage, Common.Types.AttackType attackType, Common.StaticData.VAPathInfo hitEffectPath = null, int skillId = 0)
    {
        if (null == defender)
            return;

        if ((attackType & Common.Types.AttackType.BackAttack) != 0 || (attackType & Common.Types.AttackType.Counter) != 0)
        {
            _specialAttackParam.Serial = defender.Serial;
            _specialAttackParam.Type = attackType;

            Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnSpecialAttack, _specialAttackParam);
        }

        // Effect priority: the defender's non-empty override, then the path passed in, then a
        // default chosen by attack type. The switch compares exact values, so a combined flag
        // value matches no case and leaves no default effect.
        VAPathInfo eff = hitEffectPath;
        Actor defenderActor = defender as Actor;
        if (defenderActor != null && defenderActor.OverrideDefenderHitEffect != null && defenderActor.OverrideDefenderHitEffect.IsEmpty() == false)
        {
            eff = defenderActor.OverrideDefenderHitEffect;
        }
        else if (eff == null)
        {
            switch (attackType)
            {
                case Common.Types.AttackType.Normal:
                    eff = Info.ActorInfo.Effect.HitEffectPath?.GetValue();
                    break;

                case Common.Types.AttackType.BackAttack:
                    eff = Info.ActorInfo.Effect.BackHitEffectPath?.GetValue();
                    break;

                case Common.Types.AttackType.ComboAction:
                    eff = IsStrongComboAction ? Info.ComboActionInfo.ClientInfo.StrongHitEffectPath?.GetValue() : Info.ComboActionInfo.ClientInfo.HitEffectPath?.GetValue();
                    break;

                case Common.Types.AttackType.SlingAction:
                    eff = IsStrongSlingAction ? Info.SlingActionInfo.ClientInfo.StrongHitEffectPath?.GetValue() : Info.SlingActionInfo.ClientInfo.HitEffectPath?.GetValue();
                    break;

                case Common.Types.AttackType.AutoAction:
                    eff = IsStrongAutoAction ? Info.AutoActionInfo.ClientInfo.StrongHitEffectPath?.GetValue() : Info.AutoActionInfo.ClientInfo.HitEffectPath?.GetValue();
                    break;

                case Common.Types.AttackType.SummonerAction:
                case Common.Types.AttackType.Skill:
                    break;

                default:
                    break;
            }
        }

        if (null != eff)
            Utility.SingletonMonoBehaviour<Effect.EffectManager>.Instance.Attach(defender.gameObject, eff);

        // Freeze and shake are chosen by the first flag set, in the order Normal, ComboAction,
        // SlingAction, SummonerAction, Skill. Strong normal hits use the strong freeze info.
        HitFreezeInfo freezeInfo = null;
        if ((attackType & Common.Types.AttackType.Normal) != 0)
        {
            // 적 피격 타입에 따른 프리즈 정보를 가져온다.
            if (_buffCont.IsStrongNormalHit())
                freezeInfo = Info.ActorInfo.StrongFreezeInfo;
            else
                freezeInfo = Info.ActorInfo.FreezeInfo;

            defender.ShakeCont.StartShake(Info.ActorInfo.HitShakeId);
        }
        else if ((attackType & Common.Types.AttackType.ComboAction) != 0)
        {
            freezeInfo = Info.ComboActionInfo.FreezeInfo;

            defender.ShakeCont.StartShake(Info.ComboActionInfo.ClientInfo.HitActorShakeId);
        }
        else if ((attackType & Common.Types.AttackType.SlingAction) != 0)
        {
            freezeInfo = Info.SlingActionInfo.FreezeInfo;

            defender.ShakeCont.StartShake(Info.SlingActionInfo.ClientInfo.HitActorShakeId);
        }
        else if ((attackType & Common.Types.AttackType.SummonerAction) != 0)
        {
            freezeInfo = Info.SummonerActionInfo.ClientInfo.FreezeInfo;

            defender.ShakeCont.StartShake(Info.SummonerActionInfo.ClientInfo.HitActorShakeId);
        }
        else if ((attackType & Common.Types.AttackType.Skill) != 0)
        {
            var info = StaticInfoManager.Instance.SkillInfos[skillId];
            freezeInfo = info.FreezeInfo;

            defender.ShakeCont.StartShake(info.HitActorShakeId);

            OnSkillHit?.Invoke(this, defender, skillId);
        }

        // FreezingType decides whether the attacker, the defender or both are slowed. Damage is
        // applied only after that.
        if (null != freezeInfo)
        {
            switch (freezeInfo.FreezingType)
            {
                case HitFreezeInfo.FreezeType.Attacker:
                    Freeze(freezeInfo, this);
                    break;
                case HitFreezeInfo.FreezeType.Defense:
                    defender.Freeze(freezeInfo, this);
                    break;
                case HitFreezeInfo.FreezeType.All:
                    Freeze(freezeInfo, this);
                    defender.Freeze(freezeInfo, this);
                    break;
                default:
                    break;
            }
        }

        defender.GotHit(this, GetAttackerDamage(damage, attackType), attackType);

        // Only normal hits inform the skill controller, along with whether the hit was a back
        // attack.
        if ((attackType & Common.Types.AttackType.Normal) != 0)
        {
            _skillCont?.Hit(defender, 0 != (attackType & Common.Types.AttackType.BackAttack));
        }
    }

    /// <summary>
    /// Back attacks read the camera shake id from the attacker. Damage is truncated to int, so 12.9
    /// becomes 12, and it is recorded with reason NormalHit whatever the attack type.
    /// </summary>
    public override void GotHit(Actor attacker, float damage, Common.Types.AttackType type)
    {
        if (_modelCont?.CurrentModel != null)
        {
            ShowHitScaleAnimation(_modelCont.CurrentModel.transform);
        }

        if (0 != (type & Common.Types.AttackType.BackAttack))
            Cameras.CameraShaker.Instance.StartShake(attacker.Info.ActorInfo.BackAttackCameraShakeId);

        int damageInt = (int)GetDefenderDamage(damage, type);
        ProcessDamage(attacker, damageInt, Common.Types.ChangeHpReason.NormalHit);
        _modelCont?.Animation.Hit();

        OnDamaged?.Invoke(attacker, this, type);
    }

    /// <summary>
    /// Builds a curve that eases from 1 to the hit scale by half the animation time and returns to
    /// 1 at the full time. For example, scale 1.2 over 0.4 s peaks at 0.2 s.
    /// </summary>
    private void ShowHitScaleAnimation(Transform target)
    {
        float start = 1.0f;
        float end = IsSummoner ? StaticInfoManager.Instance.DirectingInfo.HittedSummonerScale : StaticInfoManager.Instance.DirectingInfo.HittedMonsterScale;
        float end2 = IsSummoner ? StaticInfoManager.Instance.DirectingInfo.HittedSummonerAnimationTime : StaticInfoManager.Instance.DirectingInfo.HittedMonsterAnimationTime;

        AnimationCurve CountDownHitDamgeAniCurve = AnimationCurve.EaseInOut(0, start, end2/2, end);
        CountDownHitDamgeAniCurve.AddKey(new Keyframe(end2, 1));

        _scaleCont.Scale(CountDownHitDamgeAniCurve, target, ScaleController.ScaleType.Hit);
    }

    /// <summary>
    /// The action controllers read IsActiveTeam and IsActiveTurn as the last ChangeMode left them.
    /// </summary>
    public void BeginNextTurn(TeamType currentTeam)
    {
        _skillCont?.TurnStart(currentTeam);
        _comboActionCont?.TurnStart(IsActiveTeam, IsActiveTurn);
        _slingActionCont?.TurnStart(IsActiveTeam, IsActiveTurn);
        _autoActionCont?.TurnStart(IsActiveTeam, IsActiveTurn);
        _summonerFaintCont?.TurnStart(currentTeam);
    }

    public void SetShotDraggablePosition(Vector3 position)
    {
        _inputController.SetShotDraggablePosition(position);
    }

    /// <summary>
    /// Seal counters drop by one per turn end, and their effect is removed once a counter reaches
    /// zero. For example, SealComboAction(2) keeps the seal after the first TurnEnd and lifts it
    /// after the second. Counters keep falling below zero afterwards, which still reads as
    /// unsealed.
    /// </summary>
    public void TurnEnd(TeamType currentTurn)
    {
        _hpCont?.TurnEnd();
        _moveCont?.TurnChanged();
        _skillCont?.TurnEnd(currentTurn);
        _buffCont?.TurnEnd(currentTurn);
        _summonerFaintCont?.TurnEnd();

        _sealComboTurnCount--;
        if (_sealComboTurnCount <= 0)
        {
            Effect.EffectManager.Instance.Detach(_sealComboEffectSerial);
            _sealComboEffectSerial = 0;
        }

        _sealSkillTurnCount--;
        if (_sealSkillTurnCount <= 0)
        {
            Effect.EffectManager.Instance.Detach(_sealSkillEffectSerial);
            _sealSkillEffectSerial = 0;
        }

        // 턴이 넘어가면 액티브 턴 이펙트가 사라진다.
        Effect.EffectManager.Instance.Detach(_attackTurnIdleEffectSerial);
        _attackTurnIdleEffectSerial = 0;

        Effect.EffectManager.Instance.Detach(_enemyNextTurnEffectSerial);
        _enemyNextTurnEffectSerial = 0;
    }

    /// <summary>
    /// 모드를 변경합니다.
    /// </summary>
    public void ChangeMode(bool isActiveTeam, bool isActiveTurn, bool isForcePlayAnimation)
    {
        IsActiveTeam = isActiveTeam;
        IsActiveTurn = isActiveTurn;

        _modelCont?.ChangeModel(isActiveTeam, isActiveTurn, isForcePlayAnimation);

        Effect.EffectManager.Instance.Detach(_shotReadyEffectSerial);
        _shotReadyEffectSerial = 0;
        Effect.EffectManager.Instance.Detach(_attackTurnIdleEffectSerial);
        _attackTurnIdleEffectSerial = 0;

        if (isActiveTeam)
        {
            if (isActiveTurn)
            {
                Effect.EffectManager.Instance.Attach(CurrentModel, StaticInfoManager.Instance.EffectInfo.ActiveTurnEffectPath?.GetValue());

                if (false == IsDead)
                    _attackTurnIdleEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, Info.ActorInfo.Effect.ActiveTurnIdleEffectPath?.GetValue());
            }

            Effect.EffectManager.Instance.Attach(CurrentModel, Info.ActorInfo.Effect.ChangeAttackModeEffectPath?.GetValue());
            Effect.EffectManager.Instance.Detach(_barrierEffectSerial); _barrierEffectSerial = 0;
        }
        else
        {
            Effect.EffectManager.Instance.Attach(CurrentModel, Info.ActorInfo.Effect.ChangeDefenseModeEffectPath?.GetValue());

            if (Info.ActorInfo.HasBarrier && false == IsDead)
            {
                _barrierEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, Info.ActorInfo.Effect.BarrierEffectPath?.GetValue());
            }
        }
    }

    /// <summary>
    /// The effect is removed again in TurnEnd.
    /// </summary>
    public void AttachEnemyNextTurnEffect()
    {
        _enemyNextTurnEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, StaticInfoManager.Instance.EffectInfo.EnemyNextTurnEffectPath?.GetValue());
    }

    /// <summary>
    /// 몬스터의 모델 사이즈를 변경합니다.
    /// </summary>
    public void ChangeModelSize(AnimationCurve curve, float scale, bool isReverse, Controllers.ScaleController.ScaleType type)
    {
        // Requires a current model, because its transform is read directly.
        _scaleCont?.ScaleByCurveZeroToOne(curve, _modelCont.CurrentModel.transform, isReverse, scale, type);
    }

    /// <summary>
    /// The count is overwritten, not added to. The effect is attached only when none is shown and
    /// the count is positive. A zero count lifts the seal logically, but an existing effect stays
    /// until TurnEnd.
    /// </summary>
    public void SealComboAction(int turnCount)
    {
        _sealComboTurnCount = turnCount;

        if (_sealComboEffectSerial == 0 && _sealComboTurnCount > 0)
        {
            _sealComboEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, Common.StaticInfo.StaticInfoManager.Instance.EffectInfo.SealComboActionEffectPath?.GetValue());
        }
    }

    /// <summary>
    /// Same overwrite-and-attach-once rule as SealComboAction, but with a caller-supplied effect.
    /// </summary>
    public void SealSkill(int turnCount, Common.StaticData.VAPathInfo effectPath)
    {
        _sealSkillTurnCount = turnCount;
        if (_sealSkillEffectSerial == 0 && _sealSkillTurnCount > 0)
            _sealSkillEffectSerial = Effect.EffectManager.Instance.Attach(gameObject, effectPath);
    }

    /// <summary>
    /// Returns null without shaking when no model is active.
    /// </summary>
    public Shake.ShakeHolder Shake(string shakeId)
    {
        if (_modelCont.CurrentModel == null)
            return null;

        return ShakeCont.StartShake(shakeId);
    }

    public Shake.ShakeHolder Shake(ShakeInfo shakeInfo)
    {
        if (_modelCont.CurrentModel == null)
            return null;

        return ShakeCont.StartShake(shakeInfo);
    }

    /// <summary>
    /// Takes hp plus shield in one change so both reach zero. For example, 30 hp and 10 shield
    /// apply -40.
    /// </summary>
    public void Suicide()
    {
        _hpCont?.ChangeHp(-(_hpCont.Hp + _hpCont.Shield), Common.Types.ChangeHpReason.ActiveSkill);
    }

    /// <summary>
    /// The id is parsed with Convert.ToInt32, so a non-numeric string throws FormatException.
    /// </summary>
    public void ChangeMove(string moveId)
    {
        _moveCont.MoveId = System.Convert.ToInt32(moveId);
    }

    public void ChangeModelBySkill(string modelPath)
    {
        if (_modelCont != null)
        {
            _modelCont.ActiveModel(modelPath);
        }

        Appear();
    }

    /// <summary>
    /// Forces the model animation but, unlike ChangeMode, leaves the mode flags and effects as they
    /// are.
    /// </summary>
    public void ChangeModel(bool isActiveTeam, bool isActiveTurn)
    {
        if (_modelCont != null)
        {
            _modelCont.ChangeModel(isActiveTeam, isActiveTurn, true);
        }
    }

    public void AddBuff(string buffId, int level, int stackCount = 1, bool isReset = false)
    {
        _buffCont?.AddBuff(buffId, level, stackCount, isReset);
    }

    public void SetStrongMode(bool active)
    {
		_buffCont?.SetStrongMode(active);
    }

    public void SetAnimationSpeed(float speed)
    {
        _modelCont?.Animation.SetSpeed(speed);
    }

    /// <summary>
    /// With ApplyVelocity and a moving attacker, the duration is scaled by the attacker's speed
    /// divided by its max speed. For example, 0.3 s at speed 5 of 10 gives 0.15 s. A max speed of 0
    /// gives duration 0. Animation, shake and optionally scale and effects then slow down until
    /// Unfreeze.
    /// </summary>
    public override void Freeze(Common.StaticData.HitFreezeInfo freezeInfo, ActorBase attacker)
    {
        if (null == freezeInfo)
            return;

        float speed = freezeInfo.FreezeSpeed;
        float duration = freezeInfo.Duration;

        if (freezeInfo.ApplyVelocity)
        {
            var other = attacker as Actor;
            if (other != null && other.MoveController != null && other.MoveController.IsMoving)
            {
                float ratio = other.Info.MoveInfo.MaxMovingSpeed == 0 ? 0 : other.MoveController.Speed/ other.Info.MoveInfo.MaxMovingSpeed;
                duration *= ratio;
            }
        }

        SetAnimationSpeed(speed);
        _scaleCont?.SetFreezeSpeed(freezeInfo.IsScaleFreeze ? speed : 1.0f);
        ShakeCont?.SetFreezeSpeed(speed);

        if (freezeInfo.IsEffectFreeze)
            Utility.SingletonMonoBehaviour<Effect.EffectManager>.Instance.SetSpeed(gameObject, speed);

        CoroutineManager.StopCoroutine(freeze);
        freeze = CoroutineManager.StartCoroutine(Unfreeze(duration));
    }

    /// <summary>
    /// A losing actor with hp left is forced to zero outside single mission. It then gets the death
    /// shake, the camera zoom and the dead effect. A winner gets the win effect instead. Both
    /// outcomes use the faint controller, which exists only on summoners.
    /// </summary>
    public void StageEnd(bool isWon)
    {
        if (false == isWon)
        {
            if (Hp > 0 && false == DynamicInfo.MyInfo.Instance.IsSingleMission)
            {
                ProcessDamage(null, Hp + Shield, Common.Types.ChangeHpReason.ActiveSkill);
            }

            Cameras.CameraShaker.Instance.StartShake(Info.ActorInfo.DeadCameraShakeId);
            Cameras.CameraManager.Instance.Director.Zoom(transform, StaticInfoManager.Instance.DirectingInfo.CameraZoom.SummonerLose, false);
            Effect.EffectManager.Instance.Attach(transform, transform.position, StaticInfoManager.Instance.EffectInfo.SummonerDeadEffectPath?.GetValue());
        }
        else
        {
            Effect.EffectManager.Instance.Attach(gameObject, Info?.SummonerDirectingInfo.Situation.Win?.GetValue());
        }

        _summonerFaintCont.StageEnd(isWon);
        _modelCont.Animation.StageEnd(isWon);
    }

    /// <summary>
    /// A non-positive duration restores normal speed on the next coroutine step. Every speed that
    /// Freeze touched goes back to 1, and effects are reset even if they were not frozen.
    /// </summary>
    IEnumerator Unfreeze(float duration)
    {
        if (duration > 0.0f)
            yield return new WaitForSeconds(duration);

        SetAnimationSpeed(1.0f);
        _scaleCont?.SetFreezeSpeed(1.0f);
        ShakeCont?.SetFreezeSpeed(1.0f);
        Utility.SingletonMonoBehaviour<Effect.EffectManager>.Instance.SetSpeed(gameObject, 1.0f);

        freeze = null;
    }

	public override void SetMaterialType(Controllers.ActorMaterialType type)
    {
        _modelCont.SetMaterialType(type);
    }


    /// <summary>
    /// Also hides this actor's hp display through an OnSetVisibleHp message, so the UI matches the
    /// model.
    /// </summary>
    public void HideModel()
    {
        _modelCont.SetVisible(false);
        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnSetVisibleHp,
            new Events.OnSetVisibleHpParam(this.Serial, false));
    }

    public void ShowModel()
    {
        _modelCont.SetVisible(true);
        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnSetVisibleHp,
            new Events.OnSetVisibleHpParam(this.Serial, true));
    }

    /// <summary>
    /// Keeps the shake controller aimed at the newly shown model, using the model controller's
    /// offset. A null model passes a null transform.
    /// </summary>
    void OnModelChanged(GameObject model)
    {
        ShakeCont?.SetTarget(model?.transform, _modelCont.Offset, Vector3.zero);
    }

    /// <summary>
    /// Emotion data is keyed by actor id, and a state's index in the list selects the animation.
    /// The sound and speech message play even for a dead actor, but the animation plays only while
    /// alive.
    /// </summary>
    public void ShowEmotion(string stateId)
    {
        var emotionInfo = StaticInfoManager.Instance.EmotionInfos[Id];
        if (null == emotionInfo)
            return;

        var stateInfo = emotionInfo.States.Find(s => s.Id == stateId);
        if (null == stateInfo)
            return;

        int stateIndex = emotionInfo.States.IndexOf(stateInfo);

        // 간혹 소환사 몬스터가 죽는데 말풍선이 꼬람.
        Utility.SingletonMonoBehaviour<Effect.EffectManager>.Instance.PlayUISound(stateInfo.SpeechSoundPath);

        if (false == IsDead)
            _modelCont.Animation.Emotion(stateIndex);
        
        Utility.SingletonMonoBehaviour<Events.EventSystem>.Instance.SendMessage(Events.EventAttributeType.OnEmotionSpeech,
            new Events.OnEmotionSpeechParam(Team, stateInfo));
    }

    public void CancelEmotion()
    {
        if (IsDead)
            return;

        _modelCont.Animation.CancelEmotion();
    }

    /// <summary>
    /// Actors without a summoner action finish at once. Otherwise the caller waits until the
    /// summoner action's coroutine completes.
    /// </summary>
    public IEnumerator DoSummonerAction(List<Dratavex.Network.Protocol.ShotResult.Types.SummonerActionResultInfo> summonerResult)
    {
        if (null == _summonerAction)
            yield break;

        yield return CoroutineManager.StartCoroutine(_summonerAction.DoSummonerAction(summonerResult));
    }

    public void SetComboActionLockOnTarget(ActorBase target)
    {
        _comboActionCont?.LockOnTarget(target);
    }

    public bool CanLockOnComboAction()
    {
        if (null == _comboActionCont)
            return false;

        return _comboActionCont.CanLockOn;
    }

    public string GetComboActionType()
    {
        return _comboActionCont.GetComboActionType();
    }

    /// <summary>
    /// Read by ShowShotableEffect, which decides the outline and header effects from it.
    /// </summary>
    public void SetShotable(bool value)
    {
        IsShotable = value;
    }

    /// <summary>
    /// Only the local player's team shows these hints. When enabled, the old hint effects are
    /// removed first. Shotable monsters get a coloured outline and, outside their active turn, a
    /// header effect. Others get a not-shotable header effect and zero saturation, which greys the
    /// model out. The header effects need SetMonsterHeader to have run.
    /// </summary>
    public void ShowShotableEffect(bool enable)
    {
        bool isOurTeam = Utility.SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.IsOurTeam(this);
        if (false == isOurTeam)
            return;

        if (enable)
        {
            var effectInfo = StaticInfoManager.Instance.EffectInfo;

            // 샷터블 유무에 따른 이펙트 재생
            Effect.EffectManager.Instance.Detach(_notShotableEffectSerial);
            Effect.EffectManager.Instance.Detach(_shotableEffectSerial);

            if (IsShotable)
            {
                _notShotableEffectSerial = 0;

                if (false == IsActiveTurn)
                    _shotableEffectSerial = Effect.EffectManager.Instance.Attach(_monsterHeader, effectInfo.OurTeamShotableMonsterEffectPath?.GetValue());

                _modelCont.SetOutlineColor(_sharedData.MyTeamShotableColor, StaticInfoManager.Instance.ColorInfo.ShotAbleOutlineWidth);
            }
            else
            {
                _shotableEffectSerial = 0;
                _notShotableEffectSerial = Effect.EffectManager.Instance.Attach(_monsterHeader, effectInfo.OurTeamNotShotableMonsterEffectPath?.GetValue());

                _modelCont.SetOutlineColor(_sharedData.ShotDisableColor, 0);
            }
            _modelCont.SetSaturation(IsShotable ? 1.0f : 0.0f);
        }
        else
        {
            Effect.EffectManager.Instance.Detach(_notShotableEffectSerial); _notShotableEffectSerial = 0;
            Effect.EffectManager.Instance.Detach(_shotableEffectSerial); _shotableEffectSerial = 0;

            _modelCont.SetOutlineColor(Color.black, 0);
            _modelCont.SetSaturation(1.0f);
        }
    }

    public void SetRenderQueue(int order)
    {
        _modelCont?.SetRenderQueue(order);
    }

	/// <summary>
	/// Covers the object itself and inactive children. Only objects currently on selectLayer move
	/// to changeLayer, and objects on the UI layer never move, so a selectLayer equal to UI changes
	/// nothing.
	/// </summary>
	public static void SetLayerRecursively(GameObject go, int selectLayer, int changeLayer)
	{
        if(go == null)
        {
            return;            
        }

        int UILayer = LayerMask.NameToLayer("UI");

		Transform[] allChildren = go.GetComponentsInChildren<Transform>(true);
		foreach(Transform child in allChildren)
		{
			if(child.gameObject.layer != selectLayer)
			{
				continue;
			}

            if(child.gameObject.layer == UILayer)
            {
                continue;
            }

            child.gameObject.layer = changeLayer;
		}
	}

    /// <summary>
    /// Created once in Init, parented to the actor and repositioned in OnFixedUpdate.
    /// </summary>
    private Projector _shadowProjector;
}
