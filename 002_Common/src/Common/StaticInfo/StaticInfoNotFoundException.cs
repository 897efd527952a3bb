/*
 * Reports a missing key for data type T and logs its message as fatal on construction, whether or
 * not anyone later catches it.
 */
using System;
using Common.NLog;

namespace Common.StaticInfo
{
    public class StaticInfoNotFoundException<T> : System.Exception
    {
        Common.NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        public StaticInfoNotFoundException(string key)
            : base(String.Format("Type : {0} not found with key [{1}]", typeof(T).ToString(), key))
        {
            _logger.Fatal(Message);
        }
    }
}
