// Stand-in for the Unity engine: an operation a coroutine can wait on until it is done.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly Func<bool> _isDone;

        internal AsyncOperation(Func<bool> isDone)
        {
            _isDone = isDone;
        }

        public bool isDone
        {
            get { return _isDone(); }
        }
    }
}
