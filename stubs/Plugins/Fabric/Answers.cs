// Stand-in for Fabric Answers (analytics): a custom event is written to the log, nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            string attributes = customAttributes == null ? string.Empty : string.Join(", ", customAttributes.Select(p => p.Key + "=" + p.Value));
            Debug.Log(string.Format("[Answers] {0} {1}", eventName, attributes));
        }
    }
}
