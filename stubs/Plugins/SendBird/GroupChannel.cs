// Stand-in for the SendBird chat SDK: a group channel, with its members and messages, kept in
// memory.
using System.Collections.Generic;

namespace SendBird
{
    public class GroupChannel
    {
        public delegate void GroupChannelCreateHandler(GroupChannel channel, SendBirdException e);

        public delegate void GroupChannelLeaveHandler(SendBirdException e);

        public delegate void SendUserMessageHandler(UserMessage message, SendBirdException e);

        internal static readonly List<GroupChannel> Channels = new List<GroupChannel>();

        internal readonly List<string> MemberIds;
        internal readonly List<BaseMessage> Messages = new List<BaseMessage>();

        private GroupChannel(string url, List<string> memberIds, bool isDistinct)
        {
            Url = url;
            MemberIds = memberIds;
            IsDistinct = isDistinct;
        }

        public string Url { get; private set; }

        internal bool IsDistinct { get; private set; }

        public static GroupChannelListQuery CreateMyGroupChannelListQuery()
        {
            return new GroupChannelListQuery();
        }

        /// <summary>
        /// A distinct channel is reused when one with the same members already exists.
        /// </summary>
        public static void CreateChannelWithUserIds(List<string> userIds, bool isDistinct, GroupChannelCreateHandler handler)
        {
            // Handlers run at once, before this returns, unlike SendBird, which answers after a
            // server round trip.
            if (SendBirdClient.CurrentUser == null)
            {
                handler(null, SendBirdException.NotConnected());
                return;
            }

            var members = new List<string>(userIds);
            if (!members.Contains(SendBirdClient.CurrentUser.UserId))
            {
                members.Add(SendBirdClient.CurrentUser.UserId);
            }

            if (isDistinct)
            {
                var existing = Channels.Find(c => c.IsDistinct && c.MemberIds.Count == members.Count && members.TrueForAll(c.MemberIds.Contains));
                if (existing != null)
                {
                    handler(existing, null);
                    return;
                }
            }

            // URLs are numbered in memory here, unlike SendBird, whose server issues each
            // channel's URL.
            var channel = new GroupChannel("sendbird_group_channel_" + (Channels.Count + 1), members, isDistinct);
            Channels.Add(channel);
            handler(channel, null);
        }

        public bool IsGroupChannel()
        {
            return true;
        }

        public void Leave(GroupChannelLeaveHandler handler)
        {
            var error = CheckMember();
            if (error == null)
            {
                MemberIds.Remove(SendBirdClient.CurrentUser.UserId);
            }

            handler(error);
        }

        public void SendUserMessage(string message, SendUserMessageHandler handler)
        {
            var error = CheckMember();
            if (error != null)
            {
                handler(null, error);
                return;
            }

            // The text is not kept in the message, unlike SendBird, whose UserMessage carries it.
            var userMessage = new UserMessage();
            Messages.Add(userMessage);
            handler(userMessage, null);
        }

        public PreviousMessageListQuery CreatePreviousMessageListQuery()
        {
            return new PreviousMessageListQuery(this);
        }

        internal SendBirdException CheckMember()
        {
            if (SendBirdClient.CurrentUser == null)
            {
                return SendBirdException.NotConnected();
            }

            if (!MemberIds.Contains(SendBirdClient.CurrentUser.UserId))
            {
                return new SendBirdException(SendBirdException.NotAMember, "Not a member of the channel.");
            }

            return null;
        }
    }
}
