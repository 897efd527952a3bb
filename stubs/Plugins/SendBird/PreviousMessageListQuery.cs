// Stand-in for the SendBird chat SDK: loads a channel's messages backwards from the latest, a page
// at a time.
using System.Collections.Generic;

namespace SendBird
{
    public class PreviousMessageListQuery
    {
        public delegate void MessageListQueryResult(List<BaseMessage> queryResult, SendBirdException e);

        private readonly GroupChannel _channel;
        private int _loaded;

        internal PreviousMessageListQuery(GroupChannel channel)
        {
            _channel = channel;
        }

        /// <summary>
        /// The next limit messages before those already loaded, oldest first, or newest first
        /// when reverse.
        /// </summary>
        public void Load(int limit, bool reverse, MessageListQueryResult handler)
        {
            var error = _channel.CheckMember();
            if (error != null)
            {
                handler(null, error);
                return;
            }

            int end = _channel.Messages.Count - _loaded;
            int count = System.Math.Max(0, System.Math.Min(limit, end));
            var page = _channel.Messages.GetRange(end - count, count);
            _loaded += count;
            if (reverse)
            {
                page.Reverse();
            }

            handler(page, null);
        }
    }
}
