using System.Net.Sockets;
using System.Threading.Tasks;

public class NetworkMonitor
{
    public bool IsConnected { get; private set; }

    private System.Timers.Timer _timer;
    private string _host;
    private int _port;

    public NetworkMonitor(string host, int port, int intervalMs = 5000)
    {
        _host = host;
        _port = port;
        _timer = new System.Timers.Timer(intervalMs);
        // Elapsed runs on a thread-pool thread. The first check runs here, so IsConnected holds
        // its result as soon as the monitor is made.
        _timer.Elapsed += async (s, e) => await CheckConnectionAsync();
        _timer.AutoReset = true;
        CheckConnectionAsync();
        _timer.Start();
    }

    // Ends the checks and releases the timer.
    public void Stop()
    {
        _timer.Stop();
        _timer.Dispose();
    }

    private Task CheckConnectionAsync()
    {
        try
        {
            using (var client = new TcpClient())
            {
                var result = client.BeginConnect(_host, _port, null, null);
                // This blocks for at most one second. A timeout or any exception leaves
                // IsConnected false.
                bool success = result.AsyncWaitHandle.WaitOne(1000);
                IsConnected = success && client.Connected;
            }
        }
        catch
        {
            IsConnected = false;
        }
        return Task.CompletedTask;
    }
}
