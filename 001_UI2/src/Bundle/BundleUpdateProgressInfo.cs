/*
 * Progress snapshot of a bundle update: the total to fetch, what is completed, the bundle now in
 * transfer with its received bytes, and an error text.
 */
namespace Bundle
{
    public class BundleUpdateProgressInfo
    {
        public class CountAndSize
        {
            public int Count;
            public long Size;
        }

        public class CountAndSize2
        {
            public string Name;
            public long TotalSize;
            public long ReceivedSize;
        }

        public CountAndSize Total;

        public CountAndSize Completed;

        public CountAndSize2 Current;

        public string Error;
    }
}
