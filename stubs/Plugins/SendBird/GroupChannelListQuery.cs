// Stand-in for the SendBird chat SDK: pages through the group channels the current user is a
// member of.
using System.Collections.Generic;

namespace SendBird
{
    public class GroupChannelListQuery
    {
        public delegate void GroupChannelListQueryResultHandler(List<GroupChannel> list, SendBirdException e);

        private int _next;

        internal GroupChannelListQuery()
        {
        }

        public int Limit { get; set; } = 20;

        public bool IncludeEmpty { get; set; }

        public void Next(GroupChannelListQueryResultHandler handler)
        {
            if (SendBirdClient.CurrentUser == null)
            {
                handler(null, SendBirdException.NotConnected());
                return;
            }

            // Pages come from the static GroupChannel.Channels list, unlike the SendBird SDK,
            // which asks its server.
            var mine = GroupChannel.Channels.FindAll(c => c.MemberIds.Contains(SendBirdClient.CurrentUser.UserId) && (IncludeEmpty || c.Messages.Count > 0));
            var page = mine.GetRange(System.Math.Min(_next, mine.Count), System.Math.Max(0, System.Math.Min(Limit, mine.Count - _next)));
            _next += page.Count;
            handler(page, null);
        }
    }
}
