// Stand-in for AiUnity's NLog (NLog.Core): hands out loggers and holds the configuration they write
// to; it starts with one target, a log file named "File".
using AiUnity.Common.Patterns;
using AiUnity.NLog.Core.Targets;

namespace AiUnity.NLog.Core
{
    public class NLogManager : Singleton<NLogManager>
    {
        public NLogManager()
        {
            Configuration = new LoggingConfiguration();
            Configuration.AddTarget(new FileTarget("File") { FileName = "Logs/Game.log" });
        }

        public LoggingConfiguration Configuration { get; private set; }

        public NLogger GetLogger(object context)
        {
            return new NLogger(context.GetType().FullName, this);
        }
    }
}
