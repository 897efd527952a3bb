// Stand-in for AiUnity's NLog (NLog.Core): the targets that loggers write to.
using System.Collections.Generic;
using AiUnity.NLog.Core.Targets;

namespace AiUnity.NLog.Core
{
    public class LoggingConfiguration
    {
        private readonly List<Target> _targets = new List<Target>();

        internal IEnumerable<Target> Targets
        {
            get { return _targets; }
        }

        internal void AddTarget(Target target)
        {
            _targets.Add(target);
        }

        public Target FindTargetByName(string name)
        {
            return _targets.Find(t => t.Name == name);
        }
    }
}
