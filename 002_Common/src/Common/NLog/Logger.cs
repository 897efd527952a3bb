/*
 * Sends every level, Debug through Fatal, to UnityEngine.Debug.Log, so the levels differ only in
 * which method is called, not in the output.
 */
using UnityEngine;

namespace Common.NLog
{
    public class Logger
    {
        public void Debug(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public void Info(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public void Error(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public void Fatal(string s)
        {
            UnityEngine.Debug.Log(s);
        }
    }
}
