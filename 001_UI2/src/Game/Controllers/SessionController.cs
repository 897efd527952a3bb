/*
 * Handles the session's auth response and its close. It stores the player id and records the
 * server clock offset only when none is set yet. It then builds one match-start message from
 * MyInfo.MatchType and sends it. Invalid or unmatched types, and reservation or elixir types with
 * no stored match info, log an error and return without sending. A closed session only logs and
 * raises OnLostConnection.
 */
using Controllers;
using Events;
using Net.Dispatcher;
using UI2.Common;
using UnityEngine;
using Utility;
using System;
using Net;

namespace Game.Controllers
{
	public class SessionController
	{
        private readonly INetSender _sender;

        public SessionController(INetSender sender)
        {
            _sender = sender;
        }

        [BindMessage]
        public void OnSessionOpen(Dratavex.Network.Protocol.AuthResponse response)
        {
            Debug.Log(string.Format("Authroize Response : {0}", response.ErrorCode));
            SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.Pid = response.Pid;
            float diff = (float)(DateTime.UtcNow - DateTime.FromBinary(response.UtcServerTime)).TotalSeconds;
            // The offset is set only while the stored value is effectively zero, so an offset
            // recorded earlier is kept. A real offset of exactly 0 is treated as unset and gets
            // overwritten.
            if (Mathf.Abs(FrameController.Instance.ServerUtcDiffSeconds) < float.Epsilon)
            {
                Debug.Log("Utc Diff Seconds : " + diff);
                FrameController.Instance.ServerUtcDiffSeconds = diff;
            }
            
            Google.Protobuf.IMessage message = null;
            // The exact-value checks come first. ElixirMatch is then tested as a bit flag, so any
            // remaining type with that bit set takes the elixir branch.
            if (SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.Invalid)
            {
                Debug.LogError(string.Format("Invalid ArenaMatchType. {0}", SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType));
                return;
            }
            else if(SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.StorySingle)
            {
                message = new Dratavex.Network.Protocol.SingleMatch() { Pid = DynamicInfo.MyInfo.Instance.Pid };
            }
            else if (SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.Mission)
            {
                message = new Dratavex.Network.Protocol.StartSingleArena() { Pid = DynamicInfo.MyInfo.Instance.Pid, MissionId = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.SelectedMissionId };
            }
            else if (SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.Mission2)
            {
                message = new Dratavex.Network.Protocol.StartSingleArena() { Pid = DynamicInfo.MyInfo.Instance.Pid, MissionId = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.SelectedMissionId };
            }
            else if (SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType == Common.Types.ArenaMatchType.Reservation)
            {
                if (SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo != null)
                {
                    // A null NormalMatchInfo returns below without sending anything.
                    message = new Dratavex.Network.Protocol.ReservedMatch() { ArenaToken = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo.ArenaToken, OidAccount1 = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo.Player1.oidAccount, OidAccount2 = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo.Player2.oidAccount };
                    // Cleared once used, so a later auth response with the Reservation type finds
                    // null and sends nothing.
                    SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.NormalMatchInfo = null;
                }
                else
                {
                    Debug.LogError(string.Format("MatchResult is null."));
                    return;
                }
            }
            else if((SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType & Common.Types.ArenaMatchType.ElixirMatch) != 0)
            {
                if(SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.ElixirMatchInfo != null)
                {
                    message = new Dratavex.Network.Protocol.ReservedMatch() { ArenaToken = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.ElixirMatchInfo.ArenaToken, OidAccount1 = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.ElixirMatchInfo.Player1.oidAccount, OidAccount2 = SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.ElixirMatchInfo.Player2.oidAccount };
                }
                else
                {
                    Debug.LogError(string.Format("Elixir MatchResult is null."));
                    return;
                }
                // Cleared after the message is built, so each elixir match info is sent at most
                // once.
                SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.ElixirMatchInfo = null;
            }
            else
            {
                Debug.LogError(string.Format("Invalid ArenaMatchType. {0}", SingletonMonoBehaviour<DynamicInfo.MyInfo>.Instance.MatchType));
                return;
            }
            // message is non-null here, because every branch that leaves it null returns first.
            _sender.Send(message, true);
        }

        [BindMessage]
        public void OnSessionClosed(Dratavex.Network.Protocol.SessionClosed closed)
        {
            Debug.Log("Session closed.");
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnLostConnection, new OnLostConnectionParam());
        }
    }
}
