/*
 * Switches lobby pages from a row of buttons. Awake binds each button to OnSelectMenu with its
 * array index. OnSelectMenu moves the pages strip to that index and lets the scene hider show or
 * hide pages around the move. It then announces the new menu both through OnChangeMenu and as an
 * EventSystem message.
 */
using DG.Tweening;
using Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI2.Lobby.Common
{
    /// <summary>
    /// The lobby's menu bar. Buttons are indexed by SceneName; selecting one slides the menu pages
    /// to it and sends OnChangeMenu.
    /// </summary>
    public class BottomMenu : MonoBehaviour
    {
        public enum SceneName
        {
            /// <summary>
            /// Button index i maps to the member with value i, so Buttons must follow this order,
            /// starting at Shop.
            /// </summary>
            Invalid = -1,
            Shop,
            Deck,
            Battle,
            Craft,
            ElixirMatch
        }

        public class ChangeMenuEvent : UnityEvent<SceneName> { }

        public Button[] Buttons;

        public ChangeMenuEvent OnChangeMenu = new ChangeMenuEvent();

        [SerializeField]
        private RectTransform _pages;

        [SerializeField]
        private float _pageWidth;

        [SerializeField]
        private LobbySceneHider _sceneHider;

        /// <summary>
        /// Stays Invalid until the first selection, and that first selection jumps to its page
        /// without animation.
        /// </summary>
        private SceneName _currentSceneName = SceneName.Invalid;

        private void Awake()
        {
            for (int i = 0; i < Buttons.Length; i++)
            {
                // Copied so that each listener keeps its own index rather than the shared loop
                // variable.
                int index = i;
                Buttons[i].onClick.AddListener(() => OnSelectMenu(index, false));
            }
        }

        public void OnSelectMenu(int index, bool direct)
        {
            SceneName sceneName = (SceneName)index;
            SceneName before = _currentSceneName;
            // Updated before the tween starts, so a second selection during it treats this target
            // as the page it is moving from.
            _currentSceneName = sceneName;

            if (_pages != null)
            {
                // Example: index 2 (Battle) with a page width of 720 gives x = -1440.
                float x = -index * _pageWidth;
                if (direct || before == SceneName.Invalid)
                {
                    _pages.localPosition = new Vector3(x, _pages.localPosition.y, _pages.localPosition.z);
                    if (_sceneHider != null)
                    {
                        _sceneHider.ToggleOnly(sceneName);
                    }
                }
                else
                {
                    if (_sceneHider != null)
                    {
                        // The hider is told about the move before the 0.3 second tween and about
                        // its end once the tween completes.
                        _sceneHider.Move(before, sceneName);
                    }
                    _pages.DOLocalMoveX(x, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
                    {
                        if (_sceneHider != null)
                        {
                            _sceneHider.OnMoveEnded(sceneName);
                        }
                    });
                }
            }

            // Both notifications are sent even when there is no pages strip to move.
            OnChangeMenu.Invoke(sceneName);
            EventSystem.Instance.SendMessage(EventAttributeType.OnChangeMenu, new OnChangeMenuParam { SceneName = sceneName, Direct = direct });
        }
    }
}
