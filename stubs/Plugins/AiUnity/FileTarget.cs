// Stand-in for AiUnity's NLog (NLog.Core.Targets): appends each message as a line to a file.
using System;
using System.IO;
using AiUnity.NLog.Core.Layouts;

namespace AiUnity.NLog.Core.Targets
{
    public class FileTarget : Target
    {
        public FileTarget(string name) : base(name)
        {
        }

        public Layout FileName { get; set; }

        internal override void Write(string level, string loggerName, string message)
        {
            string path = FileName.ToString();
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            File.AppendAllText(path, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2} {3}{4}", DateTime.Now, level, loggerName, message, Environment.NewLine));
        }
    }
}
