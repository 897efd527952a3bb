/*
 * Suspends a Unity coroutine until other code sets IsEnd to true.
 */
using UnityEngine;

namespace Utility
{
    public class WaitForTask : CustomYieldInstruction
    {
        public bool IsEnd { get; set; }

        public override bool keepWaiting
        {
            get { return !IsEnd; }
        }
    }
}
