/*
 * Wraps the SendBird chat client as a singleton for clan chat. Init sets up the client, Connect
 * signs in with the player id and sets the nickname, and the channel methods select, create, leave
 * or message a single current group channel. _isConnect becomes true only after both the
 * connection and the nickname update succeed, and later calls return early until then.
 * ConnectChannel is a coroutine that waits for that flag before selecting a channel. Results
 * arrive through SendBird callbacks, so _currentChannel is set asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using Utility;
using SendBird;
using UnityEngine;

public class SendBirdManager : SingletonMonoBehaviour<SendBirdManager>
{
    private const string AppId = "YOUR_SENDBIRD_APP_ID";

    private bool _isInit;
    private bool _isConnect;
    private GroupChannel _currentChannel;

    public override void Init()
    {
        _isInit = SendBirdClient.Init(AppId);
    }

    public void Connect(long pid, string nickName)
    {
        // A zero id or a failed Init skips connecting and leaves _isConnect false.
        if (pid == 0 || _isInit == false)
        {
            return;
        }

        // The numeric player id, as a string, serves as the SendBird user id.
        SendBirdClient.Connect(pid.ToString(), (user, ex) =>
        {
            if (ex != null)
            {
                Debug.LogError(string.Format("SendBird Connect. code : {0}, message : {1}", ex.Code, ex.Message));
                return;
            }

            SendBirdClient.UpdateCurrentUserInfo(nickName, string.Empty, (ex1) =>
            {
                if (ex1 != null)
                {
                    Debug.LogError(string.Format("SendBird UpdateCurrentUserInfo Error. {0}", ex1.Message));
                    return;
                }

                _isConnect = true;
            });
        });
    }

    public void ChangeNickName(string nickName)
    {
        if (_isConnect == false)
        {
            return;
        }

        SendBirdClient.UpdateCurrentUserInfo(nickName, string.Empty, (ex1) =>
        {
            if (ex1 != null)
            {
                Debug.LogError(string.Format("SendBird UpdateCurrentUserInfo Error. {0}", ex1.Message));
                return;
            }
        });
    }

    public IEnumerator ConnectChannel(string url)
    {
        var retryCount = 0;
        // Polls once per second, and the tenth check gives up, so it waits at most nine seconds
        // before leaving without selecting a channel.
        while (_isConnect == false)
        {
            retryCount++;
            if (retryCount >= 10)
            {
                yield break;
            }

            yield return new WaitForSeconds(1.0f);
        }

        SelectChannel(url);
    }

    public void SelectChannel(string url)
    {
        if (_isConnect == false)
        {
            return;
        }

        GroupChannelListQuery listQuery = GroupChannel.CreateMyGroupChannelListQuery();
        // Only the first page of up to five of the user's group channels, empty ones included, is
        // searched for the URL. A match becomes the current channel and loads its recent history.
        listQuery.Limit = 5;
        listQuery.IncludeEmpty = true;
        listQuery.Next((List<GroupChannel> list, SendBirdException e) =>
        {
            foreach (var channel in list)
            {
                if (channel.Url == url)
                {
                    _currentChannel = channel;
                    LoadGroupChannelPreviousChatHistory();
                    return;
                }
            }
        });
    }

    public void CreateClanChannel(string channelName, string ownerId)
    {
        if (_isConnect == false)
        {
            return;
        }

        // Creates a non-distinct channel whose only member is the owner, and makes it current once
        // the callback reports success.
        GroupChannel.CreateChannelWithUserIds(new List<string>() { ownerId }, false, (channel, e) =>
        {
            if (e != null) // Error.
            {
                return;
            }

            _currentChannel = channel;
        });
    }

    public void LeaveClanChannel()
    {
        if (_isConnect == false)
        {
            return;
        }

        // This returns early if no channel was selected or created. _currentChannel is left set
        // after leaving.
        if (_currentChannel == null)
        {
            return;
        }

        _currentChannel.Leave((e) =>
        {
            if (e != null)
            {
                Debug.LogError(string.Format("{0}: {1}", e.Code, e.Message));
                return;
            }
        });
    }

    public void MessageToClanChannel(string text)
    {
        if (_isConnect == false)
        {
            return;
        }

        // Empty text is dropped before it reaches the channel.
        if (text.Length <= 0)
        {
            return;
        }

        if (_currentChannel == null || _currentChannel.IsGroupChannel() == false)
        {
            return;
        }

        _currentChannel.SendUserMessage(text, (message, e) =>
        {
            if (e != null) 
            {
                Debug.LogError(string.Format("{0}: {1}", e.Code, e.Message));
                return;
            }
        });
    }

    private void LoadGroupChannelPreviousChatHistory()
    {
        if (_isConnect == false)
        {
            return;
        }

        var pMessageListQuery = _currentChannel.CreatePreviousMessageListQuery();
        // Requests up to 15 earlier messages of the current channel.
        pMessageListQuery.Load(15, false, (queryResult, e) =>
        {
            if (e != null)
            {
                Debug.LogError(string.Format("{0}: {1}", e.Code, e.Message));
                return;
            }

            foreach (var message in queryResult)
            {
            }
        });
    }
}
