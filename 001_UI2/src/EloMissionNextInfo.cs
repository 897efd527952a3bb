/*
 * Shows on a lobby badge the next Elo milestone above the player's best Elo, and animates it when
 * the achievement popup closes after rewards. It registers for events in Awake and unregisters in
 * OnDestroy, so the close event reaches it only while it exists. OnInit sets the label and badge
 * state; OnSetNextElo only replays the reveal.
 */
using UnityEngine;
using Events;
using UI2.Lobby;
using Common.StaticData.Mission;
using Common.StaticInfo;
using DG.Tweening;
using UnityEngine.UI;

public class EloMissionNextInfo : MonoBehaviour {

	[SerializeField]
	private Text _nextElo; 
	[SerializeField]
	private GameObject _ing; 
	[SerializeField]
	private GameObject _complet;

	private void Awake () {
		EventSystem.Instance.Register (this); 
	}

	public void OnDestroy() {
		EventSystem.Instance.Unregister(this); 
	}

	public void OnInit() {
		int nextElo = 0;
		int currentElo = 0;

		int bestElo = LobbyModel.Instance.BestArenaPoint; 
		var infos = StaticInfoManager.Instance.GetEloAchievementMissionInfo().MissionInfos;
		infos.Sort (delegate(EloAchievementMissionInfo.MissionInfo x, EloAchievementMissionInfo.MissionInfo y) {
			if (x.MinEloPoint < y.MinEloPoint)
			{
				return -1;
			}
			return 1;
		});
		// With the list sorted ascending, the first milestone above bestElo is the target.
		// Example: milestones 1, 100 and 200 with best 150 give nextElo 200. If no milestone is
		// above, nextElo stays 0 and the completed badge shows.
		for (int i = 0; i < infos.Count; i++) {
			int index = i;
			if (infos [i].MinEloPoint > bestElo) {
				nextElo = infos [index].MinEloPoint;
	
				currentElo = index == 0 ? 0 : infos [index - 1].MinEloPoint; 
				break;
			}
		}


		// A target of 1 shows no number. The label is hidden once the arena point exceeds nextElo,
		// which includes a nextElo of 0 with positive points.
		_nextElo.text = nextElo == 1 ? string.Empty : nextElo.ToString ();
		_nextElo.gameObject.SetActive ((nextElo >= LobbyModel.Instance.ArenaPoint));
		_ing.SetActive (!(nextElo == 0));
		_complet.SetActive (nextElo == 0);

	}
		

	/// <summary>
	/// Hides the label at double scale and nudges the in-progress badge 20 units left and back over
	/// 0.8 s. It then shows the label and scales it to 1 over 0.7 s. The text stays whatever OnInit
	/// last set.
	/// </summary>
	public void OnSetNextElo() {
		_nextElo.gameObject.SetActive (false);

		_nextElo.gameObject.transform.localScale = new Vector3 (2, 2, 2); 

		Sequence sq = DOTween.Sequence();
		// Reads localPosition.x while moving along X, so the shake offsets are based on the X
		// value and the badge returns to where it started.
		float startX = _ing.transform.localPosition.x;
		sq.Append(_ing.transform.DOLocalMoveX(startX - 20f, 0.5f).SetEase(Ease.InCubic));
		sq.Append(_ing.transform.DOLocalMoveX(startX, 0.3f).SetEase(Ease.OutCubic));
		sq.OnComplete(delegate {
			_nextElo.gameObject.SetActive (true);
			Sequence sq2 = DOTween.Sequence();
			sq2.Append(_nextElo.transform.DOScale (Vector3.one, 0.7f).SetEase(Ease.OutCubic));
		});
	} 

	[Event(EventAttributeType.OnCloseEloAchiveMentPopup)]
	public void OnCloseEloAchiveMentPopup(OnCloseEloAchiveMentPopupParam param) {
		// Plays only when the popup closed after showing earned rewards.
		if (param.IsComplet) {
			OnSetNextElo ();
		}
	}
}
