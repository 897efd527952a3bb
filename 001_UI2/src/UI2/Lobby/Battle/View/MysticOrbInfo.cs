using Common.StaticData.MysticOrbLevelTable;
using Common.StaticInfo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Battle.View
{
    /// <summary>
    /// The arena level an arena point reaches: its level, the point, and a gauge of the way from
    /// this level's point to the next level's, moving from the previous point to the current one.
    /// </summary>
    public class MysticOrbInfo : MonoBehaviour
    {
        [SerializeField]
        private Text _levelField;

        [SerializeField]
        private Text _arenaPointField;

        [SerializeField]
        private Image _gauge;

        public void Init()
        {
            OnChangeLevel(LobbyModel.Instance.ArenaPoint, LobbyModel.Instance.ArenaPoint);
        }

        public void OnChangeLevel(int previousPoint, int currentPoint)
        {
            int level = StaticInfoManager.Instance.GetMysticOrbLevel(currentPoint);
            _levelField.text = string.Format(Localizing.Instance.GetValue("UI.ArenaInfoWindow.ArenaInfo"), level);
            _arenaPointField.text = currentPoint.ToString();

            if (_gauge != null)
            {
                _gauge.fillAmount = GetGaugeAmount(level, previousPoint);
                _gauge.DOFillAmount(GetGaugeAmount(level, currentPoint), 0.5f);
            }
        }

        /// <summary>
        /// A full gauge at the last level or past the level's range; an empty one below it.
        /// </summary>
        private float GetGaugeAmount(int level, int point)
        {
            var items = StaticInfoManager.Instance.EloInfos.items;
            EloInfoData current = items.Find(x => x.Level == level);
            EloInfoData next = items.Find(x => x.Level == level + 1);
            if (current == null || next == null)
            {
                return 1f;
            }

            return Mathf.Clamp01((float)(point - current.Elo) / (next.Elo - current.Elo));
        }
    }
}
