/*
 * Shows the status overlays of one deck element: lock, not found, coming soon, new mark, and
 * upgrade mark and icon. OnSetState chooses lock, not found or neither from the arena requirement,
 * count and level, then lets the coming-soon state override both. The other methods each toggle a
 * single overlay, checking the object for null first.
 */
using UI2.Lobby.Deck;
using UI2.Lobby.Models;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Deck.View
{
    public class ElementState : MonoBehaviour
    {
        [SerializeField]
        private GameObject _lock;

        [SerializeField]
        private GameObject _notFind;

        [SerializeField]
        private GameObject _upgradeMark;

        [SerializeField]
        private GameObject _upgradeIcon;

        [SerializeField]
        private GameObject _newMark;

        [SerializeField]
        private GameObject _comingSoon;

	    /// <summary>
	    /// True while the element shows as locked or not yet acquired; exposed through IsNotFind.
	    /// </summary>
	    private bool _isNotFind;

	    public bool IsNotFind => _isNotFind;	
	    public bool IsComingSoon { private set; get; }

        /// <summary>
        /// Hides the lock and not-found overlays but leaves _isNotFind unchanged.
        /// </summary>
        public void OnSetGrade()
        {
            _lock.SetActive(false);
            _notFind.SetActive(false);
        }

        public void OnSetState(int minimumArena, int count, int level, bool isUsable, ElementType type)
        {
            // 잠금
            if (minimumArena > LobbyModel.Instance.MysticOrbLevel)
            {
                // Locking applies only to summoners or to elements at level 0. An owned
                // non-summoner above the unlocked level keeps its previous overlays and
                // _isNotFind.
                if (type == ElementType.Summoner || level == 0)
                {
                    _lock.SetActive(true);
                    // The child named TextField receives the localized unlock condition, formatted
                    // with minimumArena.
                    _lock.transform.Find("TextField").GetComponent<Text>().text = string.Format(Localizing.Instance.GetValue("UI.Deck.FindableList.UnlockCondition"), minimumArena);
                    _isNotFind = true;

                    _notFind.SetActive(false);
                }
            }
            // 미획득
            else if (count == 0 && level == 0)
            {
                _lock.SetActive(false);
                _notFind.SetActive(true);

                _isNotFind = true;
            }
            else
            {
                _lock.SetActive(false);
                _notFind.SetActive(false);
                
                _isNotFind = false;
            }

	        // Coming soon takes priority over lock and not found and hides both, but does not
	        // change _isNotFind.
	        IsComingSoon = !isUsable;
			if (IsComingSoon)
			{
				if (_comingSoon != null)
				{
					_comingSoon.SetActive(true);
				}
				
				_notFind.SetActive(false);
				_lock.SetActive(false);
			}
		}

        public void OnShowNewMark()
        {
            if (_newMark != null)
            {
                _newMark.SetActive(true);
            }
        }

        public void OnHideNewMark()
        {
            if (_newMark != null)
            {
                _newMark.SetActive(false);
            }
        }

        public void OnShowUpgradeMark(bool isShow)
        {
            if (_upgradeMark != null)
            {
                _upgradeMark.SetActive(isShow);
            }
        }

        public void OnShowUpgradeIcon(bool isShow)
        {
            if (_upgradeIcon != null)
            {
                _upgradeIcon.SetActive(isShow);
            }
        }
    }
}
