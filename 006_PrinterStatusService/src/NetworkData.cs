using System;
using System.Text;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace PrinterStatusService
{
    public class NetworkData
    {
        // バイナリ受信用バッファリングサイズ and Queue length
        private const int BUFFER_SIZE = 1024;
        /// <summary>
        /// Used as the number of 100 ms connection checks in NetworkReadRawData, so the wait there
        /// lasts about one second at most.
        /// </summary>
        private const int MAX_QUEUE_LENG = 10;
        /// <summary>
        /// Socket fields that Stop closes; SendResponse sends through client and then clears it.
        /// </summary>
        Socket newSocket = null;
        Socket client = null;
        /// <summary>
        /// Index into the per-record global lists (port_list, tcp_port_list) and the record number
        /// handed to serial_port_write; Start sets it.
        /// </summary>
        int rec_no = 0;

        // キャンセル用トークン（StopやDispose時に停止させる用）
        private System.Threading.CancellationTokenSource cts;
        private Task workerTask;

        /// <summary>
        /// Defaults to UTF-8; the string helpers below decode with ASCII and do not read this
        /// property.
        /// </summary>
        private Encoding _Encoding = Encoding.UTF8;
        public Encoding Encoding
        {
            get { return _Encoding; }
            set { _Encoding = value; }
        }

        public NetworkData()
        {
        }

        // TCP送信用
        public void Start(int no)
        {
            rec_no = no;

            try
            {
                // Only a record whose port entry is the loopback address and whose TCP port is not
                // -1 gets a listener. Any other record, or an index out of range (its exception is
                // swallowed), leaves Start doing nothing.
                if (global.port_list[rec_no] == "127.0.0.1")
                {
                    if (global.tcp_port_list[rec_no] != -1)
                    {
                        if (this.cts != null) return;

                        cts = new CancellationTokenSource();
                        // The token is taken now: Stop may clear cts before the task starts.
                        CancellationToken token = cts.Token;

                        // Task.Run に非同期メソッドをそのまま渡す
                        this.workerTask = Task.Run(() => worker_cmd_async(token));
                    }
                }
            }
            catch { }
        }
        // TCP切断用
        public void Stop()
        {

            try
            {
                if (this.cts != null)
                {
                    // Cancel runs the callback the worker registered, which stops its listener and
                    // closes its connection, so a blocked accept or read ends.
                    cts.Cancel();
                    this.cts = null;
                }

                if (client != null)
                {
                    client.Close();
                }
                if (newSocket != null)
                {
                    newSocket.Close();
                }
            }
            catch { }
        }
        // デストラクタ
        ~NetworkData()
        {
            // The try/catch in Stop keeps any exception from escaping this finalizer.
            Stop();
        }
        /// <summary>
        /// Polls Available in a busy loop without sleeping, until data arrives or the elapsed time
        /// passes global.RemoteInit.Timeout milliseconds. Ticks are 100 ns, so dividing by 10000
        /// gives ms; with a Timeout of 500 it keeps polling while 500 ms or less have passed, then
        /// returns 0. The result is the count at the first non-zero check, which may be less than
        /// the sender will deliver in total.
        /// </summary>
        private int socket_read_length(Socket client)
        {

            DateTime dt1, dt2;

            long ticks1, ticks2;
            int ret = 0;

            dt1 = DateTime.Now;
            ticks1 = dt1.Ticks;
            do
            {

                if (client.Available > 0)
                {
                    ret = client.Available;
                    break;
                }
                dt2 = DateTime.Now;
                ticks2 = dt2.Ticks;

            } while ((ticks2 - ticks1) / 10000 <= global.RemoteInit.Timeout);
            // 送付データが入って来なければ抜ける
            return ret;

        }
        /// <summary>
        /// Returns 0 when nothing is buffered, so it never waits; otherwise it receives up to
        /// length bytes. Any exception, such as a length larger than the buffer, also gives 0, so 0
        /// covers no data, a closed peer and an error alike.
        /// </summary>
        private int socket_read_bytes(Socket client, ref byte[] buffer, int length)
        {
            int bytes;
            int ret = 0;

            try
            {
                if (client.Available <= 0) return 0;
                bytes = client.Receive(buffer, length, SocketFlags.None);
                if (bytes <= 0)
                {
                    return ret;
                }
                ret = bytes;
            }
            catch
            {
                ret = 0;
            }
            return ret;
        }
        private int socket_read_bytes(Socket client, ref byte[] buffer)
        {
            return socket_read_bytes(client, ref buffer, buffer.Length);
        }
        /// <summary>
        /// Reads into a buffer of 1024 bytes, so a length above that makes Receive throw and the
        /// result is "". ASCII decoding turns bytes above 0x7F into '?'.
        /// </summary>
        private string socket_read_string(Socket client, int length)
        {
            byte[] buffer = new byte[BUFFER_SIZE];
            string ret = "";
            int result = 0;

            result = socket_read_bytes(client, ref buffer, length);
            if (result > 0)
            {
                ret = Encoding.ASCII.GetString(buffer, 0, result);
            }
            return ret;

        }
        /// <summary>
        /// Same as above but asks for up to BUFFER_SIZE bytes.
        /// </summary>
        private string socket_read_string(Socket client)
        {
            byte[] buffer = new byte[BUFFER_SIZE];
            string ret = "";
            int result = 0;

            result = socket_read_bytes(client, ref buffer);
            if (result > 0)
            {
                ret = Encoding.ASCII.GetString(buffer, 0, result);
            }
            return ret;

        }
        private delegate void BeginAcceptDelegate(System.Net.Sockets.Socket listener);

        /// <summary>
        /// Synchronous form of the worker with no token: its loop has no exit, and each accept
        /// blocks the calling thread. It reads only while DataAvailable is true, so a pause from
        /// the sender ends the read loop and closes that connection.
        /// </summary>
        private void worker_cmd()
        {
            DateTime dt;

            int port = 0;

            dt = DateTime.Now;

            port = global.tcp_port_list[rec_no];

            do
            {

                // A new listener is built each pass because the old one is stopped after accept;
                // with a backlog of 0 one sender is served at a time.
                var listener = new TcpListener(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                listener.Start(0);

                // ソケットを受け取る
                TcpClient client = listener.AcceptTcpClient();

                if (client.Connected)
                {

                    listener.Stop();

                    var read = client.GetStream();

                    if (read.CanRead)
                    {
                        byte[] myReadBuffer = new byte[BUFFER_SIZE];
                        int numberOfBytesRead = 0;
                        try
                        {
                            do
                            {

                                numberOfBytesRead = read.Read(myReadBuffer, 0, myReadBuffer.Length);
                                // Both branches make the same call, so every chunk, full or
                                // partial, goes to the serial port unchanged.
                                if (numberOfBytesRead < myReadBuffer.Length)
                                {
                                    SerialData.serial_port_write(rec_no, myReadBuffer, numberOfBytesRead);
                                }
                                else
                                {
                                    SerialData.serial_port_write(rec_no, myReadBuffer, numberOfBytesRead);
                                }
                            } while (read.DataAvailable);
                        }
                        catch { }
                    }
                    //マイクライアントをクローズ
                    client.Close();
                    client = null;
                }
            } while (true);
        }
        //Task型で返し、`async`修飾子はつける
        private async Task worker_cmd_async(CancellationToken token)
        {
            DateTime dt;

            int port = 0;

            dt = DateTime.Now;

            // The port is read once, so a change to tcp_port_list takes effect only after Stop and
            // a new Start.
            port = global.tcp_port_list[rec_no];

            do
            {
                var listener = new TcpListener(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
                listener.Start(0);
                TcpClient client = null;
                // Stop ends the wait for a sender and the read of its data, and frees the port.
                CancellationTokenRegistration stop = token.Register(() => { listener.Stop(); client?.Close(); });

                // ソケットを受け取る
                try
                {
                    // If Stop runs during the accept, the callback stops the listener,
                    // AcceptTcpClient throws and the filter leaves the loop. An exception without
                    // cancellation is not caught here and ends the task as faulted.
                    client = listener.AcceptTcpClient();
                }
                catch when (token.IsCancellationRequested)
                {
                    break;
                }

                if (client.Connected)
                {
                    // Stopping the listener while connected frees the port, so other senders are
                    // refused until this connection ends.
                    listener.Stop();

                    var read = client.GetStream();
                    if (read.CanRead)
                    {
                        byte[] myReadBuffer = new byte[BUFFER_SIZE];
                        int numberOfBytesRead = 0;
                        try
                        {

                            // Cancellation is checked before each read; Stop also closes the
                            // connection, which ends a read in progress.
                            while (!token.IsCancellationRequested)
                            {
                                try
                                {
                                    numberOfBytesRead = await read.ReadAsync(myReadBuffer, 0, myReadBuffer.Length);
                                    // Zero bytes means the sender closed its side; leaving the
                                    // loop closes this connection and the outer loop opens a new
                                    // listener.
                                    if (numberOfBytesRead == 0) break;
                                    if (numberOfBytesRead < myReadBuffer.Length)
                                    {
                                        SerialData.serial_port_write(rec_no, myReadBuffer, numberOfBytesRead);
                                    }
                                    else
                                    {
                                        SerialData.serial_port_write(rec_no, myReadBuffer, numberOfBytesRead);
                                    }
                                }
                                catch (System.OperationCanceledException)
                                {
                                    // キャンセルされたら抜ける
                                    break;
                                }
                                catch
                                {
                                    break;
                                }
                            }
                        }
                        catch { }
                        myReadBuffer = null;
                    }
                    //マイクライアントをクローズ
                    client.Close();
                    client = null;
                    read = null;
                }
                client = null;
                // Disposing the registration on each pass keeps the token from holding earlier
                // listeners and clients.
                stop.Dispose();
            } while (!token.IsCancellationRequested);

        }
        /// <summary>
        /// Sends the whole array through the client field, then closes the socket whether or not
        /// the send worked, so one response goes out per connection. Does nothing while client is
        /// null.
        /// </summary>
        public void SendResponse(byte[] responseData)
        {
            if (client != null)
            {
                try
                {
                    client.Send(responseData, responseData.Length, SocketFlags.None);
                }
                catch { }
                finally
                {
                    client.Close();
                    client = null;
                }
            }
        }

        //-------------------------------------------------------------
        // ネットワークプリンタからのstatus情報受信
        //-------------------------------------------------------------
        public async Task<(bool ok, int length)> NetworkReadRawData(int rec_no, string printer_port, int port, byte[] read_data)
        {
            TcpClient tcp = null;
            NetworkStream ns = null;
            int port_number = 0;
            int ret = 0;

            if (printer_port == null || printer_port == "")
            {
                ret = 0;
                return (ok: false, length: ret);
            }
            // A port string that does not start with a digit, such as a host name, returns (false,
            // 0) before any connection is tried.
            if (printer_port[0] < '0' || printer_port[0] > '9')
            {
                ret = 0;
                return (ok: false, length: ret);
            }

            try
            {
                if (global.ether_multi_list[rec_no] && printer_port != "127.0.0.1")
                {
                    port_number = port + 1;
                }
                else
                {
                    port_number = port;
                }
                // This constructor connects before returning and throws if it cannot; the catch
                // then gives (false, 0).
                tcp = new TcpClient(printer_port, port_number);
                if (tcp == null)
                {
                    ret = 0;
                    return (ok: false, length: ret);
                }

                int i;
                // Checks Connected up to 10 times, 100 ms apart; the logged i is the number of
                // waits, and 10 means it never reported connected.
                for (i = 0; i < MAX_QUEUE_LENG; i++)
                {
                    if (tcp.Connected) break;
                    await Task.Delay(100);
                }
                FileData.DebugOut("TCP Connect delay count = " + i.ToString());

                //読み込みのタイムアウト(ミリ秒単位)		
                ns = tcp.GetStream();
                if (ns == null)
                {
                    ret = 0;
                    tcp?.Close();
                    return (ok: false, length: ret);
                }

                // With 50 ms timeouts, a printer slower than that makes ReadStreamAsync return -1.
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;
                int r = await ReadStreamAsync(ns, read_data);
                // A failed read is reported as ok with length 0, while exceptions from connecting
                // give ok false. So (true, 0) means connected but nothing read.
                if (r == -1)
                {
                    ret = 0;
                }
                else
                {
                    ret = r;
                }

            }
            catch
            {
                ret = 0;
                return (ok: false, length: ret);
            }
            finally
            {
                // Closes the stream and client on every path, including the early returns inside
                // the try.
                ns?.Close();
                tcp?.Close();
            }
            return (ok: true, length: ret);
        }
        /// <summary>
        /// Despite the Task return type, the read is synchronous and finishes before the method
        /// returns.
        /// </summary>
        public static async Task<int> ReadStreamAsync(NetworkStream ns, byte[] tmp)
        {
            try
            {
                // A single read returns whatever one receive delivers, at most tmp.Length bytes.
                // -1 marks an exception, and a read longer than ReadTimeout, which only the
                // synchronous read keeps.
                int n = ns.Read(tmp, 0, tmp.Length);
                return n > 0 ? n : 0;  // 接続中にデータがなければ 0
            }
            catch
            {
                return -1;                 // 枯渇 / リセット
            }
        }
        // 受信データを格納するバッファを内包させたクラスを作成
        public class SocketBuffer
        {
            /// <summary>
            /// Pairs a socket with its own BUFFER_SIZE receive buffer.
            /// </summary>
            public Socket Connection;
            public byte[] Buffer = new byte[BUFFER_SIZE];
        }
    }


}
