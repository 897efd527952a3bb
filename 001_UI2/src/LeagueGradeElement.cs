/*
 * Shows a league grade badge by instantiating the prefab named after the grade into the mark
 * container, reset to unit scale and the origin. It wires the reward button to open
 * LeagueInfoPopup for that grade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Common.Types;

public class LeagueGradeElement : MonoBehaviour
{
    [SerializeField]
    private GameObject _markContainer;

    [SerializeField]
    private UIButton _rewardButton;

    public void OnSetData(ConsumeGrade grade)
    {
        var icon = Instantiate(BundleManager.Load<GameObject>("ui2/common:League_" + grade), _markContainer.transform);
        icon.transform.localScale = Vector3.one;
        icon.transform.localPosition = Vector3.zero;
        _rewardButton.onClick.AddListener(() => OnShowRewardPopup(grade));
    }

    private void OnShowRewardPopup(ConsumeGrade grade)
    {
        LeagueInfoPopup.Instance.OnShow(grade);
    }
}
