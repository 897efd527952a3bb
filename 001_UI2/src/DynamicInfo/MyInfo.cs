/*
 * Singleton holding the local player's session state: team, device id, deck and player models,
 * match info, reconnect state, mission selection and notices. The device id, last cleared tutorial
 * arena and newbie step are persisted through PlayerPrefsManager, while the rest lives only in
 * memory. Assigning Team also switches the camera to that team, and the team helpers compare
 * against it. Init reloads the saved device id and clears server checking, normal match info and
 * reconnect state.
 */
using Common.Types;
using Net.WWW.Model;
using Utility;
using Types;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using Cameras;
using Common.StaticInfo;
using Common.StaticData.Mission;
using Fabric.Answers;

namespace DynamicInfo
{
	public class MyInfo : SingletonMonoBehaviour<MyInfo>
	{
		public enum ReconnectStateInfo
		{
			Checking,
			None,
			Reconnect,
			NoNeedReconnect,
		}

		TeamType _myTeam;
		public TeamType Team
		{
			get { return _myTeam; }
			set
			{
				_myTeam = value;
				// Runs on every assignment, even when the value is unchanged.
				CameraManager.Instance.SetTeamCamera(_myTeam);
			}
		}

		public DeckInfoListModel DeckInfoModel { get; set; } = new DeckInfoListModel();

		public long Pid { get; set; }                           // 나의 pid
		public string DeviceId { get; private set; }    // 나의 deviceId

		public MatchInfo NormalMatchInfo { get; set; }      // 매칭에 대한 기타 정보
		public MatchInfo ElixirMatchInfo { get; set; }       // 엘릭서전 매칭 정보

		public MyInfo.ReconnectStateInfo CheckReconnect { get; set; }
		public PlayerInfoModel Playerinfo { get; set; }
		public BatteryModel BatteryModel { get; set; }

		public int ArenaPoint { get; set; }

		public StatusAdsModel AdsStatus { get; set; }

		public bool CheckingServer { get; set; }

		public int RemainCubes;
		public List<NoticeInfo> Notice;

		public bool IsSinglePlay
		{
			get { return MatchType == ArenaMatchType.Tutorial; }
		}

		public bool IsSingleMission
		{
			get { return MatchType == ArenaMatchType.SingleArena; }
		}

		public bool NeedShowMyosuPopup;

		public bool IsMonoStage
		{
			get
			{
				if (!IsSingleMission)
					return false;

				// A mission entry that is not an ArenaMissionInfo casts to null, so
				// info?.MissionType is null and the result is false.
				ArenaMissionInfo info = StaticInfoManager.Instance.MissionInfos[SelectedMissionId] as ArenaMissionInfo;

				if (info?.MissionType == ArenaMissionType.Trial)
					return true;

				return false;
			}
		}
		public int SelectedMissionId;

		public int LastClearedTutorialArena
		{
			get
			{
				// Returns 0 when nothing has been saved yet.
				if (PlayerPrefsManager.Instance.Contains("LastClearedTutorialArena"))
					return PlayerPrefsManager.Instance.Get<int>("LastClearedTutorialArena", 0);
				else
					return 0;
			}
			set => PlayerPrefsManager.Instance.Set("LastClearedTutorialArena", value);
		}

		public ArenaMatchType MatchType;

		public override void Init()
		{
			// Without a saved id, DeviceId keeps its current value.
			if (PlayerPrefsManager.Instance.Contains("DeviceId"))
				DeviceId = PlayerPrefsManager.Instance.Get<string>("DeviceId", null);

			CheckingServer = false;
			NormalMatchInfo = null;
			CheckReconnect = ReconnectStateInfo.None;
		}
		public void SetDeviceId(string deviceId)
		{
			DeviceId = deviceId;
			PlayerPrefsManager.Instance.Set("DeviceId", DeviceId);
		}

		public NoticeInfo GetNotice(SystemLanguage locale)
		{
			if (Notice == null) return null;

			return Notice.Find(e => e.locale == locale);
		}

		public bool IsOurTeam(Actor actor)
		{
			// A null actor counts as not ours.
			if (actor == null)
				return false;

			return actor.Team == _myTeam;
		}

		public bool IsOurTeam(TeamType team)
		{
			return team == _myTeam;
		}

		public bool IsMyTeam(Actor actor)
		{
			return actor.Team == _myTeam;
		}

		public bool IsEnemyTeam(Actor actor)
		{
			return actor.Team != _myTeam;
		}
		public TeamType GetEnemyTeamType()
		{
			switch (_myTeam)
			{
				case TeamType.Black:
					return TeamType.White;

				case TeamType.White:
					return TeamType.Black;

				// Gray is returned for any team other than Black or White.
				default:
					return TeamType.Gray;
			}
		}

		public void CheckNewUserStep(Types.NewUserStep step, bool isLink = false)
		{
			// Unless linking, steps before LobbyEnter are ignored once a device id exists.
			if (isLink == false && step < NewUserStep.LobbyEnter && !string.IsNullOrEmpty(DeviceId))
			{
				return;
			}


			Types.NewUserStep prevStep = (Types.NewUserStep)PlayerPrefsManager.Instance.Get<int>("NewbieStep", 0);
			// Only a step beyond the saved one is logged to Answers and saved, so the stored step
			// never goes back.
			if (prevStep < step)
			{
				Answers.LogCustom("NewbieStep", new Dictionary<string, object>()
				{
					{ "Step", step.ToString() },
				});

				Debug.Log("NewbieStep : " + step.ToString());
				PlayerPrefsManager.Instance.Set("NewbieStep", (int)step);
			}
		}
	}
}
