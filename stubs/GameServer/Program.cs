// Stands in for the game server: listens on 127.0.0.1 at the port given on the command line.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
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
