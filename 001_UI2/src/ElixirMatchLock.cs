/*
 * Shows a lock overlay for the elixir match screen and removes it once it is no longer needed.
 * OnShow uses an open flag and the player's level to choose which of two child objects to display.
 * It registers with the event system in Awake and unregisters in OnDestroy. While it is open, a
 * player-level update reaching 2 or more closes it.
 */
using Common.Types;
using Events;
using UI2.Lobby;
using UnityEngine;
using Utility;

public class ElixirMatchLock : MonoBehaviour
{
    [SerializeField]
    private GameObject _limitLevel;

    [SerializeField]
    private GameObject _notOpen;

    private bool _isOpen;

    public class OpenEvent : UnityEngine.Events.UnityEvent
    {
    }

    public OpenEvent Open = new OpenEvent();

    private void Awake()
    {
        EventSystem.Instance.Register(this);
    }

    public void OnDestroy()
    {
        EventSystem.Instance.Unregister(this);
    }

    [Event(EventAttributeType.OnChangeNumericPlayerInfo)]
    public void OnChangeNumericPlayerInfo(OnChangeNumericPlayerInfoParam param)
    {
        int level = 2;
        if (param.NumericPlayerInfo.Level >= level && _isOpen)
        {
            Close();
        }
    }

    public void OnShow(bool isOpen)
    {
        _isOpen = isOpen;
        if (_isOpen)
        {
            // When open, the level-limit object and the not-open object are mutually exclusive:
            // level 1 shows only the limit, level 2 or more shows only the not-open one.
            _limitLevel.SetActive(LobbyModel.Instance.PlayerInfo.NumericPlayerInfo.Level < 2);
            _notOpen.SetActive(LobbyModel.Instance.PlayerInfo.NumericPlayerInfo.Level >= 2);
        }
        else
        {
            _limitLevel.SetActive(false);
            _notOpen.SetActive(true);
        }
    }

    public void Close()
    {
        // Listeners run before the object is destroyed, so an owner can drop its reference first.
        Open.Invoke();
        Destroy(gameObject);
    }
}
