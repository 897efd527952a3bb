// Stand-in for the Unity engine: as in the engine, an await on the thread that runs the frames
// resumes on that thread, during a later frame.
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class MainThreadContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<(SendOrPostCallback, object)> _queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Enqueue((d, state));
        }

        /// <summary>
        /// Runs what was posted before this call; what those post runs next frame.
        /// </summary>
        internal void RunPosted()
        {
            for (int count = _queue.Count; count > 0 && _queue.TryDequeue(out var item); count--)
            {
                try
                {
                    item.Item1(item.Item2);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
