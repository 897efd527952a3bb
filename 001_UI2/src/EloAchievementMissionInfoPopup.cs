/*
 * Builds a scrollable vertical track of Elo milestone rewards. When rewards were just earned, it
 * animates the player's marker from the previous arena point to the current one and then opens the
 * reward popups. The Instance getter loads the prefab and registers it for events. OnShow must
 * then be called to lay out the track, and Close undoes the registration, the back-button hook and
 * the cached instance. All positions use one scale: each Elo point is _eloPerHeight units,
 * measured down from the top milestone, so heights are negative offsets. Closing is blocked while
 * the reward animation runs, and closing broadcasts whether rewards were shown.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Events;
using UI2.Lobby;
using Common.StaticInfo;
using DynamicInfo;
using Common.Types;
using Common.StaticData.Mission;
using Common.StaticData.Actor;
using UnityEngine.UI;
using UI2.Common;
using Common.StaticData.Skill;
using Common.StaticData;
using Common.StaticData.MetaSystem;

public class EloAchievementMissionInfoPopup : PopupController {
	[SerializeField]
	private Image _prograssBarTrack;
	[SerializeField]
	private Image _bestEloTrack;
	[SerializeField]
	private GameObject _prograssBar;
	[SerializeField]
	private GameObject _content;
	[SerializeField]
	private GameObject _layout;
	[SerializeField]
	private GameObject _myElo;
	[SerializeField]
	private UIButton _closeButton;
	[SerializeField]
	private EloAchievementMissionInfoPopupElement _element;
	[SerializeField]
	private GameObject _firstBattleReward;


	/// <summary>
	/// Default value before OnShow runs; OnShow replaces it with the highest milestone's
	/// MinEloPoint, which then sets the track height and the denominator of both fills.
	/// </summary>
	private int _maxElo = 300;

	/// <summary>
	/// Local units per Elo point; with 5 and a top milestone of 300, the track is 1500 units tall.
	/// </summary>
	[SerializeField]
	private float _eloPerHeight = 5f; 
	private List<GameObject> _elements;

	private int _currentElo;
	private int _bestElo;
	/// <summary>
	/// Set only when OnShow receives a reward list, and sent to listeners in the close event.
	/// </summary>
	private bool _isComplet;
	/// <summary>
	/// Cleared for the whole reward animation, so Close from the button or the back key returns
	/// early until the sequence completes.
	/// </summary>
	private bool _isEableClose = true;

	private List<int> _getRewardList;

	private static EloAchievementMissionInfoPopup _instance;
	public static EloAchievementMissionInfoPopup Instance
	{
		get
		{
			// The first access instantiates the prefab and registers it for event dispatch; Close
			// nulls _instance, so the next access builds a fresh popup.
			if (_instance == null)
			{
				GameObject ob = GameObject.Instantiate<GameObject>(BundleManager.Load<GameObject>("ui2/common:EloAchievementMissionInfoPopup"));
				_instance = ob.GetComponent<EloAchievementMissionInfoPopup>( );
				EventSystem.Instance.Register(_instance);
			}

			return _instance;
		}
	}

	public void Close()
	{
		// Returning early keeps the back-button hook, the event registration and the object itself
		// in place while the motion plays.
		if ( ! _isEableClose ) { return; }
		GameManager.Instance.BackButtonController.OnRemoveBack (Close);
		// Sent before unregistering; EloMissionNextInfo handles this event and plays its reveal
		// when IsComplet is true.
		EventSystem.Instance.SendMessage (EventAttributeType.OnCloseEloAchiveMentPopup, new OnCloseEloAchiveMentPopupParam (_isComplet));
		EventSystem.Instance.Unregister (this);
		_instance = null;
		GameObject.Destroy (gameObject);
	}

	/// <summary>
	/// Pass the ids of just-earned mission rewards to play the rise animation and open their
	/// popups, or null for a static view. Example with _maxElo 300 and _eloPerHeight 5: h is 1500,
	/// a milestone at 100 sits at 500 - 1500 = -1000, and a marker for 400 Elo is clamped to 1500 -
	/// 1500 = 0.
	/// </summary>
	public void OnShow(List<int> GetRewardList = null) {
		GameManager.Instance.BackButtonController.OnAddBack (Close); 

		var infos = StaticInfoManager.Instance.GetEloAchievementMissionInfo().MissionInfos;

		// Sorts in place, descending by MinEloPoint, so infos[0] is the highest milestone.
		infos.Sort (delegate(EloAchievementMissionInfo.MissionInfo x, EloAchievementMissionInfo.MissionInfo y) {
			if (x.MinEloPoint > y.MinEloPoint)
			{
				return -1;
			}
			return 1;
		});

		if (_closeButton != null)
		{
			_closeButton.onClick.AddListener (Close); 
		}
		// The template row stays hidden; each milestone row is a copy placed under the template's
		// parent.
		_element.gameObject.SetActive (false);
		_currentElo = LobbyModel.Instance.ArenaPoint; 
		_elements = new List<GameObject>();
		// Requires at least one milestone; this top value scales every height and fill below.
		_maxElo = infos [0].MinEloPoint;
		_bestElo = LobbyModel.Instance.BestArenaPoint;
		_getRewardList = GetRewardList;

		float h = _maxElo * _eloPerHeight; 
		RectTransform rt = _layout.GetComponent<RectTransform>();
		Vector2 size = rt.sizeDelta;
		size.y = h; 
		rt.sizeDelta = size;

		// Fills are ratios to the top milestone; Image.fillAmount clamps to 0..1, so Elo above
		// _maxElo shows a full bar.
		_prograssBarTrack.fillAmount = (float)_currentElo / (float)_maxElo;
		_bestEloTrack.fillAmount = (float)_bestElo / (float)_maxElo;
		Vector3 pos = _myElo.transform.localPosition;
		// Clamping to h pins the marker at 0, the top of the track, for any Elo beyond the highest
		// milestone.
		pos.y = Mathf.Min (_currentElo * _eloPerHeight, h) - h;
		_myElo.transform.localPosition = pos;

		for (int i = 0; i < infos.Count; i ++) {
			GameObject obj = GameObject.Instantiate (_element.gameObject, _element.gameObject.transform.parent.transform);
			EloAchievementMissionInfoPopupElement data = obj.GetComponent<EloAchievementMissionInfoPopupElement> ();
			Vector3 p = obj.transform.localPosition;
			p.y = _eloPerHeight * infos [i].MinEloPoint - h;
			obj.transform.localPosition = p;
			obj.SetActive (true);
			data.OnSetData (infos [i].MinEloPoint, infos[i].MissionRewardId);
			_elements.Add (obj);
		}


		_myElo.transform.Find ("Text").GetComponent<Text> ().text = _currentElo.ToString ();


		// The motion resets the marker and bar to the previous arena point, overriding the
		// positions just set.
		if (GetRewardList != null) {
			_isComplet = true; 
			OnShowGetRewardMotion (GetRewardList);
		}

		RectTransform rt2 = _content.GetComponent<RectTransform> ();
		Vector2 size2 = rt2.sizeDelta;
		// The content height is the track height plus a fixed margin, and its y is reduced by the
		// clamped marker height. Example: h 1500 and a marker at 500 give 1900 - 500 - 650 = 750.
		size2.y = h + (400);
		rt2.sizeDelta = size2;
		Vector3 pos2 = _content.transform.localPosition;
		pos2.y = size2.y - Mathf.Min (_currentElo * _eloPerHeight, h) - 650f;
		_content.transform.localPosition = pos2;

		// Moves the object to the end of its parent's child order, which in Unity UI draws it
		// after its siblings.
		_firstBattleReward.transform.SetAsLastSibling ();
	}

	/// <summary>
	/// Starts the marker and bar at PreviousArenaPoint, waits one second, then moves both to the
	/// current Elo over 0.8 s; Join runs the fill alongside the move. Only on completion is closing
	/// re-enabled, the reward popups opened and, when the previous point's orb level is lower than
	/// the current one, the mystic orb popup shown.
	/// </summary>
	private void OnShowGetRewardMotion(List<int> GetRewardList) {
		_isEableClose = false; 
		float h = _maxElo * _eloPerHeight;
		int currentElo = LobbyModel.Instance.PreviousArenaPoint;
		Vector3 pos = _myElo.transform.localPosition;
		pos.y = Mathf.Min (currentElo * _eloPerHeight, h) - h;
		_myElo.transform.localPosition = pos;
		_prograssBarTrack.fillAmount = (float)currentElo / (float)_maxElo;

		float toElo = Mathf.Min (_currentElo * _eloPerHeight, h) - h;
		float prograss = (float)_currentElo / (float)_maxElo;

		Sequence sequece = DOTween.Sequence();
		sequece.SetDelay (1f); 
		sequece.Append (_myElo.transform.DOLocalMoveY (toElo, 0.8f));
		sequece.Join (_prograssBarTrack.DOFillAmount (prograss, 0.8f));
		sequece.OnComplete (delegate {
			_isEableClose = true; 
			OnShowReward (GetRewardList);
			if (LobbyModel.Instance.PreviousArenaPoint > 0 &&
				StaticInfoManager.Instance.GetMysticOrbLevel (LobbyModel.Instance.PreviousArenaPoint) < LobbyModel.Instance.MysticOrbLevel )
			{
				
				UI2.Common.MysticOrbInfoPopup.MysticOrbInfoPopup popup = UI2.Common.MysticOrbInfoPopup.MysticOrbInfoPopup.Instance; 
				popup.OnShow(true, false);
				// Raises the shared popup order so the orb popup's canvas sorts above popups given
				// lower orders.
				LobbyModel.Instance.PopupOrder += 1; 
				popup.GetComponent<Canvas> ().sortingOrder = LobbyModel.Instance.PopupOrder;
			}
		});
	}

	/// <summary>
	/// Opens a TierRewardPopup for each earned id, and each id must be a key in MissionRewardInfos.
	/// For cube rewards, removing the handler before adding it leaves at most one subscription of
	/// OnShowRewardCubePopup on that popup.
	/// </summary>
	private void OnShowReward(List<int> GetRewardList) {
		var missionRewardInfo = StaticInfoManager.Instance.MissionRewardInfos;
		for (int i = 0; i < GetRewardList.Count; i ++) {
			MissionRewardInfo info = missionRewardInfo[GetRewardList [i]];
			TierRewardPopup popup = TierRewardPopup.Instance;
			popup.OnShow (GetRewardList [i], true);
			if (info.CubeCount > 0) {
				popup.GetReward -= OnShowRewardCubePopup;
				popup.GetReward += OnShowRewardCubePopup;
			}
		}
	}

	private void OnShowRewardCubePopup(int missionRewardId) {
		// Looks up the cube contents the lobby model recorded for this reward id; when no entry
		// matches, only a warning is logged and no cube popup opens.
		OnOpenCubeParam info = LobbyModel.Instance.OpenCubeInfo.Find ((x) => x.MissionRewardId == missionRewardId); 
		if (info != null) {
			CubeOpenPopup popup = CubeOpenPopup.Instance;
			popup.OnSetData (info.Grade, info.RewardList, string.Empty);
		} else {
			Debug.LogWarning ("No CubeParam"); 
		}
	}



}
