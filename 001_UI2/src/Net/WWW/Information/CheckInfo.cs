/*
 * Serializable holder of one check state: Pass, Stop or Error.
 */
using System;

namespace Net.WWW.Information
{
    [Serializable]
    public class CheckInfo
    {
        public enum CheckStateInfo
        {
            Pass,
            Stop,
            Error,
        }

        public CheckStateInfo CheckState;
    }
}
