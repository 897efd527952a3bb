// Stand-in for AiUnity's NLog (NLog.Core.Targets): a named place that log messages go to.
namespace AiUnity.NLog.Core.Targets
{
    public abstract class Target
    {
        protected Target(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        internal abstract void Write(string level, string loggerName, string message);
    }
}
