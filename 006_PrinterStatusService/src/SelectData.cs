/*
 * Routes printer I/O by the kind of port each record uses, and serves local control commands over
 * TCP. SelectData reads global.port_list[rec_no]. A port name starting with a digit is handled as
 * a network (TCP/IP) port, and anything else goes through DllWrapper or PrinterData, so raw reads,
 * cancels, online checks and sends all branch on that first character. It also creates inbound
 * firewall block rules for network ports, starts or stops the print spooler, and keeps a
 * lock-guarded 4-byte row per printer. ServerData runs a loopback listener whose clients send
 * length-prefixed commands that read or change the same global tables.
 */
using System;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;

namespace PrinterStatusService
{
    public static class SelectData
    {
        /// <summary>
        /// Eight rows of four bytes, indexed by rec_no, so rec_no must be 0 to 7;
        /// get_background_info and set_background_info copy a whole row under rwLock.
        /// </summary>
        public static byte[,] background_info = new byte[8, 4];
        public static bool _bSending = false;
        public static bool _bOnline = false;

        /// <summary>
        /// Bit in the printer's Attributes that CheckPrinterOnline tests; when it is set, the
        /// printer is marked to work offline.
        /// </summary>
        public const int PRINTER_ATTRIBUTE_WORK_OFFLINE = 0x00000400;
        
        /// <summary>
        /// Lets several readers of background_info run together while a writer gets exclusive
        /// access; being static, one lock guards all eight rows.
        /// </summary>
        static private ReaderWriterLockSlim rwLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Returns true whenever DllWrapper.InitRawData returns without throwing; an exception
        /// reaches the caller.
        /// </summary>
        public static bool InitRawData()
        {
            DllWrapper.InitRawData();
            return true;
        }

        public static bool ClearRawData()
        {
            DllWrapper.ClearRawData();
            return true;
        }

        /// <summary>
        /// Fills read_data from the printer and returns (success, bytes read). A network port is
        /// read over TCP through NetworkData, using the port number that GetPortNumber finds in
        /// WMI; any other port is read through DllWrapper into unmanaged memory. Any exception
        /// gives (false, 0); this includes an out-of-range rec_no and an empty port name whose
        /// first character cannot be indexed.
        /// </summary>
        public static async Task<(bool,int)> ReadRawData(int rec_no, string szPrinterName, byte[] read_data)
        {
            int read_length = read_data.Length;
            bool result = false;
            System.IntPtr hpc;
            int get_cnt = 0;
            NetworkData tmpNd = new NetworkData();

            try
            {
                string port = global.port_list[rec_no];
                // A leading digit marks a network port named by its address; ReadCancel,
                // CheckPrinterOnline, SendBytesToPrinter and PortBlockEnable use the same test.
                if (port[0] >= '0' && port[0] <= '9')
                {
                    int port_no = GetPortNumber(port);
                    if (port_no != -1)
                    {
                         (result, get_cnt) = await tmpNd.NetworkReadRawData(rec_no, port, port_no, read_data);
                    }
                    else
                    {
                        // WMI gave no port number, so nothing is read and result stays false.
                        get_cnt = 0;
                    }
                }
                else
                {
                    // The unmanaged block is exactly as large as read_data, so the later copy back
                    // cannot run past the managed array.
                    hpc = Marshal.AllocHGlobal(read_length);
                    try
                    {
                        // read_length goes in as the buffer capacity, and its value after the call
                        // is used as the byte count. For example, a 256-byte read_data whose call
                        // leaves read_length at 12 copies 12 bytes and returns (result, 12).
                        result = DllWrapper.ReadRawData(szPrinterName,hpc,ref read_length);
                        get_cnt = read_length;
                        Marshal.Copy(hpc, read_data, 0, read_length);
                    }
                    finally
                    {
                        // Freed in finally, so the unmanaged block is released even when the DLL
                        // call or the copy throws.
                        Marshal.FreeHGlobal(hpc);
                    }
                }
            }
            catch
            {
                get_cnt = 0;
                return (false, get_cnt);
            }
            return (result,get_cnt);
        }

        /// <summary>
        /// Cancels a pending raw read only for non-network ports, which here includes a null or
        /// empty port name; for a network port nothing is called and false is returned.
        /// </summary>
        public static bool ReadCancel(int rec_no, string prtname)
        {
            bool ret = false;
            string port = global.port_list[rec_no];
            if (string.IsNullOrEmpty(port) || port[0] < '0' || port[0] > '9')
            {
                ret = DllWrapper.ReadCancel(prtname);
            }
            return ret;
        }

        // プリンタのポート番号を取得する
        public static int GetPortNumber(string ipaddress)
        {
            int ret = -1;
            try
            {
                // Escapes backslashes and single quotes so the name can sit inside the quoted WQL
                // literal; for example, a\b'c becomes a\\b\'c. A null name is searched as an empty
                // string.
                string portName = (ipaddress ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
                using (ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("SELECT * FROM Win32_TCPIPPrinterPort WHERE Name = '" + portName + "'"))
                using (ManagementObjectCollection ports = searcher.Get())
                {
                    // Only the first matching Win32_TCPIPPrinterPort is used. With no match the
                    // result stays -1, and a PortNumber that cannot be parsed is caught and also
                    // gives -1.
                    foreach (ManagementObject printer in ports)
                    {
                        ret = int.Parse(printer["PortNumber"].ToString());
                        break;
                    }
                }
            }
            catch
            {
                ret = -1;
            }
            return ret;
        }

        /// <summary>
        /// Returns true at once for network ports without asking the printer. For other ports it
        /// reads the printer's attributes through PrinterData and is true only when the
        /// work-offline bit is clear.
        /// </summary>
        public static bool CheckPrinterOnline(int rec_no, string printer)
        {
            bool onlineFlag = false;

            string port = global.port_list[rec_no];
            if (!string.IsNullOrEmpty(port) && port[0] >= '0' && port[0] <= '9' )
            {
                 onlineFlag = true;
            }
            else
            {
                try
                {
                    // プリンタオフライン状態を確認する
                    if ((PrinterData.GetPrinterInfo(printer).Attributes & PRINTER_ATTRIBUTE_WORK_OFFLINE) == 0)
                    {
                        // プリンタオンライン状態
                        onlineFlag = true;
                    }
                    else
                    {
                        // プリンタオフライン状態
                        onlineFlag = false;
                    }
                }
                catch
                {
                    // スプール機能が停止している可能性があるので、中止
                    onlineFlag = false;
                }
            }

            return onlineFlag;
        }

        /// <summary>
        /// Sends dwCount bytes of pBytes to the printer and returns true only if every step
        /// succeeds. The port is taken from PrinterData.GetPortName, while CheckPrinterOnline still
        /// decides from global.port_list[rec_no]. Network ports go straight from the online check
        /// to the send; other ports must also pass PrinterData.CheckPrinterJob first. Any
        /// exception, for example from an empty port name, returns false.
        /// </summary>
        public static bool SendBytesToPrinter(int rec_no, string szPrinterName, Byte[] pBytes, int dwCount)
        {
            bool netFlag = false;

            try
            {
                string port = PrinterData.GetPortName(szPrinterName);
                if (port[0] >= '0' && port[0] <= '9')
                {
                    netFlag = CheckPrinterOnline(rec_no, szPrinterName);
                    if (netFlag == true)
                    {
                         netFlag = PrinterData.SendBytesToPrinter(szPrinterName, pBytes, dwCount);
                    }
                }
                else
                {
                    netFlag = CheckPrinterOnline(rec_no, szPrinterName);
                    if (netFlag == true)
                    {
                        // プリンタステータス確認
                        netFlag = PrinterData.CheckPrinterJob(szPrinterName);
                        if (netFlag == true)
                        {
                            // 送信
                            netFlag = PrinterData.SendBytesToPrinter(szPrinterName, pBytes, dwCount);
                        }
                    }
                }
            }
            catch
            {
                netFlag = false;
            }

            return netFlag;
        }

        public static void PortBlockEnable( int rec_no, string printer)
        {
            // Cleared first, so every early return below leaves no rule name recorded for this
            // record.
            global.RuleName[rec_no] = "";

            // プリンタのプロパティを確認して、ネットワークのポートの場合のみ実行する。
            string port = global.port_list[rec_no];
            // Only network ports get a firewall rule; a null, empty or non-digit port name is
            // logged and skipped.
            if ( port == null  || port == "")
            {
                FileData.DebugOut("PortBlockEnable ---- NG2");
                return;
            }

            if (port[0] < '0' || port[0] > '9')
            {
                FileData.DebugOut("PortBlockEnable ---- NG3 printer_port = [" + port + "]");
                return;
            }

            int portNo = SelectData.GetPortNumber(port);
            FileData.DebugOut("PortBlockEnable ---- portno = " + portNo.ToString());
            // -1 means WMI has no TCP/IP port of that name or its number could not be read, so no
            // rule is created.
            if (portNo == -1)
            {
                return;
            }
            // The port name becomes the rule's remote address and the WMI port number becomes its
            // local port.
            PortBlockEnable(rec_no, port, portNo);
            FileData.DebugOut("PortBlockEnable ---- LAST2");
        }

        /// <summary>
        /// Creates or replaces an enabled inbound TCP block rule named PssRule followed by rec_no
        /// (for example PssRule3 for record 3) through the firewall's COM policy objects. The name
        /// is stored in global.RuleName before the rule is built, so it stays set even when a later
        /// step fails and returns early.
        /// </summary>
        public static void PortBlockEnable( int rec_no, string printer_port, int port)
        {
            Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule", false));

            NetFwTypeLib.INetFwPolicy2 policy = (NetFwTypeLib.INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2", false));
            NetFwTypeLib.INetFwRules rules = policy.Rules;

            FileData.DebugOut("PortBlockEnable2 ---- 1");

            FileData.DebugOut("PortBlockEnable2 ---- 2");
            string ruleName = "PssRule" + rec_no.ToString();
            global.RuleName[rec_no] = ruleName;
            NetFwTypeLib.INetFwRule ruleOut = (NetFwTypeLib.INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule"));
            FileData.DebugOut("PortBlockEnable2 ---- 3");
            ruleOut.Name = ruleName;
            FileData.DebugOut("PortBlockEnable2 ---- 3.1");
            ruleOut.Action = NetFwTypeLib.NET_FW_ACTION_.NET_FW_ACTION_BLOCK;
            FileData.DebugOut("PortBlockEnable2 ---- 3.2");
            try
            {
                // If setting the direction throws, the error is logged and the rule is never
                // added.
                ruleOut.Direction = NetFwTypeLib.NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
            }
            catch (System.Exception e)
            {
                FileData.DebugOut("PortBlockEnable2 3 Exception message = " + e.Message);
                return;
            }

            FileData.DebugOut("PortBlockEnable2 ---- 3.3");
            // 6 is the IP protocol number for TCP.
            ruleOut.Protocol = 6;
            FileData.DebugOut("PortBlockEnable2 ---- 3.5");
            // The port name string is used unchanged as the rule's remote address list.
            ruleOut.RemoteAddresses = printer_port;
            ruleOut.LocalPorts = port.ToString();

            ruleOut.Enabled = true;
            FileData.DebugOut("PortBlockEnable2 ---- 4");
            try
            {
                // Removing by name before adding makes repeated calls replace a rule of the same
                // name instead of adding a second one; any COM error here is logged and the method
                // returns.
                rules.Remove(ruleOut.Name);
                rules.Add(ruleOut);
            }
            catch (System.Exception e)
            {
                FileData.DebugOut("PortBlockEnable2 Exception message = " + e.Message);
                return;
            }

            FileData.DebugOut("PortBlockEnable2 ---- LAST");
        }

        /// <summary>
        /// Starts the Windows print spooler service when enable is true and it is stopped, and
        /// stops it when enable is false and it is in any other state. WaitForStatus is called
        /// without a timeout, so the call blocks until Running or Stopped is reached. Errors, such
        /// as lacking rights to control the service, are logged and not rethrown, and the
        /// controller is disposed in finally either way.
        /// </summary>
        public static void SpoolerControl(bool enable)
        {
            string serviceName = "Spooler";
            FileData.DebugOut("SpoolerControl ---- 1");
            ServiceController ctrl = new ServiceController(serviceName);
            FileData.DebugOut("SpoolerControl ---- 2");

            try
            {
                if (enable == true)
                {
                    if (ctrl.Status == ServiceControllerStatus.Stopped)
                    {
                        FileData.DebugOut("SpoolerControl ---- 3");
                        // サービスが停止中の場合、
                        // サービスを開始する
                        ctrl.Start();
                        ctrl.WaitForStatus(ServiceControllerStatus.Running);
                    }
                }
                else
                {
                    if (ctrl.Status != ServiceControllerStatus.Stopped)
                    {
                        FileData.DebugOut("SpoolerControl ---- 4");
                        // サービスが開始中の場合、
                        // サービスを停止する
                        ctrl.Stop();
                        ctrl.WaitForStatus(ServiceControllerStatus.Stopped);
                    }
                }
            }
            catch (Exception ex)
            {
                FileData.DebugOut("SpoolerControl ---- 5 ex = " + ex.Message);
                return;
            }
            finally
            {
                ctrl.Dispose();
            }
        }

        /// <summary>
        /// Copies the four bytes of row rec_no into data[0..3] under the shared read lock; data
        /// needs at least four elements. An out-of-range rec_no throws from the indexer, and
        /// finally still releases the lock. It returns true whenever it returns normally.
        /// </summary>
        public static bool get_background_info(int rec_no, ref byte[] data)
        {
            try
            {
                rwLock.EnterReadLock();
                for (int i = 0; i < 4; i++)
                {
                    data[i] = background_info[rec_no, i];
                }
                FileData.DebugOut("get_background_info data = " + data[0].ToString("x2") + data[1].ToString("x2") + data[2].ToString("x2") + data[3].ToString("x2"));
            }
            finally
            {
                // Checking IsReadLockHeld keeps finally from exiting a lock that EnterReadLock
                // never granted.
                if (rwLock.IsReadLockHeld)
                {
                    rwLock.ExitReadLock();
                }
            }
            return true;
        }
        /// <summary>
        /// Writes data[0..3] into row rec_no under the exclusive write lock, so a reader never sees
        /// a row half updated; rec_no and data have the same bounds as in get_background_info.
        /// </summary>
        public static bool set_background_info(int rec_no, byte[] data)
        {
            try
            {
                rwLock.EnterWriteLock();
                for (int i = 0; i < 4; i++)
                {
                    background_info[rec_no, i] = data[i];
                }
                FileData.DebugOut("set_background_info data = " + data[0].ToString("x2") + data[1].ToString("x2") + data[2].ToString("x2") + data[3].ToString("x2"));
            }
            finally
            {
                if (rwLock.IsWriteLockHeld)
                {
                    rwLock.ExitWriteLock();
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Owns the command server. Start launches worker_cmd on its own thread, worker_cmd accepts
    /// loopback clients and hands each one to HandleClient, and Stop closes the listener to end
    /// that loop.
    /// </summary>
    public class ServerData
    {
        private delegate void BeginAcceptDelegate(Socket listener);

        private const int BUFFER_SIZE = 128;
        private const int MAX_QUEUE_LENG = 10; //接続要求の最大数
        private System.Threading.Thread thread; //スレッド
        private TcpListener cmd_listener; //待ち受け
        /// <summary>
        /// Static, so every ServerData instance shares it; Start sets it before the worker thread
        /// builds its listener from it.
        /// </summary>
        private static int server_port; //サーバーのポート番号

        public class SocketBuffer
        {
            public System.Net.Sockets.Socket Connection;
            public byte[] Buffer = new byte[1000];
        }
        public System.Text.Encoding Encoding
        {
            get { return _Encoding; }
            set { _Encoding = value; }
        }
        private System.Text.Encoding _Encoding = System.Text.Encoding.UTF8;
        public ServerData() { }
        //開始
        public void Start(int type, int port)
        {
            // Stored even when port is 0; a port of 0 means no server is started.
            server_port = port;

            if (port == 0)
            {
                return;
            }
            try
            {
                // Only type 0 starts the command worker; any other value starts nothing.
                if (type == 0)
                {
                    thread = new System.Threading.Thread(new System.Threading.ThreadStart(worker_cmd));
                    thread.Start();
                }
            }
            catch
            {

            }
        }

        //停止
        public void Stop()
        {
            // Stop also runs from the finalizer; any exception, for example when Start never
            // created a listener, is swallowed.
            try
            {
                // Stopping the listener ends worker_cmd's wait for a client and frees the port.
                cmd_listener.Stop();
                if (thread.IsAlive)
                    thread.Abort();
            }
            catch
            {

            }
        }

        //デストラクタ
        ~ServerData()
        {
            //コネクションを切る
            this.Stop();
        }

        //Worker内でのコールバック
   
        private async void worker_cmd()
        {
            // The commands carry no authentication: only programs on this computer (the menu and
            // the SDK) may connect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, server_port);
            // Kept in a field so Stop, running on another thread, can close this same listener.
            cmd_listener = listener;
            listener.Start();
            FileData.DebugOut("Server started. Waiting for client...");

            while (true)
            {
                FileData.DebugOut("Client connected.");
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch
                {
                    // Stop closed the listener.
                    return;
                }

                // Each client runs on the thread pool without being awaited, so several clients
                // can be served at once and the loop returns to accepting straight away.
                _ = Task.Run(() => HandleClient(client));
                FileData.DebugOut("Client disconnected. Waiting for next client...");
            }
        }

        /// <summary>
        /// Serves one client until it disconnects, a read fails, or it sends Enable. Each request
        /// is a length byte that counts itself, followed by that many bytes minus one; packet[0] is
        /// the command and packet[1] the record number, read from a byte. Replies are either a
        /// three-byte RES_OK or RES_NG, or a length byte followed by UTF-16 text. Any exception is
        /// logged, and the using blocks close the connection.
        /// </summary>
        private static async Task HandleClient(TcpClient client)
        {
            byte[] RES_OK = { 0x4F, 0x4B, 0 };    //OK
            byte[] RES_NG = { 0x4E, 0x47, 0 };  //NG
            // Both buffers hold 128 bytes; buffer is reused for the length byte, for reply length
            // bytes and for uploaded file data.
            byte[] buffer = new byte[BUFFER_SIZE];
            byte[] packet = new byte[BUFFER_SIZE];

            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    while (true)
                    {
                        int bytesRead = await stream.ReadAsync(buffer, 0, 1);
                        int length = bytesRead;

                        FileData.DebugOut("command get length = " + length.ToString());
                        // 接続が切れていると0になる
                        if (length == 0)
                        {
                            
                            break;
                        }

                        // The length byte includes itself; for example, a first byte of 8 means
                        // seven more bytes, packet[0] to packet[6], as a file upload needs.
                        length = buffer[0] - 1;

                        // A packet can arrive in more than one segment: read until it is whole or
                        // the client closes.
                        bytesRead = 0;
                        int got;
                        do
                        {
                            // A single ReadAsync may return fewer bytes than asked; bytesRead
                            // keeps adding until length bytes are in packet or a read returns 0.
                            got = await stream.ReadAsync(packet, bytesRead, length - bytesRead);
                            bytesRead += got;
                        } while (got > 0 && bytesRead < length);
                        // A packet cut short by the client closing is ignored; the next read then
                        // returns 0 and ends the loop.
                        if (bytesRead == length)
                        {
                            FileData.DebugOut("packet[0] = " + packet[0].ToString());
                            FileData.DebugOut("bytesRead = " + bytesRead.ToString());
                            int proc_no = -1;
                            // プリンターのアップデートコマンド
                            if (packet[0] == (int)Common.Proc.Update)
                            {
                                FileData.DebugOut("PSS FW UPDATE");
                                proc_no = packet[1];

                                if (proc_no > -1)
                                {
                                    // On success the uploaded work file for that record is deleted
                                    // and OK is sent; on failure the file is kept and NG is sent.
                                    if (PrinterData.FwUpdate(proc_no, global.printer_list[proc_no], global.current_fw_type[proc_no], global.current_fw_update_cmd[proc_no], global.WORK_FILE_NAME[proc_no]))
                                    {
                                        await stream.WriteAsync(RES_OK, 0, RES_OK.Length);
                                        System.IO.File.Delete(global.WORK_FILE_NAME[proc_no]); // ファイルを削除
                                    }
                                    else
                                    {
                                        await stream.WriteAsync(RES_NG, 0, RES_NG.Length);
                                    }
                                }
                                else
                                {
                                    await stream.WriteAsync(RES_NG, 0, RES_NG.Length);
                                }
                            }
                            // プリンター一覧取得コマンド
                            else if (packet[0] == (int)Common.Proc.PrnList)
                            {
                                FileData.DebugOut("PSS PRN LIST GET");
                                //  登録されているプリンター配列に回す
                                for (int i = 0; i < global.regist_num; i++)
                                {
                                    byte[] printerBytes;
                                        printerBytes = System.Text.Encoding.Unicode.GetBytes(global.printer_list[i]);
                                    
                                    buffer[0] = (byte)printerBytes.Length;
                                    await stream.WriteAsync(buffer, 0, 1);
                                    await stream.WriteAsync(printerBytes, 0, printerBytes.Length);
                                }
                                //  終了通知
                                buffer[0] = 0;
                                await stream.WriteAsync(buffer, 0, 1);
                            }
                            // 状態取得コマンド
                            else if (packet[0] == (int)Common.Proc.Sts)
                            {
                                FileData.DebugOut("PSS STATUS GET");
                                proc_no = packet[1];
                                if (proc_no > -1)
                                {
                                    // プリンターからステータスを取得するコマンド
                                    string status_str = global.current_status[proc_no];
                                    // An empty or null status is replaced by
                                    // global.STATUS_STR_NORMAL before sending.
                                    if (status_str == "" || status_str == null)
                                    {
                                        status_str = global.STATUS_STR_NORMAL;
                                    }
                                    byte[] printerBytes;
                                    printerBytes = System.Text.Encoding.Unicode.GetBytes(status_str);

                                    // The length byte counts UTF-16 bytes, which is twice the
                                    // character count for most text, not characters.
                                    buffer[0] = (byte)printerBytes.Length;
                                    await stream.WriteAsync(buffer, 0, 1);
                                    await stream.WriteAsync(printerBytes, 0, printerBytes.Length);
                                }
                            }
                            // ファイル転送要求コマンド
                            else if (packet[0] == (int)Common.Proc.FileSnd)
                            {
                                FileData.DebugOut("PSS FILE UPLOAD");
                                int sz = 0;

                                proc_no = packet[1];
                                // The file size is big-endian in packet[3] to packet[6]; for
                                // example, bytes 00 00 01 2C give 300. packet[2] is not read.
                                sz = (packet[3] << 24) | (packet[4] << 16) | (packet[5] << 8) | packet[6];

                                if (proc_no == -1)
                                {
                                    await stream.WriteAsync(RES_NG, 0, RES_NG.Length);
                                }
                                else
                                {
                                    using System.IO.FileStream fs = new System.IO.FileStream(global.WORK_FILE_NAME[proc_no], System.IO.FileMode.Create, System.IO.FileAccess.Write);
                                    // Each pass reads at most 128 bytes, so 300 bytes arrive as
                                    // 128, 128 and 44. A size of 0 asks for zero bytes, gets 0
                                    // back and stops, and an early close by the client keeps
                                    // whatever part of the file was written.
                                    do
                                    {
                                        // Only the announced size is file data; the bytes after it
                                        // are the next command.
                                        bytesRead = await stream.ReadAsync(buffer, 0, Math.Min(buffer.Length, sz));
                                        if (bytesRead == 0)
                                        {
                                            break;
                                        }
                                        fs.Write(buffer, 0, bytesRead);
                                        sz = sz - bytesRead;
                                    } while (sz > 0);
                                    fs.Close();
                                    await stream.WriteAsync(RES_OK, 0, RES_OK.Length);
                                }
                            }
                            // 対象のプリンターのバージョンを取得するコマンド
                            else if (packet[0] == (int)Common.Proc.VersionGet)
                            {
                                FileData.DebugOut("PSS COMMAND VERSION GET");
                                proc_no = packet[1];
                                FileData.DebugOut("proc_no = " + proc_no.ToString());

                                if ( proc_no > -1)
                                {
                                    // Sends the stored version text for the record as a length
                                    // byte and UTF-16 bytes; no OK or NG follows.
                                    string version_str = global.current_version_str[proc_no];
                                    FileData.DebugOut("version_str = " + version_str);

                                    byte[] printerBytes;
                                        printerBytes = System.Text.Encoding.Unicode.GetBytes(version_str);
                                   
                                    buffer[0] = (byte)printerBytes.Length;
                                    FileData.DebugOut("res_data.Length = " + printerBytes.Length.ToString());
                                    await stream.WriteAsync(buffer, 0, 1);
                                    await stream.WriteAsync(printerBytes, 0, printerBytes.Length);
                                }
                            }
                            // 対象のプリンターが常時オンラインなのか確認するコマンド
                            else if (packet[0] == (int)Common.Proc.OnlineGet)
                            {
                                FileData.DebugOut("PSS COMMAND ONLINE GET");
                                proc_no = packet[1];

                                if (proc_no > -1)
                                {

                                    string online_data_str;
                                    // The reply is the UTF-16 text TRUE or FALSE, so 8 or 10 bytes
                                    // follow the length byte.
                                    if ( global.online_list[proc_no] == true)
                                    {
                                        online_data_str = "TRUE";
                                    }
                                    else
                                    {
                                        online_data_str = "FALSE";
                                    }
                                    byte[] printerBytes;
                                        printerBytes = System.Text.Encoding.Unicode.GetBytes(online_data_str);

                                    buffer[0] = (byte)printerBytes.Length;
                                    await stream.WriteAsync(buffer, 0, 1);
                                    await stream.WriteAsync(printerBytes, 0, printerBytes.Length);
                                }
                            }
                            // 再起動コマンド
                            else if (packet[0] == (int)Common.Proc.Restart)
                            {
                                FileData.DebugOut("PSS COMMAND RESTAR");
                                proc_no = packet[1];

                                if (proc_no > -1)
                                {
                                    string cmdFilePath = @"C:\VelnerixDriver\PssRestart";
                                    string arguments = "";

                                    try
                                    {
                                        // Launches the restart program with no arguments and sends
                                        // OK once it has started, without waiting for it to
                                        // finish; NG is sent if launching throws.
                                        System.Diagnostics.Process.Start(cmdFilePath, arguments);
                                        await stream.WriteAsync(RES_OK, 0, RES_OK.Length);
                                    }
                                    catch (Exception ex)
                                    {
                                        await stream.WriteAsync(RES_NG, 0, RES_NG.Length);
                                    }
                                }
                            }
                            else if (packet[0] == (int)Common.Proc.Enable)
                            {
                                // Sends OK before setting global.process_flg, then resets all
                                // eight printer slots through PrinterData.ResetLM, waiting 100 ms
                                // after each, so at least 800 ms pass. It then returns, which
                                // closes this client's connection.
                                FileData.DebugOut("PSS COMMAND ENABLE");
                                await stream.WriteAsync(RES_OK, 0, RES_OK.Length);
                                FileData.DebugOut("process_flg = true-1");
                                global.process_flg = true;
                                for (int i = 0; i < 8; i++)
                                {
                                    //プリンターのリセット
                                    await PrinterData.ResetLM(i, global.printer_list[i], global.type_list[i]);
                                    //少し待つ
                                    await Task.Delay(100);
                                }

                                return;

                            }
                            else if (packet[0] == (int)Common.Proc.Disable)
                            {
                                // Disable only clears global.process_flg after sending OK; the
                                // connection stays open for more commands.
                                FileData.DebugOut("PSS COMMAND DISABLE");
                                await stream.WriteAsync(RES_OK, 0, RES_OK.Length);
                                FileData.DebugOut("process_flg = false-2");
                                global.process_flg = false;
                            }
                            else
                            {
                                // An unknown command gets no reply, and the loop waits for the
                                // next packet.
                                FileData.DebugOut("PSS COMMAND ERROR");
                                proc_no = -1;


                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                FileData.DebugOut("Error: " + ex.Message);
            }
            
        }
    }
}
