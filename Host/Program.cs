using UnityEngine;

namespace Host
{
    /// <summary>
    /// The start outside the engine: the title scene's objects, then the frame loop until
    /// Application.Quit or the frame count given after the lobby server's URL.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                System.Console.Error.WriteLine("usage: Host <lobby server URL> [max frames]");
                return 2;
            }

            TitleScene.Load(args[0]);
            EngineLoop.Run(args.Length > 1 ? int.Parse(args[1]) : int.MaxValue);
            return 0;
        }
    }
}
