/*
 * Fills one ranking row from a zero-based rank and a list of strings, and makes the row open a
 * profile popup when clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankingElement : MonoBehaviour
{
    [SerializeField]
    private Image _flag;
    [SerializeField]
    private Image _rankIcon;
    [SerializeField]
    private GameObject _topRankerMark;
    [SerializeField]
    private Text _playerName;
    [SerializeField]
    private Text _arenaPoint;
    [SerializeField]
    private Text _rankField;
    
    /// <summary>
    /// info needs at least four entries: [0] name, [1] flag sprite suffix, [2] arena points, [3]
    /// value passed to ProfilePopup.OnShow. Rank 0 is shown as "1".
    /// </summary>
    public void OnSetData(int rank, List<string> info)
    {
        _playerName.text = info[0];
        _flag.sprite = LoadAllSprite.Instance.GetFlagAtlas("FlagAtlas_" + info[1]);
        _arenaPoint.text = info[2];
        _rankField.text = (rank + 1).ToString();
        // Ranks 0 to 2 get the top mark and the reward icon numbered rank+1, e.g. rank 2 uses
        // LobbyAtlas_League_reward3; other rows keep their current icon.
        _topRankerMark.SetActive(rank < 3);
        if (_topRankerMark.activeSelf)
        {
            _rankIcon.sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_League_reward" + (rank+1));
        }
        // Adds a UIButton when the row has none, so the row can always be clicked.
        var ub = GetComponent<UIButton>();
        if (ub == null)
        {
            ub = gameObject.AddComponent<UIButton>();
        }
        ub.onClick.AddListener(() => ProfilePopup.Instance.OnShow(info[3]));
    }
}
