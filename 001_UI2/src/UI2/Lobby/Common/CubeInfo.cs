/*
 * Shows how many empty cubes the player holds. SetCubeInfo turns on the first count icons and
 * writes the number, and two handlers registered with the event system call it: one for login data
 * and one for count updates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Events;

namespace UI2.Lobby.Common
{
    public class CubeInfo : MonoBehaviour
    {
        [SerializeField] private Text _timerField;
        [SerializeField] private Text _countField;

        [SerializeField] private List<Image> _icons;

        private LobbyHandler _lobbyHandler;

        private int _count;
        private int _maxCount;
        private bool _isMax;

        private void Awake()
        {
            _lobbyHandler = FindObjectOfType<LobbyHandler>();

            EventSystem.Instance.Register(this);
        }

        public void OnDestroy()
        {
            EventSystem.Instance.Unregister(this);
        }

        public void SetCubeInfo(int count, int maxCount)
        {
            _count = count;
            _maxCount = maxCount;
            // _isMax becomes true once count reaches maxCount; with no login data both values are
            // 0, so it is true.
            _isMax = _count >= _maxCount;

            if (_icons != null)
            {
                for (int i = 0; i < _icons.Count; i++)
                {
                    // Icon i is shown only when i is below the count; for example, with 5 icons
                    // and a count of 2, icons 0 and 1 are shown.
                    _icons[i].gameObject.SetActive(i < _count);
                }
            }

            if (_countField != null)
            {
                _countField.text = _count.ToString();
            }
        }

        [Event(EventAttributeType.OnUpdateCubeCount)]
        public void OnUpdateCubeCount(OnUpdateCubeCountParam param)
        {
            // Only the count changes here, and the maximum from the last init is kept.
            SetCubeInfo(param.EmptyCubeCount, _maxCount);
        }

        [Event(EventAttributeType.OnInitPlayerInfo)]
        public void OnInitPlayerInfo(OnInitPlayerInfoParam param)
        {
            int emptyCount = 0;
            int emptyMaxCount = 0;
            if (param.LoginInfo.EmptyCube != null)
            {
                emptyCount = param.LoginInfo.EmptyCube.count;
                emptyMaxCount = param.LoginInfo.EmptyCube.maxCount;
            }

            SetCubeInfo(emptyCount, emptyMaxCount);
        }
    }
}
