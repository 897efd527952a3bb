/*
 * Throttles repeated requests per API key. Update records when a request was sent, and CanRequest
 * refuses the same key again within _interval milliseconds. LockUntilResponse and UnlockOnResponse
 * block a key entirely while a response is pending.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utility
{
    public class IntervalChecker
    {
        private int _interval = 1000;

        private Dictionary<string, int> _lastRequests;

        private List<string> _lockedRequests;
        public IntervalChecker()
        {
            _lastRequests = new Dictionary<string, int>();
            _lockedRequests = new List<string>();
        }

        public bool CanRequest(string restApi)
        {
            // A key that was never passed to Update is always allowed, even if it is locked.
            if (!_lastRequests.ContainsKey(restApi))
            {
                return true;
            }
            else
            {
                if (_lockedRequests.Contains(restApi))
                {
                    return false;
                }

                // Masking the sign bit keeps the tick count non-negative. For example, Update at
                // 5000 and a check at 5600 give a delta of 600, which is under 1000, so the
                // request is refused.
                int t = (System.Environment.TickCount & int.MaxValue);
                int delta = t - _lastRequests[restApi];

                if (delta < _interval)
                {
                    Debug.Log($"{restApi} request too fast. {delta}");
                    return false;
                }

                return true;
            }
        }

        public void LockUntilResponse(string restApi)
        {
            if (_lockedRequests.Contains(restApi))
            {
                return;
            }

            _lockedRequests.Add(restApi);
        }

        public void UnlockOnResponse(string restApi)
        {
            // A lock has no timeout, and only this call lifts it.
            _lockedRequests.Remove(restApi);
        }

        public void Update(string restApi)
        {
            _lastRequests[restApi] = (System.Environment.TickCount & int.MaxValue);
        }

        public void Reset(string restApi)
        {
            if (!_lastRequests.ContainsKey(restApi))
            {
                return;
            }

            // A stamp of 0 makes delta equal the current tick, so the next request passes once the
            // tick count exceeds the interval.
            _lastRequests[restApi] = 0;
        }
    }
}
