// Stands in for the game server: listens on 127.0.0.1 at the port given on the command line and
// keeps its rooms in the temp folder, so that a restarted server on that port still holds them.
// The lobby server's address, given after the port, gets the ends of the rooms it matched.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Common.StaticInfo;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            Lobby.Address = args.Length > 1 ? args[1] : null;
            StaticInfoManager.Instance.Init("static_data/common:");
            Room.Load(Path.Combine(Path.GetTempPath(), "GameServer", args[0]));
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Game server listening on 127.0.0.1:" + port);

            while (true)
            {
                var client = listener.AcceptTcpClient();
                _ = new ArenaSession(client).Run();
            }
        }
    }
}
