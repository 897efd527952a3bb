/*
 * Fills one milestone row of the Elo reward track with an Elo label, a completion line and one
 * grid icon per reward. Each cube, monster or skill icon uses its completed prefab variant when
 * the reward id is in the lobby's clear list, and each of these icons opens a tooltip on click.
 * OnSetData is the entry point, and the private helpers copy serialized templates into the grid.
 */
using UnityEngine;
using UnityEngine.UI;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using Common.StaticData.Actor;
using UI2.Common;
using Common.StaticData.Skill;
using UI2.Lobby;
using Common.StaticData.Cube; 

public class EloAchievementMissionInfoPopupElement : MonoBehaviour {

	[SerializeField]
	private GameObject _gold; 
	[SerializeField]
	private GameObject _elixir;
	[SerializeField]
	private GameObject _cube;
	[SerializeField]
	private GameObject _battery;
	[SerializeField]
	private GameObject _gem; 
	[SerializeField]
	private GameObject _monster; 
	[SerializeField]
	private GameObject _skill; 
	[SerializeField]
	private GameObject _cubeComplet;
	[SerializeField]
	private GameObject _monsterComplet;
	[SerializeField]
	private GameObject _skillComplet;
	[SerializeField]
	private GameObject _completLine;

	[SerializeField]
	private Text _eloField;

	[SerializeField]
	private GridLayoutGroup _grid;

	/// <summary>
	/// Stays false when the clear list is null, so every icon then uses its plain variant.
	/// </summary>
	private bool _isComplet; 
	private Color32 _completColor = new Color32 (27, 226, 163, 255);

	/// <summary>
	/// rewardId must be a key in MissionRewardInfos. Icons are appended to the grid, so each call
	/// adds another set to the same row.
	/// </summary>
	public void OnSetData(int elo, int rewardId) {
		MissionRewardInfo rewardInfo = StaticInfoManager.Instance.MissionRewardInfos [rewardId];
		if (LobbyModel.Instance.MissionClearList != null) {
			_isComplet = LobbyModel.Instance.MissionClearList.ContainsKey (rewardId);
		} 
	
		_eloField.text = elo.ToString(); 
		// An elo of 1 hides the label and its background, leaving only the rewards visible in that
		// row.
		if (elo == 1) {
			_eloField.gameObject.SetActive(false);
			transform.Find ("EloBackground").gameObject.SetActive(false);
		}

		// The line shows only for rewards already in the clear list.
		if (_completLine != null) {
			_completLine.gameObject.SetActive (_isComplet); 
		}
			
		if (rewardInfo != null) {
			if (rewardInfo.CubeCount > 0) {
				// A fixed cube shows its first entry's DiscCapsuleId as both a monster and a
				// skill. Each helper returns early unless its table holds the id, so an icon
				// appears for each table that contains it.
				if (rewardInfo.CubeType == CubeType.Fixed) {
					var cubeInfo = StaticInfoManager.Instance.GetFixedCubeInfo(rewardInfo.CubeId);
					// Requires GetFixedCubeInfo to return at least one entry; later entries are
					// not shown.
					int mosnterId = cubeInfo[0].DiscCapsuleId;
					int count = cubeInfo [0].Count; 
					OnSetRewardMonster(mosnterId, count); 
					OnSetRewardSkill(mosnterId, count); 

				} else {
					GameObject obj;
					if (_isComplet) {
						obj = GameObject.Instantiate (_cubeComplet, _grid.transform);
					} else {
						obj = GameObject.Instantiate (_cube, _grid.transform);
					}

					// Other cube types show a grade-specific cube sprite and a localized label
					// formatted with CubeLevel; the tooltip receives the same grade and level.
					obj.transform.Find ("Icon").GetComponent<Image> ().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas ("LobbyAtlas_Cube_" + rewardInfo.CubeGrade.ToString ());
					obj.transform.Find ("Count").GetComponent<Text> ().text = string.Format (Localizing.Instance.GetValue ("UI.ArenaInfoWindow.ArenaInfo"), rewardInfo.CubeLevel.ToString ());
					obj.GetComponent<UIButton> ().onClick.AddListener (delegate {
						CubeTooltip.Instance.OnShow (rewardInfo.CubeGrade, rewardInfo.CubeLevel); 
					});
				}
			}
			// Currency icons follow any cube or creature icon in the grid; amounts of 0 are
			// skipped inside OnSetReward.
			OnSetReward (_gold, rewardInfo.Gold);
			OnSetReward (_elixir, rewardInfo.Elixir);
			OnSetReward (_gem, rewardInfo.Jewel);
			OnSetReward (_battery, rewardInfo.Battery); 
		}
	}

	/// <summary>
	/// Uses the same template whether or not the milestone is complete, so currencies look the same
	/// in both states.
	/// </summary>
	private void OnSetReward(GameObject obj, int count) {
		if (count == 0) {
			return; 
		}
		GameObject resource = GameObject.Instantiate (obj, _grid.transform);
		resource.transform.Find ("Count").GetComponent<Text> ().text = count.ToString ();
	}


	/// <summary>
	/// The Grade and Mark images both take the grade colour, and clicking opens the tooltip with
	/// level 1 info for this id.
	/// </summary>
	private void OnSetRewardMonster(int id, int count) {
		if (!StaticInfoManager.Instance.ActorInfos.Exist (id)) {
			return; 
		}
		ActorInfo monsterInfo = StaticInfoManager.Instance.ActorInfos [id];
		GradeModel model = GradeInfo.Instance.GetInfo (monsterInfo.MonsterGrade);
		GameObject obj;
		if (_isComplet) {
			obj = GameObject.Instantiate (_monsterComplet, _grid.transform);
		} else {
			obj = GameObject.Instantiate (_monster, _grid.transform);
		}
		obj.transform.Find ("Icon").GetComponent<Image> ().sprite = LoadAllSprite.Instance.GetMonsterOrSkillAtlas (id);
		obj.transform.Find ("Count").GetComponent<Text> ().text = "x" + count.ToString ();
		obj.transform.Find ("Grade").GetComponent<Image> ().color = model.Color;
		obj.transform.Find ("Mark").GetComponent<Image> ().color = model.Color;
		obj.GetComponent<UIButton> ().onClick.AddListener (delegate {
			MonsterTooltip.Instance.OnShowLevelInfo (id, 1); 
		});
	}

	/// <summary>
	/// Same steps as OnSetRewardMonster, but looked up in the skill table and shown with the skill
	/// tooltip.
	/// </summary>
	private void OnSetRewardSkill(int id, int count) {
		if (!StaticInfoManager.Instance.SkillInfos.Exist (id)) {
			return; 
		}
		SkillInfo skillInfo = StaticInfoManager.Instance.SkillInfos [id];
		GradeModel model = GradeInfo.Instance.GetInfo (skillInfo.SkillGrade);
		GameObject obj;
		if (_isComplet) {
			obj = GameObject.Instantiate (_skillComplet, _grid.transform);
		} else {
			obj = GameObject.Instantiate (_skill, _grid.transform);
		}
		obj.transform.Find ("Icon").GetComponent<Image> ().sprite = LoadAllSprite.Instance.GetMonsterOrSkillAtlas (id);
		obj.transform.Find ("Count").GetComponent<Text> ().text = "x" + count.ToString ();
		obj.transform.Find ("Grade").GetComponent<Image> ().color = model.Color;
		obj.transform.Find ("Mark").GetComponent<Image> ().color = model.Color;
		obj.GetComponent<UIButton> ().onClick.AddListener (delegate {
			SkillTooltip.Instance.OnShowLevelInfo (id, 1); 
		});
	} 
}
