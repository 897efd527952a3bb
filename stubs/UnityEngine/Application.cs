// Stand-in for the Unity engine: the running player, here a Linux process.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The language of the process's UI culture, Unknown when it has none.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && !culture.Equals(CultureInfo.InvariantCulture))
                {
                    culture = culture.Parent;
                }
                return Enum.TryParse(culture.EnglishName, out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>
        /// A folder under the temp directory, created on first use.
        /// </summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GamePlayerData")).FullName; }
        }

        /// <summary>
        /// No browser here: the URL is written to standard output.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.Out.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// Ends EngineLoop.Run after the current frame.
        /// </summary>
        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
        }

        internal static void ResetEvents()
        {
            logMessageReceived = null;
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
