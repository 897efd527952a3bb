using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// For tests that talk to a stand-in server over the loopback: a port nothing listens on, the
    /// game server stand-in's process, and frames run in real time until the replies have been
    /// handled.
    /// </summary>
    internal static class LiveLoop
    {
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Runs stubs/GameServer, built beside this test project, and waits for it to listen; the
        /// lobby server's address, if given, gets the ends of its matches.
        /// </summary>
        public static Process StartGameServer(int port, string lobby = null)
        {
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string root = output.Parent.Parent.Parent.Parent.Parent.FullName;
            string server = Path.Combine(root, "stubs", "GameServer", "bin", output.Parent.Name, output.Name, "GameServer.dll");
            var process = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" {port} {lobby}")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            while (!process.StandardOutput.ReadLine().StartsWith("Game server listening"))
            {
            }
            return process;
        }

        public static void RunFramesUntil(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out");
                EngineLoop.RunFrame();
                // A frame takes at least its 1/60 s of wall time, as in EngineLoop.Run: the
                // connector's request timeout is counted in frame time.
                Thread.Sleep(17);
            }
        }
    }
}
