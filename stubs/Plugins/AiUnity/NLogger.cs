// Stand-in for AiUnity's NLog (NLog.Core): a named logger that writes each message, with its level,
// to every target of its factory's configuration.
namespace AiUnity.NLog.Core
{
    public class NLogger
    {
        private readonly string _name;

        internal NLogger(string name, NLogManager factory)
        {
            _name = name;
            Factory = factory;
        }

        public NLogManager Factory { get; private set; }

        public void Debug(string message)
        {
            Write("Debug", message);
        }

        public void Warn(string message)
        {
            Write("Warn", message);
        }

        public void Error(string message)
        {
            Write("Error", message);
        }

        public void Fatal(string message)
        {
            Write("Fatal", message);
        }

        /// <summary>
        /// Writes the message only when the condition fails.
        /// </summary>
        public void Assert(bool condition, string message)
        {
            if (!condition)
            {
                Write("Assert", message);
            }
        }

        private void Write(string level, string message)
        {
            foreach (var target in Factory.Configuration.Targets)
            {
                target.Write(level, _name, message);
            }
        }
    }
}
