using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;

namespace PrinterSdk
{
    static class ClientData
    {
        /// <summary>Waits at most timeout ms for data on the stream; true when there is some.</summary>
        public static bool socket_read_check(NetworkStream ns, int timeout)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!ns.DataAvailable && clock.ElapsedMilliseconds < timeout)
            {
                Thread.Sleep(10);
            }
            return ns.DataAvailable;
        }
    }
}
