/*
 * Returns a new Logger on every call; nothing is cached or named per class.
 */
namespace Common.NLog {
    public class LogManager
    {
        public static Logger GetCurrentClassLogger()
        {
            return new Logger();
        }
    }
}
