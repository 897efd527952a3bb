/*
 * Pops up action buttons over a tapped deck element: info or upgrade, use, and swap. OnSetData
 * moves the popup onto the element, and sorting canvases keep the element one order above the
 * popup. It also tweens the element's icons up and chooses which buttons show. Button presses
 * forward the element id through the public Action callbacks. A press outside the buttons, the
 * back button, or using a summoner calls OnClose, which undoes the highlight, removes the
 * element's canvas, hides the popup and raises Close. OnSetUse switches the open popup to a
 * close-only state.
 */
using System;
using DG.Tweening;
using UI2.Lobby.Models;
using Common.StaticInfo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI2.Lobby.Deck.View
{
    public class Select : MonoBehaviour
    {
        [SerializeField] private UIButton _infoButton;
        [SerializeField] private UIButton _upgradeButton;
        [SerializeField] private UIButton _useButton;
        [SerializeField] private UIButton _swapButton;
        [SerializeField] private GameObject _closeButton;
        [SerializeField] private GameObject _icon;
        [SerializeField] private Image _background;

        public bool UseEnable => _useButton.gameObject.activeSelf;
        public Element Element => _element;

        public Action<int> OnUseButtonClick = null;
        public Action<int> OnShowToolTip = null;
        public Action<int> OnSwapPosition = null;

        private Element _element;
        private GameObject _iconElement;
        private Vector2 _backgroundOrgSize;
        private RectTransform _backgroundRt;
        private Canvas _canvas;
        private Vector3 _scale;
        private Sequence _iconScaleSequence;

        public Button UpgradeButton => _upgradeButton;
        
        public class OnCloseEvent : UnityEvent {}
        public OnCloseEvent Close = new OnCloseEvent();
        
        public class OnShowTooltipEvent : UnityEvent {}
        public OnShowTooltipEvent ShowTooltip = new OnShowTooltipEvent();

        /// <summary>
        /// Caches the background size so later shrinks by 85 can be undone, and adds the popup's
        /// own canvas so its sort order can be set per call.
        /// </summary>
        private void Awake()
        {
            _backgroundRt = _background.GetComponent<RectTransform>();
            _backgroundOrgSize = _backgroundRt.sizeDelta;
            _infoButton.OnButtonUp.AddListener(InfoButtonClick);
            // The upgrade button opens the same tooltip as the info button.
            _upgradeButton.OnButtonUp.AddListener(InfoButtonClick);
            _useButton.OnButtonUp.AddListener(UseButtonClick);
            _swapButton.OnButtonUp.AddListener(SwapButtonClick);
            _closeButton.SetActive(false);
            _canvas = gameObject.AddComponent<Canvas>();
            _canvas.overrideSorting = true;
            gameObject.AddComponent<GraphicRaycaster>();
        }

        private void SwapButtonClick()
        {
            OnSwapPosition(_element.Id);
        }

        private void InfoButtonClick()
        {
            OnShowToolTip(_element.Id);
            ShowTooltip.Invoke();
        }

        /// <summary>
        /// Only summoners close the popup after use; other element types leave it open.
        /// </summary>
        public void UseButtonClick()
        {
            OnUseButtonClick(_element.Id);

            if (_element.Info.Type == ElementType.Summoner)
            {
                OnClose();
            }
        }

        /// <summary>
        /// Puts the element at 103 above the popup at 102, reusing the element's canvas if it
        /// already has one.
        /// </summary>
        public void OnSetUse()
        {
            gameObject.SetActive(true);
            _canvas.sortingOrder = 102;

            Canvas canvas = _element.gameObject.GetComponent<Canvas>();

            if (canvas != null)
            {
                canvas.sortingOrder = 103;
            }
            else
            {
                OnAddCanvas(_element.gameObject, 103);
            }

            _closeButton.SetActive(true);
            _infoButton.gameObject.SetActive(false);
            _swapButton.gameObject.SetActive(false);
            _useButton.gameObject.SetActive(false);
            _upgradeButton.gameObject.SetActive(false);
            // With no action buttons shown, the background loses its 85-unit button row.
            _backgroundRt.sizeDelta = new Vector2(_backgroundOrgSize.x, _backgroundOrgSize.y - 85);
        }

        public void OnSetData(Element element, bool isUse = false)
        {
            // Unusable elements are ignored entirely, so no back handler is registered.
            if (!element.IsUsable)
            {
                return;
            }

            GameManager.Instance.BackButtonController.OnAddBack(OnClose);

            gameObject.SetActive(true);

            // Use is hidden in use mode, at level 0, or for a summoner whose MinimumArena is above
            // the orb level; for example, MinimumArena 3 with orb level 2 hides it.
            bool isSkillUnuseable = isUse || element.Info.Level == 0 ||
                                    (element.Info.Type == ElementType.Summoner &&
                                     element.Info.MinimumArena > LobbyModel.Instance.MysticOrbLevel);

            // Use mode gives 103 over 102, otherwise 99 over 98; the element always sits one order
            // above the popup.
            int depth = isUse ? 103 : 99;
            OnAddCanvas(element.gameObject, depth);
            _canvas.sortingOrder = isUse ? 102 : 98;

            _element = element;
            _element.OnSetSelect();

            transform.localScale = isUse ? new Vector3(0.80f, 0.80f, 0.80f) : new Vector3(1.00f, 1.00f, 1.00f); 
            
            transform.position = _element.transform.position;

            // The previous tween is killed without completing, so a quick reselect cannot run two
            // scale tweens on the icons at once.
            _iconScaleSequence?.Kill(false);
            _iconScaleSequence = DOTween.Sequence();
            _iconScaleSequence.Append(_element.Icons.gameObject.transform.DOScale(new Vector3(1.20f, 1.20f, 1.20f), 0.1f).SetEase(Ease.OutBack));

            _closeButton.gameObject.SetActive(false);
            _infoButton.gameObject.SetActive(!_element.IsUpgradable);
            _upgradeButton.gameObject.SetActive(_element.IsUpgradable);
            _useButton.gameObject.SetActive(!isSkillUnuseable);
            _swapButton.gameObject.SetActive(isUse && element.Info.Type != ElementType.Summoner);
            
            // At orb level 0 a visible swap button is greyed out and its UIButton is disabled.
            if (LobbyModel.Instance.MysticOrbLevel == 0 && _swapButton.gameObject.activeSelf)
            {
                _swapButton.gameObject.transform.Find("Image").GetComponent<Image>().color = new Color32(80, 80, 80, 255);
                _swapButton.GetComponent<UIButton>().enabled = false;
            }
            

            // The background keeps full height only while a use or swap button is shown.
            if (_useButton.gameObject.activeSelf || _swapButton.gameObject.activeSelf)
            {
                _backgroundRt.sizeDelta = _backgroundOrgSize;
            }
            else
            {
                _backgroundRt.sizeDelta = new Vector2(_backgroundOrgSize.x, _backgroundOrgSize.y - 85);
            }
        }

        private void Update()
        {
            // Runs only while the popup is active; any left press closes it unless the selected
            // object is one of the four action buttons.
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                if (EventSystem.current.currentSelectedGameObject == _useButton.gameObject ||
                    EventSystem.current.currentSelectedGameObject == _infoButton.gameObject ||
                    EventSystem.current.currentSelectedGameObject == _upgradeButton.gameObject ||
                    EventSystem.current.currentSelectedGameObject == _swapButton.gameObject)
                {
                    return;
                }

                OnClose();
            }
        }

        private void OnClose()
        {
            GameManager.Instance.BackButtonController?.OnRemoveBack(OnClose);

            if (_element != null)
            {
                _element.OnSetDeSelect();

                // Killing without completing can leave the icons mid-tween, so their scale is
                // reset to one right after.
                _iconScaleSequence?.Kill(false);
                _iconScaleSequence = null;

                _element.Icons.gameObject.transform.localScale = Vector3.one;

                OnRemoveCanvas(_element.gameObject);
            }
            gameObject.SetActive(false);
            Close.Invoke();
        }

        private void OnAddCanvas(GameObject obj, int depth)
        {
            Canvas element = obj.AddComponent<Canvas>();
            element.overrideSorting = true;
            element.sortingOrder = depth;
        }

        private void OnRemoveCanvas(GameObject obj)
        {
            Destroy(obj.GetComponent<Canvas>());
        }
    }
}
