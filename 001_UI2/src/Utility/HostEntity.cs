/*
 * Holds a server address as either an IP with a port or a single URL; whichever constructor is not
 * used leaves its properties at null or zero.
 */
namespace Utility
{
    public class HostEntity
    {
        public HostEntity(string ipAddress, int port)
        {
            this.IPAddress = ipAddress;
            this.Port = port;
        }

        public HostEntity(string url)
        {
            this.Url = url;
        }

        public string IPAddress { get; set; }
        public int Port { get; set; }
        public string Url { get; set; }
    }
}
