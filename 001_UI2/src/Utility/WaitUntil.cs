/*
 * Suspends a Unity coroutine while the given predicate returns true and resumes once a check
 * returns false.
 */
using System;
using UnityEngine;

namespace Utility
{
    public class WaitUntil : CustomYieldInstruction
    {
        Func<bool> _func;

        public WaitUntil(Func<bool> func)
        {
            _func = func;
        }

        public override bool keepWaiting
        {
            get
            {
                // The predicate is evaluated again each time Unity polls keepWaiting.
                return _func();
            }
        }
    }
}
