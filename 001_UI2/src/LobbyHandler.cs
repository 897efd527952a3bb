/*
 * Runs the lobby's conversation with the game server. Each public request method sends a route
 * through WebClient, and the method whose HttpMessage attribute names the same route reads the
 * reply, updates the MyInfo and LobbyModel singletons and raises EventSystem messages for the UI.
 * Login is a chain: /login sets the session key and asks for the single server, that reply sets
 * the server URLs and asks for player info, and that reply fills MyInfo and starts
 * WaitForCheckMatch. The coroutine waits out any reconnect check before doing lobby setup. Deck
 * edits are staged as candidates before the request and applied only on an OK reply. Many requests
 * are throttled by an IntervalChecker keyed on the route template.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Achievement;
using AchieveShop;
using UI2.Lobby;
using Common.StaticInfo;
using DynamicInfo;
using Events;
using Net.WWW.Model.Ranking;
using Net.WWW;
using Net.WWW.Model;
using Newtonsoft.Json;
using Notification;
using NotificationType = Notification.Types;
using Social;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Utility;
using KeyValue;
using UI2.Common;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Billing;
using Common.StaticData.Shop;

public class LobbyHandler : MonoBehaviour
{
    private int _currentRetryCount;
    private int _maxRetryCount = 15;

    /// <summary>
    /// Slot bounds used by SwapDeck. Slots 2 to 5 (MonsterStartSlot up to SkillStartSlot - 1) form
    /// one group, and slots 6 to 9 (SkillStartSlot to MaxSlot) form another.
    /// </summary>
    private const int MaxSlot = 9;
    private const int StartSlot = 1;
    private const int MonsterStartSlot = 2;
    private const int SkillStartSlot = 6;

    /// <summary>
    /// Work handed in through AddQueue, possibly from other threads since ConcurrentQueue allows
    /// that, and run later on Unity's main thread by Update.
    /// </summary>
    private readonly ConcurrentQueue<Action> _actionQueue = new ConcurrentQueue<Action>();
    
    /// <summary>
    /// Used for local achievements after login and to refresh shop UI from /shop/list replies.
    /// </summary>
    private AchieveShop.ListManager _achieveShopListManager;
    /// <summary>
    /// Loaded from the Korean character locale file and consulted by OnCheckChangeNickName.
    /// </summary>
    private Utility.WordChecker _wordChecker;
    /// <summary>
    /// Throttles requests by the route template string, not the filled-in route. For example,
    /// levelling up monster 5 and then monster 7 share one throttle entry.
    /// </summary>
    private IntervalChecker _intervalChecker;
    /// <summary>
    /// Deck numbers remembered between an update request and its reply, because the reply handlers
    /// receive no deck number. Each field holds only the most recently requested deck.
    /// </summary>
    private int _updateDeckNo;
    private int _updateAllDeckNo;
    
	/// <summary>
	/// Installs OnRequestFatalError as WebClient's default error callback before any request is
	/// made from this handler.
	/// </summary>
	private void Awake()
	{
		
			_achieveShopListManager = new ListManager();
			_wordChecker = new WordChecker(new []{"static_data/locale:character_ko.txt"});
			_intervalChecker = new IntervalChecker();
			WebClient.Instance.DefaultError = OnRequestFatalError;
		
	}

	/// <summary>
	/// Runs at most one queued action per frame, so a burst of queued actions is spread over
	/// several frames. The IsEmpty check skips the dequeue attempt on idle frames.
	/// </summary>
	private void Update()
    {
        if (_actionQueue.IsEmpty) return;

        if (_actionQueue.TryDequeue(out var task)) task.Invoke();
    }
	
	/// <summary>
	/// On pause, passes the current empty-cube, battery and arena-point values to Manager. On
	/// resume, cancels what the pause set up.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if (pause)
		{
			Manager.RefreshWhyNotMakeCube(LobbyModel.Instance.EmptyCube, LobbyModel.Instance.Battery, LobbyModel.Instance.ArenaPoint);
		}
		else
		{
			Manager.CancelWhyNotMakeCube();
		}
	}

	/// <summary>
	/// Quitting goes through the pause path, so the same Manager refresh runs on exit.
	/// </summary>
	private void OnApplicationQuit()
	{
		OnApplicationPause(true);
	}

	public void AddQueue(Action task)
    {
        _actionQueue.Enqueue(task);
    }	
	
	
	/// <summary>
	/// Opens the network-error box with the message and then returns false to WebClient.
	/// </summary>
	private bool OnRequestFatalError(string errorMessage)
	{
		var messageBox = MessageBox.Instance;
		messageBox.OpenNetworkError(errorMessage);

		return false;
	}

	/// <summary>
	/// The offset is cast to whole hours, truncating toward zero. UTC+5:30 gives 5.5, stored as 5;
	/// UTC-3:30 gives -3. A null device id is sent as an empty string.
	/// </summary>
	public void EnterLobby()
	{
		Notifier.LocalTimezone = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
		
		WebClient.Instance.Request("/login", MessageData.Data("deviceId", MyInfo.Instance.DeviceId ?? string.Empty, "timezone", Notifier.LocalTimezone, "country", IsoSystemLanguage.Get()));
	}

	/// <summary>
	/// Returns true only when the nickname is non-empty and WordChecker reports Success. Each
	/// failure opens its own message box and returns false without checking further.
	/// </summary>
	public bool OnCheckChangeNickName(string nickName)
	{
		if (nickName.Length == 0)
		{
			// 입력값이 없습니다.

			var messageBox = MessageBox.Instance;
			messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue());
			messageBox.Open(string.Empty, Localizing.Instance.MessageBox_Input_NickName_Error_Empty.GetValue());

			return false;
		}
		
		if (_wordChecker.CheckWord(nickName) != WordChecker.CheckResult.Success)
		{
			var messageBox = MessageBox.Instance;
			messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue());
			messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.NickNameSetting.Error.WrongNickName"));

			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Uses the same /login route as EnterLobby, so its reply also lands in OnLogin. It sends the
	/// nickname instead of timezone and country.
	/// </summary>
	public void LoginWithNickName(string nickName)
	{
		WebClient.Instance.Request("/login", MessageData.Data("deviceId", MyInfo.Instance.DeviceId ?? string.Empty, "Nickname", nickName));
	}
	
	/// <summary>
	/// Handles both login paths. On a non-OK code, OK and close both quit the app. On success, it
	/// stores the device id when the server returns one, stores the account id as Pid and parses
	/// the notice JSON. It sets the session key before issuing the getSingleServer request.
	/// </summary>
	[HttpMessage("/login")]
	public void OnLogin(LoginResultModel loginResultModel)
	{
		if (loginResultModel.ErrorCode != Types.LobbyErrors.OK)
		{
			Debug.Log($"Login Failed. deviceId : {loginResultModel.deviceId}, ErrorText : {loginResultModel.ErrorText}");
			
			MessageBox messageBox = MessageBox.Instance;

			messageBox.OnCloseButtonClick += Application.Quit;
			messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), Application.Quit);
			messageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.LoginFail.Title"),
				$"{Localizing.Instance.GetValue("UI.LobbyErrors.LoginFail.Desc")} errorCode: {loginResultModel.ErrorCode}");
			return;
		}
		
		MyInfo.Instance.CheckNewUserStep(Types.NewUserStep.Login, false);

		var refreshedDeviceId = !string.IsNullOrEmpty(loginResultModel.deviceId);
		if (refreshedDeviceId) MyInfo.Instance.SetDeviceId(loginResultModel.deviceId);

		MyInfo.Instance.Pid = loginResultModel.oidAccount;

		if (loginResultModel.notice != null)
		{
			MyInfo.Instance.Notice = JsonConvert.DeserializeObject<List<NoticeInfo>>(loginResultModel.notice);
		}
		
		WebClient.Instance.SetSessionKey(loginResultModel.sessionKey);
		WebClient.Instance.Request("/player/{0}/getSingleServer", MessageData.Data(), loginResultModel.oidAccount);

		// Only when the server sent back a new device id does the account link re-authenticate.
		if (refreshedDeviceId) Linker.Instance.Authenticate(true, false);
		
		Manager.UpdateOptionFromPrefs();
	}

	/// <summary>
	/// A failed lookup quits the app just like a failed login. A found server URL goes to both the
	/// mono and the game server setters.
	/// </summary>
	[HttpMessage("/player/{0}/getSingleServer")]
	public void OnGetSingleServer(SingleServerModel server)
	{
		if (server.ErrorCode != Types.LobbyErrors.OK)
		{
			Debug.Log("SingleServer not found.");
			
			MessageBox messageBox = MessageBox.Instance;

			messageBox.OnCloseButtonClick += Application.Quit;
			messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), Application.Quit);
			messageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.LoginFail.Title"),
				$"{Localizing.Instance.GetValue("UI.LobbyErrors.LoginFail.Desc")} errorCode: {server.ErrorCode}");
			return;
		}

		// When no ServerSelector exists in the scene, the URL is only skipped; the player info
		// request below is still sent.
		var serverSelector = FindObjectOfType<ServerSelector>();
		if (serverSelector != null)
		{
			Debug.Log($"SingleServer Address : {server.ServerUrl}");
			serverSelector.SetMonoGameServerUrl(server.ServerUrl);
			serverSelector.SetGameServerUrl(server.ServerUrl);
		}
		WebClient.Instance.Request("/player/{0}/info", MessageData.Data(), MyInfo.Instance.Pid);
	}

	/// <summary>
	/// Copies the reply into MyInfo. RemainCubes becomes the cube count, or 0 when Cubes is null.
	/// CheckReconnect decides whether the coroutine must wait for a match check before lobby setup.
	/// </summary>
	[HttpMessage("/player/{0}/info")]
	public void OnGetPlayerInfo(LoginInfoModel loginInfo)
	{
		if (loginInfo.ErrorCode != Types.LobbyErrors.OK)
		{
			Debug.Log($"GetPlayerInfo Failed. Nickname : {loginInfo.PlayerInfo?.Nickname}, ErrorText : {loginInfo.ErrorText}");
			
			MessageBox messageBox = MessageBox.Instance;

			messageBox.OnCloseButtonClick += Application.Quit;
			messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), Application.Quit);
			messageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.LoginFail.Title"),
				$"{Localizing.Instance.GetValue("UI.LobbyErrors.LoginFail.Desc")} errorCode: {loginInfo.ErrorCode}");
			return;
		}
		
		Debug.Log($"Login Success. Nickname : {loginInfo.PlayerInfo.Nickname}");

		MyInfo.Instance.Playerinfo = loginInfo.PlayerInfo;
		MyInfo.Instance.DeckInfoModel.DeckList = loginInfo.DeckList;
		MyInfo.Instance.DeckInfoModel.CurrentUsingDeck = loginInfo.PlayerInfo.UsingDeck;
		MyInfo.Instance.BatteryModel = loginInfo.Battery;
		MyInfo.Instance.RemainCubes = loginInfo.Cubes?.Count ?? 0;
		MyInfo.Instance.ArenaPoint = loginInfo.ArenaPoint;

		// Setting Checking makes WaitForCheckMatch block until something else moves the state off
		// Checking, presumably once the makeMatchOrGet reply is handled.
		if (MyInfo.Instance.CheckReconnect != MyInfo.ReconnectStateInfo.NoNeedReconnect)
		{
			MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.Checking;
			CoroutineManager.StartCoroutine(WaitForCheckMatch(loginInfo));

			WebClient.Instance.Request("/player/{0}/match/makeMatchOrGet", MessageData.Data(),
				MyInfo.Instance.Pid);
		}
		else
		{
			// None is not Checking, so the coroutine's wait ends at once and it goes straight to
			// lobby setup.
			MyInfo.Instance.CheckReconnect = MyInfo.ReconnectStateInfo.None;
			
			CoroutineManager.StartCoroutine(WaitForCheckMatch(loginInfo));
		}
	}

	/// <summary>
	/// Once the reconnect check settles, any state other than None hands off to the reconnect flow
	/// and skips lobby setup. Otherwise it opens pending cubes, claims rewards, records
	/// achievements, loads the ad status, broadcasts the player data and connects chat.
	/// </summary>
	private IEnumerator WaitForCheckMatch(LoginInfoModel loginInfo)
	{
		yield return new UnityEngine.WaitUntil(() => MyInfo.Instance.CheckReconnect != MyInfo.ReconnectStateInfo.Checking);

		if (MyInfo.Instance.CheckReconnect != MyInfo.ReconnectStateInfo.None)
		{
			EventSystem.Instance.SendMessage(EventAttributeType.OnReconnectInit, new OnReconnectInitParam(loginInfo));
			yield break;
		}

		if (MyInfo.Instance.RemainCubes > 0) OpenCube();

		if (loginInfo.CompletedMissions != null)
		{
			// Keeps missions whose Value is false and whose Key has reward info. One reward
			// request then covers them all, however many match.
			var rewardableMission = loginInfo.CompletedMissions.Where(m => !m.Value && StaticInfoManager.Instance.MissionRewardInfos.Exist(m.Key));

			if (rewardableMission.Count() > 0) RewardCompletedMission();
		}

		// Computed before the ArenaPoint check because Manager.RefreshAll further down also
		// depends on it.
		int mysticOrbLevel = StaticInfoManager.Instance.GetMysticOrbLevel(loginInfo.ArenaPoint);
		if (loginInfo.ArenaPoint > 0)
		{
			_achieveShopListManager.GetLocalAchievement().AddAll(LocalAchievementType.MysticOrb, mysticOrbLevel);

			Common.Types.ConsumeGrade grade = StaticInfoManager.Instance.GetTierLeagueGrade(loginInfo.ArenaPoint);
			// TierLeague achievements are added only for grades above Common. With zero arena
			// points, neither MysticOrb nor TierLeague is added.
			if (grade > Common.Types.ConsumeGrade.Common)
			{
				_achieveShopListManager.GetLocalAchievement().AddAll(LocalAchievementType.TierLeague, (int)grade);
			}
		}

		StatusAds();

		EventSystem.Instance.SendMessage(EventAttributeType.OnInitPlayerInfo, new OnInitPlayerInfoParam(loginInfo));

		EventSystem.Instance.SendMessage(EventAttributeType.OnChangeMonsterCapsuleInfo,
			new OnChangeMonsterCapsuleInfoParam(loginInfo.MonsterList));
		EventSystem.Instance.SendMessage(EventAttributeType.OnChangePlayerInfo,
			new OnChangePlayerInfoParam(loginInfo.PlayerInfo));
		EventSystem.Instance.SendMessage(EventAttributeType.OnChangeDeckList,
			new OnChangeDeckListParam(loginInfo.DeckList));

		if (mysticOrbLevel > 0)
			Manager.RefreshAll(loginInfo);

		AsyncSceneLoader.Instance.DisableLoadingScene = true;
		SendBirdManager.Instance.Connect(MyInfo.Instance.Pid, loginInfo.PlayerInfo.Nickname);
	}

	/// <summary>
	/// Sends the request, then stages a copy of SlotData with the one slot changed. For example,
	/// SlotData {2:10, 3:11} with slot 3 and monster 20 stages {2:10, 3:20}. The live SlotData
	/// stays unchanged until _DeckUpdateOK applies the candidate. A slot missing from SlotData is
	/// added by the indexer.
	/// </summary>
	public void UpdateDeck(int deckNo, int slot, int monsterId)
	{
		Debug.Log("DeckUpdateTestMethod : " + deckNo);
		_updateDeckNo = deckNo;
        
		WebClient.Instance.Request("/player/{0}/deck/{1}/update", MessageData.Data("SlotIndex", slot, "MonsterId", monsterId),
			MyInfo.Instance.Pid, deckNo);
        
		// 변경사항 임시저장.
		DeckInfo deckInfo = MyInfo.Instance.DeckInfoModel.GetDeckInfo(deckNo);
		Dictionary<int, int> candidateMonsterIds = new Dictionary<int, int>(deckInfo.SlotData);
		candidateMonsterIds[slot] = monsterId;
		deckInfo.SetCandidateMonsterIds(candidateMonsterIds);
	}
	
	/// <summary>
	/// Stages the caller's whole slot map as the deck's candidate. _DeckUpdateAllOK applies it for
	/// the deck number remembered here.
	/// </summary>
	public void UpdatelDeckAll(int deckNo, Dictionary<int, int> monsterList)
	{
		Debug.Log("DeckUpdateRequest : " + deckNo);
		_updateAllDeckNo = deckNo;

		WebClient.Instance.Request("/player/{0}/deck/{1}/updateAll", MessageData.Data(
			"MonsterList", monsterList),
			MyInfo.Instance.Pid, deckNo);

		DeckInfo deckInfo = MyInfo.Instance.DeckInfoModel.GetDeckInfo(deckNo);
		deckInfo.SetCandidateMonsterIds(monsterList);
	}
	

	/// <summary>
	/// On OK, the pending candidate is applied to the deck that was updated.
	/// </summary>
	[HttpMessage("/player/{0}/deck/{1}/updateAll")]
	public void _DeckUpdateAllOK(DefaultResponseModel defaultResponseModel)
	{
		// A failed update raises OnChangeDeckFail with a null parameter. The staged candidate is
		// left in place, and nothing here clears it.
		if(defaultResponseModel.ErrorCode == Types.LobbyErrors.OK)
		{
			Debug.Log( "DeckUpdateAllOK Update done.");
			// 임시저장했던 변경사항 실제 반영.
			DeckInfo deckInfo = MyInfo.Instance.DeckInfoModel.GetDeckInfo(_updateAllDeckNo);
			deckInfo.ApplyCandidate();

			EventSystem.Instance.SendMessage(EventAttributeType.OnChangeDeckOk, new OnChangeDeckOkParam(deckInfo));
		}
		else
		{
			Debug.Log( "DeckUpdateOK Failed to update deck.");
			EventSystem.Instance.SendMessage(EventAttributeType.OnChangeDeckFail, null);
		}
	}

	/// <summary>
	/// When the deck is already in use, nothing is staged or sent. Otherwise the candidate deck
	/// number is applied only by _UpdateCurrentDeck on an OK reply.
	/// </summary>
	public void UpdateCurrentDeck(int deckNo)
	{
		if (deckNo != MyInfo.Instance.DeckInfoModel.CurrentUsingDeck)
		{
			Debug.Log("UpdateCurrentDeck deckNo : " + deckNo);
			MyInfo.Instance.DeckInfoModel.SetCandidateDeckNo(deckNo);
			WebClient.Instance.Request("/player/{0}/updateCurrentDeck/{1}", MessageData.Data(), MyInfo.Instance.Pid, deckNo);
		}
	}

	/// <summary>
	/// Unlike the updateAll reply, a failure here only logs and raises no event.
	/// </summary>
	[HttpMessage("/player/{0}/deck/{1}/update")]
	public void _DeckUpdateOK(DefaultResponseModel defaultResponseModel)
	{
		if(defaultResponseModel.ErrorCode == Types.LobbyErrors.OK)
		{
			Debug.Log( "DeckUpdateOK Update done.");
			// 임시저장했던 변경사항 실제 반영.
			DeckInfo deckInfo = MyInfo.Instance.DeckInfoModel.GetDeckInfo(_updateDeckNo);
			deckInfo.ApplyCandidate();

			EventSystem.Instance.SendMessage(EventAttributeType.OnChangeDeckOk, new OnChangeDeckOkParam(deckInfo));
		}
		else
		{
			Debug.Log( "DeckUpdateOK Failed to update deck.");
		}
	}

	[HttpMessage("/player/{0}/updateCurrentDeck/{1}")]
	public void _UpdateCurrentDeck(DefaultResponseModel responseModel)
	{
		if(responseModel.ErrorCode == Types.LobbyErrors.OK)
		{
			Debug.Log( "UpdateCurrentDeck Update done.");
			// Applies the candidate first, so that CurrentUsingDeck, read on the next line,
			// already names the newly selected deck.
			MyInfo.Instance.DeckInfoModel.ApplyCurrentUsingDeck();
			var deck = MyInfo.Instance.DeckInfoModel.GetDeckInfo(MyInfo.Instance.DeckInfoModel.CurrentUsingDeck);
			EventSystem.Instance.SendMessage(EventAttributeType.OnChangeDeckOk, new OnChangeDeckOkParam(deck));
		}
		else
		{
			Debug.Log( "UpdateCurrentDeck Failed to update deck.");
		}
	}

	/// <summary>
	/// The throttle is stamped only after sending. _OnOpenCube resets it on success, so the next
	/// cube can be opened at once from the popup-closed callback.
	/// </summary>
	public void OpenCube()
	{
		if (!_intervalChecker.CanRequest("/player/{0}/orbs/openCube")) return;
		WebClient.Instance.Request("/player/{0}/orbs/openCube", MessageData.Data(), MyInfo.Instance.Pid);
		_intervalChecker.Update("/player/{0}/orbs/openCube");
	}

	[HttpMessage("/player/{0}/orbs/openCube")]
	public void _OnOpenCube(OpenCubeResultModel responseModel)
	{
		if (responseModel.ErrorCode != Types.LobbyErrors.OK)
		{
			Debug.Log($"failed to openCube: {responseModel.ErrorCode} {responseModel.ErrorText}");
			return;
		}

		_intervalChecker.Reset("/player/{0}/orbs/openCube");
		
		// Decrements only while positive, so the count never goes below zero even if more replies
		// arrive than cubes were counted.
		if (MyInfo.Instance.RemainCubes > 0) --MyInfo.Instance.RemainCubes;

		EventSystem.Instance.SendMessage(EventAttributeType.OnOpenCube, new OnOpenCubeParam(responseModel));
	}

	/// <summary>
	/// Opening continues one cube per popup close until RemainCubes reaches zero.
	/// </summary>
	public void _OnCubeOpenPopupClosed()
	{
		if (MyInfo.Instance.RemainCubes > 0) OpenCube();
	}

	/// <summary>
	/// Refuses to send while the mystic orb level for LobbyModel's arena point is 0 or less. It
	/// locks the route until a reply arrives, in addition to the interval stamp.
	/// </summary>
	public void MakeCube(int amountLevel, bool isUseJewel)
	{
		if (StaticInfoManager.Instance.GetMysticOrbLevel(LobbyModel.Instance.ArenaPoint) <= 0)
		{
			Debug.Log("Can't request MakeCube.");
			return;
		}

		if (!_intervalChecker.CanRequest("/player/{0}/orbs/makeCube")) return;
		
		_intervalChecker.LockUntilResponse("/player/{0}/orbs/makeCube");
		_intervalChecker.Update("/player/{0}/orbs/makeCube");
		
		WebClient.Instance.Request("/player/{0}/orbs/makeCube", MessageData.Data("amountLevel", amountLevel, "isUseJewel", isUseJewel), MyInfo.Instance.Pid);
	}

	[HttpMessage("/player/{0}/orbs/makeCube")]
	public void _OnMakeCube(MakeCubeResultModel responseModel)
	{
		// Unlocks before checking the error code, so a failed reply also frees the route. The
		// OnMakeCube event is likewise sent for every reply.
		_intervalChecker.UnlockOnResponse("/player/{0}/orbs/makeCube");
		
		EventSystem.Instance.SendMessage(EventAttributeType.OnMakeCube, new OnMakeCubeParam(responseModel));
		
		if (responseModel.ErrorCode == Types.LobbyErrors.OK)
		{
			MyInfo.Instance.RemainCubes++;
			// The battery request is throttled, so a second make within the interval can skip the
			// refresh.
			RefreshBattery();
			
			LobbyModel.Instance.EmptyCube.count = responseModel.EmptyCubeCount;
			EventSystem.Instance.SendMessage(EventAttributeType.OnUpdateCubeCount, new OnUpdateCubeCountParam(LobbyModel.Instance.EmptyCube.count));
			EventSystem.Instance.SendMessage(EventAttributeType.OnUpdatePeriodicMission, new OnUpdatePeriodicMissionParam(responseModel.PeriodicMission));
		}
	}
	
	/// <summary>
	/// Throttled, so calls inside the interval return without sending anything.
	/// </summary>
	public void RefreshBattery()
	{
		if (!_intervalChecker.CanRequest("/player/{0}/orbs/refreshBattery")) return;
		WebClient.Instance.Request("/player/{0}/orbs/refreshBattery", MessageData.Data(), MyInfo.Instance.Pid);
		_intervalChecker.Update("/player/{0}/orbs/refreshBattery");
	}

	[HttpMessage("/player/{0}/orbs/refreshBattery")]
	public void _OnRefreshBattery(BatteryModel batteryModel)
	{
		if (batteryModel.ErrorCode != Types.LobbyErrors.OK)
		{
			Debug.Log($"RefreshBattery failed. {batteryModel.ErrorCode} : {batteryModel.ErrorText}");
			return;
		}

		// Compares with the stored model before it is overwritten below. Reversing these two lines
		// would make the counts always equal and Manager would never refresh.
		if (MyInfo.Instance.BatteryModel.count != batteryModel.count)
			Manager.RefreshBattery(batteryModel);
		
		MyInfo.Instance.BatteryModel = batteryModel;

		EventSystem.Instance.SendMessage(EventAttributeType.OnRefreshBattery, new OnRefreshBatteryParam(batteryModel));
	}

	/// <summary>
	/// The throttle key is the route template, so a level-up of one monster also blocks a level-up
	/// of any other monster until the interval passes.
	/// </summary>
	public void LevelUpMonster(int monsterId, bool isUseJewel = false)
	{
		Debug.Log($"LevelUpMonster _playerId : {MyInfo.Instance.Pid} / monsterId : {monsterId}");
		if (!_intervalChecker.CanRequest("/player/{0}/monster/{1}/levelUp")) return;
		WebClient.Instance.Request("/player/{0}/monster/{1}/levelUp", MessageData.Data("isUseJewel", isUseJewel), MyInfo.Instance.Pid, monsterId);
		_intervalChecker.Update("/player/{0}/monster/{1}/levelUp");
	}

	[HttpMessage("/player/{0}/monster/{1}/levelUp")]
	public void _OnMonsterLevelUp(MonsterLevelUpResult res)
	{
		Debug.Log("LevelUp Done");
		EventSystem.Instance.SendMessage(EventAttributeType.OnMonsterLevelUp, new OnMonsterLevelUpParam(res));
	}

	/// <summary>
	/// Sends the skill id in the monster slot of the route and applies no throttle.
	/// </summary>
	public void LevelUpSummonerSkill(int skillId, bool isUseJewel = false)
	{
		Debug.Log($"SummonerSkill _playerId : {MyInfo.Instance.Pid} / skillId : {skillId}");
		WebClient.Instance.Request("/player/{0}/monster/{1}/levelUpSummonerSkill", MessageData.Data("isUseJewel", isUseJewel), MyInfo.Instance.Pid, skillId);
	}

	[HttpMessage("/player/{0}/monster/{1}/levelUpSummonerSkill")]
	public void _OnSumonerSkillLevelUp(MonsterLevelUpResult res)
	{
		Debug.Log("LevelUp Done");
		EventSystem.Instance.SendMessage(EventAttributeType.OnMonsterLevelUp, new OnMonsterLevelUpParam(res));
	}
	
	/// <summary>
	/// Takes the player id from the caller instead of MyInfo. The route starts with a capital
	/// "Player", matching its handler's attribute exactly.
	/// </summary>
	public void DeleteDeck(int pid, int deckNo)
	{
		WebClient.Instance.Request("/Player/{0}/deck/{1}/delete", MessageData.Data(), pid, deckNo);
	}

	[HttpMessage("/Player/{0}/deck/{1}/delete")]
	public void _OnDeleteDeck(DefaultResponseModel res)
	{
		Debug.Log(res.ErrorCode == Types.LobbyErrors.OK ? "Delete Deck Done" : "DeleteDeck Failed.");
	}
	
	public void CompleteMission(int missionId)
	{
		Debug.Log($"Request CompleteMission : {missionId}");
		WebClient.Instance.Request("/player/{0}/mission/{1}/complete", MessageData.Data(), MyInfo.Instance.Pid, missionId);
	}

	[HttpMessage("/player/{0}/mission/{1}/complete")]
	public void _OnCompleteMission(DefaultResponseModel result)
	{
		Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			RewardCompletedMission();
		}
		else
		{
			Debug.Log($"ErrorText : {result.ErrorText}");
		}
	}

	/// <summary>
	/// Sends no mission id, so the server decides which completed missions are rewarded.
	/// </summary>
	public void RewardCompletedMission()
	{
		WebClient.Instance.Request("/player/{0}/mission/reward", MessageData.Data(), MyInfo.Instance.Pid);
	}

	[HttpMessage("/player/{0}/mission/reward")]
	public void _OnRewardCompletedMission(RewardMissionModel result)
	{
		Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			EventSystem.Instance.SendMessage(EventAttributeType.OnRewardCompletedMission, new OnRewardCompletedMissionParam(result));
			// A value of -1, or one equal to the current count, leaves the model unchanged and
			// raises no update event. The same rule applies to Battery below.
			if (LobbyModel.Instance.EmptyCube.count != result.EmptyCube && result.EmptyCube != -1)
			{
				LobbyModel.Instance.EmptyCube.count = result.EmptyCube;
				EventSystem.Instance.SendMessage(EventAttributeType.OnUpdateCubeCount, new OnUpdateCubeCountParam(LobbyModel.Instance.EmptyCube.count));
			}
			
			if (LobbyModel.Instance.Battery.count != result.Battery && result.Battery != -1)
			{
				LobbyModel.Instance.Battery.count = result.Battery;
				EventSystem.Instance.SendMessage(EventAttributeType.OnChangeBattery, new EventParamType());
			}
		}
		else
		{
			Debug.Log($"ErrorText : {result.ErrorText}");
		}
	}

    /// <summary>
    /// Throttled per route template, so repeated submits within the interval are dropped silently.
    /// </summary>
    public void ChangeNickname(string nick)
    {
	    if (!_intervalChecker.CanRequest("/player/{0}/changeNick")) return;
	    WebClient.Instance.Request("/player/{0}/changeNick", MessageData.Data("Nick", nick), MyInfo.Instance.Pid);
	    _intervalChecker.Update("/player/{0}/changeNick");
    }

    [HttpMessage("/player/{0}/changeNick")]
    public void _OnChangeNickname(ChangeNicknameModel result)
    {
	    Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
	    if (result.ErrorCode == Types.LobbyErrors.OK)
	    {
		    // Offers account linking only when no GooglePlay key is stored in the preferences.
		    if (!PlayerPrefsManager.Instance.Contains(Linker.LinkType.GooglePlay.ToString()))
		    {
			    MessageBox messageBox = MessageBox.Instance;
			    messageBox.AddButton(Localizing.Instance.GetValue("UI.AccountLinkGuideWindow.Button"),
				    () => {
					    Linker.Instance.Authenticate(true, false);
				    });
			    
			    messageBox.Open(Localizing.Instance.GetValue("UI.AccountLinkGuideWindow.Title"),
				    Localizing.Instance.GetValue("UI.AccountLinkGuideWindow.Desc"));
		    }
	    }
	    
	    MyInfo.Instance.Playerinfo.Nickname = result.Nick;
	    EventSystem.Instance.SendMessage(EventAttributeType.OnChangeNickName, new OnChangeNickNameParam(result));
	    
	    SendBirdManager.Instance.ChangeNickName(result.Nick);
    }

    public void ShopList()
	{
		WebClient.Instance.Request("/player/{0}/shop/list", MessageData.Data(), MyInfo.Instance.Pid);
	}

	[HttpMessage("/player/{0}/shop/list")]
	public void _OnShopList(ShopListResponseModel result)
	{
		Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			// The shop UI is refreshed only when the list is present, but authentication runs on
			// every OK reply.
			if (result.List != null)
			{
				_achieveShopListManager.UpdateUI(result);
			}

			Linker.Instance.Authenticate(false, false);
		}
		else
		{
			Debug.Log($"ErrorText : {result.ErrorText}");
		}
	}

	/// <summary>
	/// One throttle entry covers every shop item, because the key is the route template.
	/// </summary>
	public void ShopBuy(int listItemId, Common.Types.PaymentType payType)
	{
		if (!_intervalChecker.CanRequest("/player/{0}/shop/{1}/buy")) return;
		WebClient.Instance.Request("/player/{0}/shop/{1}/buy", MessageData.Data("paymentType", payType), MyInfo.Instance.Pid, listItemId);
		_intervalChecker.Update("/player/{0}/shop/{1}/buy");
	}

	[HttpMessage("/player/{0}/shop/{1}/buy")]
	public void _OnShopBuy(ShopBuyResponseModel result)
	{
		Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			EventSystem.Instance.SendMessage(EventAttributeType.OnShopBuy, new OnShopBuyParam(result));
			
			// Indexes ShopProductInfos by the reply's ProductId. A purchased product whose cube
			// grade is not Common starts the cube-opening chain.
			var productInfo = StaticInfoManager.Instance.ShopProductInfos[result.ProductId];

			if (productInfo.CubeGrade != Common.Types.ConsumeGrade.Common) OpenCube();
		}
		else
		{
			Debug.Log($"ErrorText : {result.ErrorText}");
			
			var messageBox = MessageBox.Instance;
			messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue());
			messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.LobbyErrors.Shop.Fail.Buy"));
		}
	}
	
	/// <summary>
	/// Purchase goes through BillingManager. The server's answer arrives on the /shop/cashBuy route
	/// handled below.
	/// </summary>
	public void ShopCashBuy(int id)
	{
		BillingManager.Instance.BuyProduct(id);
	}

	[HttpMessage("/player/{0}/shop/cashBuy")]
	public void _OnShopCashBuy(ShopBuyResponseModel result)
	{
		Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			// Confirms the product to billing on success. A failure raises OnShopCashBuyFailed
			// tagged AfterPurchase, carrying the server's error text.
			BillingManager.Instance.ConfirmProduct(result.ListId);
			EventSystem.Instance.SendMessage(EventAttributeType.OnShopBuy, new OnShopBuyParam(result));
			
			var productInfo = StaticInfoManager.Instance.ShopProductInfos[result.ProductId];
			
			if (productInfo.CubeGrade != Common.Types.ConsumeGrade.Common) OpenCube();
		}
		else
		{
			EventSystem.Instance.SendMessage(EventAttributeType.OnShopCashBuyFailed, new OnShopCashBuyFailedParam(OnShopCashBuyFailedParam.ResultType.AfterPurchase, result.ErrorText));
			
			Debug.Log($"ErrorText : {result.ErrorText}");
		}
	}

	/// <summary>
	/// Reuses the cached ad status while its age in seconds is under the AdColony1 refill interval.
	/// For example, with an interval of 300, a status received 100 s ago is re-broadcast, while one
	/// received 400 s ago, or no status at all, triggers a throttled request.
	/// </summary>
	public void StatusAds()
	{
		if (MyInfo.Instance.AdsStatus != null)
		{
			var receiveInterval = (DateTime.UtcNow - MyInfo.Instance.AdsStatus.LastReceive).TotalSeconds;
			var maxInterval = StaticInfoManager.Instance.AdsRewardInfos[(int)Types.AdsRewardType.AdColony1].RefillInterval;

			if (receiveInterval < maxInterval)
			{
				EventSystem.Instance.SendMessage(EventAttributeType.OnStatusAds, new OnStatusAdsParam(MyInfo.Instance.AdsStatus));
				return;
			}
		}

		if (!_intervalChecker.CanRequest("/player/{0}/ads/status")) return;
		WebClient.Instance.Request("/player/{0}/ads/status", MessageData.Data(), MyInfo.Instance.Pid);
		_intervalChecker.Update("/player/{0}/ads/status");
	}

	[HttpMessage("/player/{0}/ads/status")]
	public void _OnStatusAds(StatusAdsModel result)
	{
		Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			// Caching the reply here is what lets StatusAds skip the next request within the
			// refill interval.
			MyInfo.Instance.AdsStatus = result;
			EventSystem.Instance.SendMessage(EventAttributeType.OnStatusAds, new OnStatusAdsParam(result));
		}
		else
		{
			Debug.Log($"ErrorText : {result.ErrorText}");
		}
	}


	public void _OnAdClosed()
    {
	    EventSystem.Instance.SendMessage(EventAttributeType.OnCloseAds, new EventParamType());
    }

    /// <summary>
    /// Builds an InternalError reward model, so OnRewardAds listeners treat a failed ad load like a
    /// failed reward reply.
    /// </summary>
    public void _OnFailToLoadAd(string message)
    {
	    var errorModel = new RewardAdsModel();
	    errorModel.ErrorCode = Types.LobbyErrors.InternalError;
	    EventSystem.Instance.SendMessage(EventAttributeType.OnRewardAds, new OnRewardAdsParam(errorModel));
    }
    
	[HttpMessage("/player/{0}/ads/reward")]
	public void _OnRewardAds(RewardAdsModel result)
	{
		Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			// Moving LastReceive restarts the window that StatusAds measures against the refill
			// interval. The event below is sent whether or not the reply succeeded.
			MyInfo.Instance.AdsStatus.LastReceive = result.LastReceive;
		}
		else
		{
			Debug.Log($"ErrorText : {result.ErrorText}");
		}
		
		EventSystem.Instance.SendMessage(EventAttributeType.OnRewardAds, new OnRewardAdsParam(result));
	}

	[HttpMessage("/player/{0}/link/google")]
	public void _OnLinkGooglePlay(LinkSocialResultModel result)
	{
		_OnLinkSocial(Linker.LinkType.GooglePlay, result);
	}
	
	[HttpMessage("/player/{0}/link/gamecenter")]
	public void _OnLinkGameCenter(LinkSocialResultModel result)
	{
		_OnLinkSocial(Linker.LinkType.GameCenter, result);
	}
	
	/// <summary>
	/// A non-OK reply signs out of the social service. When the account is linked, or its device id
	/// equals this device's, the player id is stored under the link type's name. Otherwise the
	/// account belongs to another device, and a popup offers to switch to it.
	/// </summary>
	private void _OnLinkSocial(Linker.LinkType type, LinkSocialResultModel result)
    {
	    Debug.Log($"{type} ErrorCode : {result.ErrorCode}");
	    if (result.ErrorCode != Types.LobbyErrors.OK)
	    {
	    	Debug.Log($"{type} ErrorText: {result.ErrorText}");
	    	Linker.Instance.SignOut();
	    	return;
	    }
	    
	    if (result.link)
	    {
		    PlayerPrefsManager.Instance.Set(type.ToString(), result.playerId);
		    EventSystem.Instance.SendMessage(EventAttributeType.OnLinkSocial, new EventParamType());
	    }
	    else
	    {
		    if (result.deviceId == null)
		    {
			    Debug.Log("Link failed : can't retrieve deviceId.");
			    return;
		    }

		    if (MyInfo.Instance.DeviceId.Equals(result.deviceId))
		    {
			    PlayerPrefsManager.Instance.Set(type.ToString(), result.playerId);
			    EventSystem.Instance.SendMessage(EventAttributeType.OnLinkSocial, new EventParamType());
		    }
		    else
		    {
			    var desc = Localizing.Instance.GetValue("UI.AccountLinkWindow.Desc");

			    var messageBox = MessageBox.Instance;
			    messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), () => {
				    OnShowLinkCheckMessageBox(type, result);
			    });
			    
			    // Closing instead of pressing OK signs out and reports the link popup as
			    // cancelled.
			    messageBox.CloseButton.onClick.AddListener(() => {
				    Linker.Instance.SignOut();
				    EventSystem.Instance.SendMessage(EventAttributeType.OnCancelLinkSocialPopup, new EventParamType());
			    });
			    
			    EventSystem.Instance.SendMessage(EventAttributeType.OnPopupLinkSocial, new EventParamType());
			    messageBox.Open(Localizing.Instance.GetValue("UI.AccountLinkWindow.Title"), string.Format(desc, string.Empty, result.level));
		    }
	    }
    }

	/// <summary>
	/// Loads and instantiates the confirmation prefab from the bundle. OK leads to
	/// OnConfirmLinkSocial, and cancel signs out just like closing the previous popup.
	/// </summary>
	private void OnShowLinkCheckMessageBox(Linker.LinkType type, LinkSocialResultModel result)
	{
		var textfield = Localizing.Instance.GetValue("UI.AccountLinkWindow.Confirm.Textfield");
	    var desc = Localizing.Instance.GetValue("UI.AccountLinkWindow.Confirm.Desc");
	    var linkCheckPrefab = BundleManager.Load<GameObject>("ui2/common:LinkCheckMessageBox");
	    var obj = Instantiate(linkCheckPrefab);
	    var component = obj.GetComponent<LinkCheckMessageBox>();
	    
	    component.OnOk.AddListener(() => {
		    OnConfirmLinkSocial(type, result);
	    });
	    
	    component.OnCancel.AddListener(() => {
		    Linker.Instance.SignOut();
		    EventSystem.Instance.SendMessage(EventAttributeType.OnCancelLinkSocialPopup, new EventParamType());
	    });

	    component.OnShow(Localizing.Instance.GetValue("UI.AccountLinkWindow.Confirm.Title"), string.Format(desc, string.Empty, result.level, textfield), textfield);
    }
	
	/// <summary>
	/// Switches this install to the linked account and then forces a quit. The language is read
	/// before the preferences are cleared, so it survives the Clear. Only after the new device id,
	/// link key and tutorial flags are set is Save called.
	/// </summary>
	private void OnConfirmLinkSocial(Linker.LinkType type, LinkSocialResultModel result)
	{
		var language = SystemLanguage.Unknown;
	    // Stays Unknown when no language was stored, and Unknown is not written back below. The
	    // Afrikaans default is never used because Contains is checked first.
	    if (PlayerPrefsManager.Instance.Contains("Language"))
	    {
		    language = PlayerPrefsManager.Instance.Get("Language", SystemLanguage.Afrikaans);
	    }

	    // Marks every step from None up to, but not including, Max.
	    for (int step = (int)Types.NewUserStep.None; step < (int)Types.NewUserStep.Max; ++step) 
	    	MyInfo.Instance.CheckNewUserStep((Types.NewUserStep)step, true);
	    
	    Notifier.Cancel(NotificationType.ResetSchedule);
	    
	    PlayerPrefsManager.Instance.Clear();
	    MyInfo.Instance.SetDeviceId(result.deviceId);
	    PlayerPrefsManager.Instance.Set(type.ToString(), result.playerId);
	    MyInfo.Instance.LastClearedTutorialArena = (int)TutorialArena.Battle;
	    PlayerPrefsManager.Instance.Set("LobbyTutorial", (int)LobbyTutorial.FlowFinished);
	    if (language != SystemLanguage.Unknown) PlayerPrefsManager.Instance.Set("Language", language);
	    PlayerPrefsManager.Instance.Save();

	    var messageBox = MessageBox.Instance;
	    
	    messageBox.OnCloseButtonClick += Application.Quit;
	    messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), Application.Quit);
	    messageBox.Open(string.Empty, Localizing.Instance.GetValue("UI.LobbyErrors.LinkCheckMessageBox.Desc"));
    }
    
    /// <summary>
    /// Does nothing before login, while Pid is still 0.
    /// </summary>
    public void RefreshPeriodicMission(int periodicMissionId)
    {
	    if (MyInfo.Instance.Pid == 0) return;
	    
	    WebClient.Instance.Request("/player/{0}/periodicmission/{1}/refresh", MessageData.Data(), MyInfo.Instance.Pid, periodicMissionId);
    }
    
    [HttpMessage("/player/{0}/periodicmission/{1}/refresh")]
	public void _OnRefreshPeriodicMission(PeriodicMissionModel result)
	{
		Debug.Log($"[Result] ErrorCode : {result.ErrorCode}");
		
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			// Wraps the single mission in a list because Manager takes a collection.
			Manager.RefreshPeriodicMissions(new List<PeriodicMissionModel>{result});
			EventSystem.Instance.SendMessage(EventAttributeType.OnUpdatePeriodicMission, new OnUpdatePeriodicMissionParam(result));
		}
		else
		{
			Debug.Log($"ErrorText : {result.ErrorText}");
		}
	}

	public void RewardPeriodicMission(int periodicMissionId)
	{
		// Throttled with one entry for all periodic missions.
		if (!_intervalChecker.CanRequest("/player/{0}/periodicmission/{1}/reward")) return;
		WebClient.Instance.Request("/player/{0}/periodicmission/{1}/reward", MessageData.Data(), MyInfo.Instance.Pid, periodicMissionId);
		_intervalChecker.Update("/player/{0}/periodicmission/{1}/reward");
	}

	[HttpMessage("/player/{0}/periodicmission/{1}/reward")]
	public void _OnRewardPeriodicMission(RewardMissionModel result)
	{
		Debug.Log($"[OnRewardPeriodicMission Result] ErrorCode : {result.ErrorCode}");
		
		if (result.ErrorCode == Types.LobbyErrors.OK)
		{
			// A reward that includes cubes starts the cube-opening chain. NumericPlayerInfo is
			// replaced only when the reply carries one.
			if (result.Cubes != null && result.Cubes.Count > 0)
			{
				OpenCube();
			}

			if (result.NumericPlayerInfo != null)
			{
				LobbyModel.Instance.NumericPlayerInfo = result.NumericPlayerInfo;
			}
			
			EventSystem.Instance.SendMessage(EventAttributeType.OnRewardPeriodicMission, new OnRewardPeriodicMissionParam(result.PeriodicMission.id));
			EventSystem.Instance.SendMessage(EventAttributeType.OnUpdatePeriodicMission, new OnUpdatePeriodicMissionParam(result.PeriodicMission));
		}
		else
		{
			Debug.Log($"ErrorText : {result.ErrorText}");
		}
	}

	/// <summary>
	/// Accepts only slots from 2 to 9 and only pairs within the same group. For example, 3 and 5
	/// pass, 5 and 6 fail because they cross groups, and 1 or 10 fail the bounds. The deck must be
	/// the one in use, and both slots must already be keys in SlotData, because reading a missing
	/// Dictionary key throws.
	/// </summary>
	public void SwapDeck(int deckNo, int slot1, int slot2)
	{
		if (slot1 < MonsterStartSlot || slot2 < MonsterStartSlot)
		{
			Debug.Log($"SwapDeck slot error : {deckNo} {slot1} {slot2}");
			return;
		}
		if (slot1 > MaxSlot || slot2 > MaxSlot)
		{
			Debug.Log($"SwapDeck slot error : {deckNo} {slot1} {slot2}");
			return;
		}
		
		if (slot1 < SkillStartSlot && slot2 >= SkillStartSlot)
		{
			Debug.Log($"SwapDeck slot error : {deckNo} {slot1} {slot2}");
			return;
		}
		if (slot1 >= SkillStartSlot && slot2 < SkillStartSlot)
		{
			Debug.Log($"SwapDeck slot error : {deckNo} {slot1} {slot2}");
			return;
		}

		if (deckNo != MyInfo.Instance.DeckInfoModel.CurrentUsingDeck)
		{
			Debug.Log($"SwapDeck deck error : {deckNo} {MyInfo.Instance.DeckInfoModel.CurrentUsingDeck}");
			return;
		}

		DeckInfo deckInfo = MyInfo.Instance.DeckInfoModel.GetDeckInfo(deckNo);
		Dictionary<int, int> candidateMonsterIds = new Dictionary<int, int>(deckInfo.SlotData);
		
		WebClient.Instance.Request("/player/{0}/deck/{1}/swap", MessageData.Data("slot1", slot1, "slot2", slot2), MyInfo.Instance.Pid, deckNo);

		// Swaps the two entries in the staged copy only, so the live deck changes only when
		// _OnSwapDeck applies the candidate.
		var t = candidateMonsterIds[slot1];
		candidateMonsterIds[slot1] = candidateMonsterIds[slot2];
		candidateMonsterIds[slot2] = t;
		deckInfo.SetCandidateMonsterIds(candidateMonsterIds);
	}
	
	[HttpMessage("/player/{0}/deck/{1}/swap")]
	public void _OnSwapDeck(DefaultResponseModel defaultResponseModel)
	{
		if(defaultResponseModel.ErrorCode == Types.LobbyErrors.OK)
		{
			Debug.Log( "_OnSwapDeck Update done.");
			// Reads the deck in use, which is the only deck SwapDeck accepts.
			DeckInfo deckInfo = MyInfo.Instance.DeckInfoModel.GetDeckInfo(MyInfo.Instance.DeckInfoModel.CurrentUsingDeck);
			deckInfo.ApplyCandidate();

			EventSystem.Instance.SendMessage(EventAttributeType.OnChangeDeckOk, new OnChangeDeckOkParam(deckInfo));
		}
		else
		{
			Debug.Log( "_OnSwapDeck Failed to update deck.");
		}
	}
	
	public void ListTierLeague()
	{
		WebClient.Instance.Request("/list/tierLeague", MessageData.Data());
	}

	[HttpMessage("/list/tierLeague")]
	public void _OnListTierLeague(TierLeagueRankingModel rankingListModel)
	{
		// The event is raised even on failure, so listeners receive the model either way.
		if (rankingListModel.ErrorCode != Types.LobbyErrors.OK)
			Debug.Log("_OnListTierLeague Failed");

		EventSystem.Instance.SendMessage(EventAttributeType.OnListTierLeague, new OnListTierLeagueParam(rankingListModel));
	}
	
	public void RefreshTierLeague()
	{
		WebClient.Instance.Request("/player/{0}/tierLeague/refresh", MessageData.Data(), MyInfo.Instance.Pid);
	}

	[HttpMessage("/player/{0}/tierLeague/refresh")]
	public void _OnRefreshTierLeague(RewardTierLeagueRankingModel rankingListModel)
	{
		// A failed refresh is dropped without a log or an event.
		if (rankingListModel.ErrorCode == Types.LobbyErrors.OK)
		{
			EventSystem.Instance.SendMessage(EventAttributeType.OnRefreshTierLeague, new OnRefreshTierLeagueParam(rankingListModel));
		}
	}
	
	public void SubmitFeedback(string language, string feedback)
	{
		WebClient.Instance.Request("/player/{0}/submitFeedback", MessageData.Data("Language", language, "Feedback", feedback), MyInfo.Instance.Pid);
	}
	
	public void ReceiveVipGift()
	{
		WebClient.Instance.Request("/player/{0}/vip/gift", MessageData.Data(), MyInfo.Instance.Pid);
	}

	[HttpMessage("/player/{0}/vip/gift")]
	public void _OnReceiveVipGift(VipGiftModel vipGiftModel)
	{
		if (vipGiftModel.ErrorCode != Types.LobbyErrors.OK)
		{
			Debug.Log($"_OnReceiveVipGift Failed: {vipGiftModel.ErrorCode}");
			return;
		}
			
		EventSystem.Instance.SendMessage(EventAttributeType.OnReceiveVipGift, new GenericEventParamType<VipGiftModel>(vipGiftModel));	
	}

	/// <summary>
	/// An id of 0 is ignored without any event. When throttled, an IntervalError model is broadcast
	/// so profile listeners still receive a reply. One throttle entry covers all profiles.
	/// </summary>
	public void PlayerProfile(long oidAccount)
	{
		if (oidAccount == 0) return;
		
		if (!_intervalChecker.CanRequest("/player/{0}/profile/{1}"))
		{
			var errorModel = new PlayerProfileModel();
			errorModel.ErrorCode = Types.LobbyErrors.IntervalError;
			EventSystem.Instance.SendMessage(EventAttributeType.OnPlayerProfile, new OnPlayerProfileParam(errorModel));
			return;
		}
		
		WebClient.Instance.Request("/player/{0}/profile/{1}", MessageData.Data(), MyInfo.Instance.Pid, oidAccount);
		_intervalChecker.Update("/player/{0}/profile/{1}");
	}

	/// <summary>
	/// Forwards every reply, including errors, to the same event that the throttled path uses.
	/// </summary>
	[HttpMessage("/player/{0}/profile/{1}")]
	public void _OnPlayerProfile(PlayerProfileModel profileModel)
	{
		EventSystem.Instance.SendMessage(EventAttributeType.OnPlayerProfile, new OnPlayerProfileParam(profileModel));
	}
}
