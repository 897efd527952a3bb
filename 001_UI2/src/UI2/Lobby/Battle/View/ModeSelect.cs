using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Battle.View
{
    /// <summary>
    /// The battle screen's mode part; the puzzle mode's guide shows on request and hides on a tap.
    /// </summary>
    public class ModeSelect : MonoBehaviour
    {
        [SerializeField]
        private GameObject _puzzleModeGuide;

        [SerializeField]
        private Button _puzzleModeGuideCloseButton;

        public void Init()
        {
            _puzzleModeGuide.SetActive(false);
            _puzzleModeGuideCloseButton.onClick.AddListener(() => _puzzleModeGuide.SetActive(false));
        }

        public void OnShowPuzzleModeGuid()
        {
            _puzzleModeGuide.SetActive(true);
        }
    }
}
