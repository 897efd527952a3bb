/*
 * Keeps one persistent game-wide manager that boots shared services and switches the game between
 * scene contexts. Awake keeps the first instance as the singleton and destroys later copies. Start
 * then runs Initialize once, which sets up serialization, static data, locale, notifications and
 * the lobby and arena contexts, and loads the starting context. LoadGameContext ends the current
 * context before picking a new one and starting its asynchronous load, and Update forwards each
 * frame to whichever context is current. Reconnect events copy the server's player snapshot into
 * the lobby model.
 */
using System;
using System.Collections.Generic;
using Events;
using Game;
using UnityEngine;
using UnityEngine.UI;
using System.Threading.Tasks;
using Logger;
using UI2.Lobby;
using Utility;
using Debug = UnityEngine.Debug;

public class GameManager : MonoBehaviour
{
    public GameContextType StartContextType;
    public string LobbyScene; 
    public string MainScene;
    /// <summary>
    /// The context that Update drives; it is null before the first load and again between EndGame
    /// and the next assignment.
    /// </summary>
    private AbstractSceneContext _currentSceneContext;

    private AbstractSceneContext _lobbyContext;
    private AbstractSceneContext _arenaContext;

    private AbstractSceneContext _testGameContext;

    private AbstractSceneContext _testReplayContext;

    private LobbyHandler _lobbyHandler;
    private BackButtonController _backButtonController;

    public ServerSelector GarbevexServerSelector;

    private static GameManager _instance;

    public List<string> SubScenes = new List<string>();
    public GameContextType CurrentContextType { get; private set; }

    private UserConfig _userConfig;

    public static GameManager Instance
    {
        get { return _instance; }
    }

    public UserConfig UserConfig
    {
        get { return _userConfig; }
    }

    public bool IsConnected
    {
        get { return _currentSceneContext.IsConnected; }
    }

    public bool IsLoading
    {
        // Reports false when no context is set, so callers can poll it at any time.
        get { return _currentSceneContext != null ? _currentSceneContext.IsLoading : false; }
    }

    public BackButtonController BackButtonController
    {
        get { return _backButtonController; }
    }

    public LobbyHandler LobbyHandler
    {
        get { return _lobbyHandler; }
    }

    private void Start()
    {
        Initialize();
    }

    private bool _initialized = false;

    /// <summary>
    /// The flag is set before any work, so a second call from Start or elsewhere does nothing, and
    /// a failure partway through is not retried.
    /// </summary>
    public void Initialize()
    {
        if (_initialized)
        {
            return;
        }

        _initialized = true;

        FPSRateTuner.ToHigh();

        // CompositeResolver tries resolvers in the order given, so the Unity-specific resolvers
        // handle their types before the contractless fallback.
        MessagePack.Resolvers.CompositeResolver.RegisterAndSetAsDefault(
            MessagePack.Unity.Extension.UnityBlitResolver.Instance, MessagePack.Unity.UnityResolver.Instance,
            MessagePack.Resolvers.ContractlessStandardResolver.Instance);
        
        LogCollector.Instance.Init();

        Common.StaticInfo.StaticInfoManager.Instance.Init("static_data/common:", false, true, false);
        Common.StaticInfo.MonoStaticInfoManager.Instance.Init("static_data/mono:", false, true, false);
        Common.Locale.LocaleManager.Instance.Init("static_data/locale:", "Supported.xml", false);

        CoroutineManager.Init();

        // A stored Language preference wins, and Afrikaans is only the default passed to Get. On a
        // first run the locale manager's current locale is saved as both the text and the sound
        // language.
        if (PlayerPrefsManager.Instance.Contains("Language"))
        {
            var lang = PlayerPrefsManager.Instance.Get("Language", SystemLanguage.Afrikaans);

            Common.Locale.LocaleManager.Instance.SetLocale(lang, false);
        }
        else
        {
            PlayerPrefsManager.Instance.Set("Language",
                Common.Locale.LocaleManager.Instance.GetCurrentLocale());
            PlayerPrefsManager.Instance.Set("SoundLanguage",
                Common.Locale.LocaleManager.Instance.GetCurrentLocale());
        }

        Notification.Manager.Init();
        Achievement.AchievementHandler.Instance.Init();
        
        // Looked up scene-wide rather than on this object, and the same selector is handed to both
        // contexts.
        GarbevexServerSelector = FindObjectOfType<ServerSelector>();

        _lobbyHandler = GetComponent<LobbyHandler>();
        _userConfig = GetComponent<UserConfig>();

        _lobbyContext = new LobbySceneContext(LobbyScene, _lobbyHandler, GarbevexServerSelector);
        _arenaContext = new ArenaSceneContext(MainScene, SubScenes, GarbevexServerSelector);

        _backButtonController = GetComponent<BackButtonController>();
        if (_backButtonController == null)
        {
            _backButtonController = gameObject.AddComponent<BackButtonController>();
        }

        _userConfig.ApplyAudio();

        // Loading the start context last means every service and both contexts exist before the
        // first scene load begins.
        LoadGameContext(StartContextType);
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        // This runs for a duplicate too; OnDestroy unregisters it when it is destroyed.
        EventSystem.Instance.Register(this);
    }


    public void LoadGameContext(GameContextType ctx)
    {
        // A request that arrives while the current context is still loading is logged and dropped.
        if (_currentSceneContext != null && _currentSceneContext.IsLoading)
        {
            Debug.Log(string.Format("DuplicateLoadGameContext! CurrentType : {0}, RequestType : {1}", CurrentContextType, ctx));
            return;
        }

        Debug.Log(string.Format("LoadGameContext, {0}", ctx));
        // Set before the switch, so it reflects the request even when the type matches neither
        // branch and the exception below is thrown.
        CurrentContextType = ctx;

        if (_currentSceneContext != null)
        {
            // EndGame clears _currentSceneContext before its first await, so the null check below
            // passes only when one of the branches assigns a context.
            EndGame();
        }

        if (GameContextType.Lobby == ctx)
        {
            _currentSceneContext = _lobbyContext;
            AsyncSceneLoader.Instance.DisableLoadingScene = false;
            AsyncSceneLoader.Instance.MaxAutoProgress = 1f;
        }
        else if (GameContextType.MatchGame == ctx || ctx == GameContextType.SingleMatchGame || ctx == GameContextType.SingleArenaGame)
        {
            _currentSceneContext = _arenaContext;
            AsyncSceneLoader.Instance.DisableLoadingScene = false;

            // Arena loads cap automatic loader progress at 0.8, while the lobby lets it reach 1.
            AsyncSceneLoader.Instance.MaxAutoProgress = 0.8f;
            // The popup flag is true only for SingleArenaGame while MyInfo reports a mono stage;
            // every other arena type clears it.
            DynamicInfo.MyInfo.Instance.NeedShowMyosuPopup = ctx == GameContextType.SingleArenaGame && DynamicInfo.MyInfo.Instance.IsMonoStage;
        }

        if (_currentSceneContext == null)
        {
            throw new Exception("MainContext doesn't exist");
        }
        
        _currentSceneContext.DoLoadSceneAsync();
    }

    public void SetArenaContextMainScene(string sceneName)
    {
        _arenaContext.SetMainScene(sceneName);
    }

    /// <summary>
    /// As an async void method it cannot be awaited, so leaving the old context continues in the
    /// background while the next one loads. The field is cleared first so Update stops driving the
    /// old context at once.
    /// </summary>
    public async void EndGame()
    {
        var context = _currentSceneContext;
        _currentSceneContext = null;

        await context.LeaveContext();
    }

    public async Task RefreshConnection()
    {
        await _currentSceneContext.RefreshConnection();
    }

    public async Task Disconnect()
    {
        // Unlike EndGame, this leaves the field set, so Update keeps calling the context after it
        // has left.
        var currentContext = _currentSceneContext;
        await currentContext.LeaveContext();
    }

    private void OnDestroy()
    {
        EventSystem.Instance.Unregister(this);
    }

    private void Update()
    {
        if (null == _currentSceneContext)
        {
            return;
        }

        _currentSceneContext.Update();
    }

    [Event(EventAttributeType.OnReconnectInit)]
    public void OnReconnectInit(OnReconnectInitParam param)
    {
        LobbyModel.Instance.NumericPlayerInfo = param.Model.PlayerInfo.NumericPlayerInfo;
        // A nickname containing a dot is resolved as a localization key through Localizing; any
        // other nickname is used as it is.
        LobbyModel.Instance.Nickname = param.Model.PlayerInfo.Nickname.Contains(".") ? Localizing.Instance.GetValue(param.Model.PlayerInfo.Nickname) : param.Model.PlayerInfo.Nickname;
        LobbyModel.Instance.EmptyCube = param.Model.EmptyCube;
        LobbyModel.Instance.ArenaPoint = param.Model.ArenaPoint;
        LobbyModel.Instance.PeriodicMissions = param.Model.PeriodicMissions;
        LobbyModel.Instance.dailyRewardInfoModel = param.Model.DailyRewardInfo;
    }
}
