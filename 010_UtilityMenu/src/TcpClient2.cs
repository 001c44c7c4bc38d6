using System.Net.Sockets;

namespace UtilityMenu
{
    /// <summary>
    /// A TcpClient that connects to host and port when it is made; the link to the status
    /// service's command port.
    /// </summary>
    public class TcpClient2 : TcpClient
    {
        public TcpClient2(string host, int port) : base(host, port)
        {
        }
    }
}
