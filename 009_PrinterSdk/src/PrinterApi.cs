/*
 * Gives a host program static calls that control a printer: raw byte sends, label and logo
 * commands, bitmap and preview calls, a status query through OpenPrinter/GetPrinter, label-mode
 * switches over a local TCP socket, and reads and writes of a per-printer settings file. Most
 * calls hand the work to PrintData, ImageData or DllWrapper. Each call is wrapped in optional
 * tracing, which DebugStart turns on and DebugEnd turns off. A settings update reads the whole
 * file into shared static buffers, patches one part and then rewrites the whole file. The socket
 * calls first load a separate remote settings file that supplies the port and timeout.
 */
using System;
using System.IO;
using System.Drawing;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace PrinterSdk
{
    /// <summary>
    /// Every member is static and the class holds process-wide state (the trace file name and the
    /// settings buffers), so all callers in one process share one trace setting and one set of
    /// buffers.
    /// </summary>
    public class PrinterApi
    {
        /// <summary>
        /// Registry subkey paths and a value name. The first path goes through WOW6432Node, the
        /// view Windows gives 32-bit software on 64-bit systems; the second is the plain path.
        /// </summary>
        public const string REG_LOCATE64 = @"software\WOW6432Node\PeldaVel\VelnerixUtilityPrinterDriver";
        public const string REG_LOCATE32 = @"software\PeldaVel\VelnerixUtilityPrinterDriver";
        public const string REG_KEY = "INSTALL_DIR";

        /// <summary>
        /// Trace switch for every method here: while it equals "" nothing is logged, and any other
        /// value is passed to FileData.LogFileWrite as the log file. DebugStart sets it and
        /// DebugEnd clears it.
        /// </summary>
        private static string DebugLogFileName = "";

        /// <summary>
        /// Static buffers shared by the read-modify-write in SetDriverFormat and SetMacroData; the
        /// two run one at a time, so concurrent calls cannot mix up their data.
        /// </summary>
        private static UpdDriverFormat upd_api_df;
        /// <summary>
        /// Macro value buffers, one for each func code of GetMacroData and SetMacroData: ds for 0,
        /// de for 1, js for 2, je for 3. Each holds 16 values. A larger count makes GetMacroData
        /// fail with false and makes SetMacroData throw.
        /// </summary>
        private static int[] upd_api_js_data = new int[16];
        private static int[] upd_api_je_data = new int[16];
        private static int[] upd_api_ds_data = new int[16];
        private static int[] upd_api_de_data = new int[16];
        /// <summary>
        /// Number of valid entries in the matching buffer. SetAllData writes exactly this many
        /// values on each macro line, whatever else the array holds.
        /// </summary>
        private static int upd_api_js_num = 0;
        private static int upd_api_je_num = 0;
        private static int upd_api_ds_num = 0;
        private static int upd_api_de_num = 0;

        //----------------------------------------------------------------
        // バージョン取得
        //----------------------------------------------------------------
        public static int GetApiVersion()
        {
            int version = 0;

            // The version is a fixed number; nothing is asked of the driver or the device.
            version = 211;
            
            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetApiVersion");
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + version.ToString());
            }

            return version;
        }

        //----------------------------------------------------------------
        // RAWデータの送信
        //----------------------------------------------------------------
        public static bool WriteRawData(string printer, byte[] pBytes, int dwCount)
        {
            bool ret = true;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : WriteRawData");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
                // Indexing pBytes[0] makes an empty or null array throw here, but only while
                // tracing is on. With tracing off, the array goes straight to SendBytesToPrinter.
                FileData.LogFileWrite(DebugLogFileName, "    pBytes[0] = 0x" + pBytes[0].ToString("x2"));
                FileData.LogFileWrite(DebugLogFileName, "    dwCount = " + dwCount.ToString());
            }

            // dwCount is passed through as given, so it decides how many bytes are sent; it is not
            // compared with pBytes.Length here.
            ret = PrintData.SendBytesToPrinter(printer, pBytes, dwCount);

            if (DebugLogFileName != "")
            {
                string return_str;
                
                // The result is traced as the text true or false, the same pattern every method in
                // this class follows before it returns.
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // プリンタの状態取得
        //----------------------------------------------------------------
        public static bool GetPrinterStatus(string printer, ref int status)
        {
            IntPtr hPrinter;
            IntPtr pPrinterData = IntPtr.Zero;

            // The requested rights include administer as well as use. A caller without them gets
            // an OpenPrinter failure, and the method returns false.
            DllWrapper.PRINTER_DEFAULTS defaults = new DllWrapper.PRINTER_DEFAULTS();
            defaults.pDatatype = (IntPtr)0;
            defaults.pDevMode = (IntPtr)0;
            /* STANDARD_RIGHTS_REQUIRED | PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE */
            defaults.DesiredAccess = (0x000F0000 | 0x00000004 | 0x00000008);

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetPrinterStatus");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // On this failure hPrinter was never opened, so the method returns before the try
            // whose finally closes the handle. status is left as the caller passed it.
            if (false == DllWrapper.OpenPrinter(printer, out hPrinter, ref defaults))
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                    
                    return_str = "false";

                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return false;
            }

            // Kept at zero until AllocHGlobal runs, so an exception before the allocation makes
            // the finally free nothing; FreeHGlobal on IntPtr.Zero does nothing.
            pPrinterData = IntPtr.Zero;
            try
            {
                int cbNeeded;

                // The first level-2 GetPrinter call passes no buffer and only asks for the needed
                // size in cbNeeded. Its false return is expected and ignored.
                DllWrapper.GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out cbNeeded);
                // A size of zero or less means the query gave nothing usable. The exception thrown
                // here is caught below and becomes a false return.
                if (0 >= cbNeeded)
                {
                    throw new Exception("失敗しました。");
                }

                pPrinterData = Marshal.AllocHGlobal(cbNeeded);

                int cbNeeded2;
                // The second call fills a buffer of exactly cbNeeded bytes. Returning from inside
                // the try still runs the finally, which closes the handle and frees the buffer.
                if (false == DllWrapper.GetPrinter(hPrinter, 2, pPrinterData, cbNeeded, out cbNeeded2))
                {
                    if (DebugLogFileName != "")
                    {
                        string return_str;
                    
                        return_str = "false";

                        FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                    }
                    return false;
                }
                // Marshals the level-2 block into PRINTER_INFO_2 so that Attributes and Status can
                // be tested as plain fields.
                DllWrapper.PRINTER_INFO_2 pi = (DllWrapper.PRINTER_INFO_2)Marshal.PtrToStructure(pPrinterData, typeof(DllWrapper.PRINTER_INFO_2));

                // The work-offline attribute takes precedence over everything else: status becomes
                // 0x8000 and no Status bits are examined.
                if ((pi.Attributes & (uint)DllWrapper.PrinterAttribute.PRINTER_ATTRIBUTE_WORK_OFFLINE) == (uint)DllWrapper.PrinterAttribute.PRINTER_ATTRIBUTE_WORK_OFFLINE)
                {
                    status = 0x8000;
                }
                else
                {
                    // When PrintData.ChkPss() returns false, the spooler Status is not decoded and
                    // status is set to 0x00010000.
                    if (PrintData.ChkPss() == true)
                    {
                        uint ps_status;

                        ps_status = pi.Status;
                        // status is built up from zero, so none of the caller's bits survive, and
                        // each spooler flag adds one result bit. For example, a Status with
                        // DOOR_OPEN and PAPER_OUT gives 0x00000003, and one with PAPERJAM and
                        // PRINTING gives 0x00000060.
                        status = 0;
                        if ((ps_status & (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_DOOR_OPEN) == (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_DOOR_OPEN)
                        {
                            status |= (0x00000001); 	/* 上蓋開 */
                        }
                        if ((ps_status & (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_PAPER_OUT) == (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_PAPER_OUT)
                        {
                            status |= (0x00000002);	/* 用紙切れ */
                        }
                        if ((ps_status & (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_PAPER_PROBLEM) == (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_PAPER_PROBLEM)
                        {
                            status |= (0x00000004);	/* カットエラー */
                        }
                        if ((ps_status & (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_OUTPUT_BIN_FULL) == (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_OUTPUT_BIN_FULL)
                        {
                            status |= (0x00000008);	/* 用紙詰り */
                        }
                        if ((ps_status & (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_USER_INTERVENTION) == (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_USER_INTERVENTION)
                        {
                            status |= (0x00000010);	/* ジャーナルロール残少 */
                        }
                        if ((ps_status & (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_PAPERJAM) == (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_PAPERJAM)	/* パワーエラー */
                        {
                            status |= (0x00000020);
                        }
                        if ((ps_status & (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_PRINTING) == (uint)DllWrapper.PrinterStatus.PRINTER_STATUS_PRINTING)
                        {
                            status |= (0x00000040);	/* ヘッド温度エラー */
                        }
                    }
                    else
                    {
                        status = 0x00010000;
                    }
                }

                if (DebugLogFileName != "")
                {
                    string return_str;

                    return_str = "true";

                    FileData.LogFileWrite(DebugLogFileName, "    status = 0x" + status.ToString("x8"));
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }

                // On this path status has been fully overwritten by one of the three cases above.
                return true;
            }
            catch
            {
                if (DebugLogFileName != "")
                {
                    string return_str;

                    return_str = "false";

                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return false;
            }
            finally
            {
                // Runs on every way out of the try, including the early false return and the
                // caught exception, so the handle and the buffer are released exactly once.
                DllWrapper.ClosePrinter(hPrinter);
                Marshal.FreeHGlobal(pPrinterData);
            }
        }

        //----------------------------------------------------------------
        // ラベル印字モードの有効
        //----------------------------------------------------------------
        public static bool EnableLM(string printer)
        {
            // The command goes to a listener on the local machine, not to the printer by name.
            // printer only selects the remote settings file that supplies the port and timeout.
            string host_name = "127.0.0.1";

            int port;

            // Only the first 4 bytes of send_data are sent. rcv_data takes up to 128 bytes per
            // read, but only its first two bytes decide the result.
            byte[] send_data = new byte[16];
            byte[] rcv_data = new byte[128];

            // -1 cast to byte gives 0xFF, the value sent at position 2 of the command.
            int slave_adr = -1;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : EnableLM");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // Fills global.RemoteInit.Command and Timeout. If the remote settings file cannot be
            // located or read, no connection is attempted and false is returned.
            bool not_remote_flag = remote_ini_file_load(printer);
            if (not_remote_flag == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                
                    return_str = "false";

                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return not_remote_flag;
            }
			port = global.RemoteInit.Command;	// コマンド受信のポート番号
            // Keys missing from the remote file keep whatever RemoteInit already held, and keys
            // with unparseable values become 0, so a port or timeout of 0 can reach the socket.
            int timeout = global.RemoteInit.Timeout;

            try
            {                
                using TcpClient2 tcpSocket = new TcpClient2(host_name, port);
                // Both directions take the same setting, so a slow send and a slow reply are
                // bounded by the same timeout.
                tcpSocket.ReceiveTimeout = timeout;
                tcpSocket.SendTimeout = timeout;

                // A null stream is treated as a failure with its own false return; the using
                // declaration still disposes the client on that path.
                NetworkStream networkStream = tcpSocket.GetStream();
                if (networkStream == null)
                {
                    if (DebugLogFileName != "")
                    {
                        string return_str;

                        return_str = "false";

                        FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                    }
                    return false;
                }

                // The frame sent is 0x04, 0x07, 0xFF, 0x00.
                send_data[0] = 0x04;
                send_data[1] = 0x07;		/* ラベル印字モードの有効 */
                send_data[2] = (byte)slave_adr;
                send_data[3] = 0x00;
                networkStream.Write(send_data, 0, 4);

                // The loop keeps reading until socket_read_check reports nothing within the
                // timeout, a Read returns 0 because the peer closed, or no more bytes are
                // buffered. Each Read writes from index 0, so the test below sees the start of the
                // last chunk received.
                do
                {
                }
                while ((ClientData.socket_read_check(networkStream, timeout) == true) && (networkStream.Read(rcv_data, 0, rcv_data.Length) != 0) && (networkStream.DataAvailable));

                // A reply starting with 0x4f 0x4b counts as success. Any other start counts as
                // failure, and so does no reply at all, since rcv_data is still all zeros then.
                if ((rcv_data[0] == 0x4f) && (rcv_data[1] == 0x4b))
                {
                    not_remote_flag = true;
                }
                else
                {
                    not_remote_flag = false;
                }
                // The client, and with it the stream, is also closed when an exception is thrown.
                networkStream.Close();
                tcpSocket.Close();
            }
            catch
            {
                // An exception from connecting, writing or reading ends here as a false result; no
                // exception reaches the caller.
                not_remote_flag = false;
            }

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (not_remote_flag == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return not_remote_flag;
        }

        //----------------------------------------------------------------
        // ラベル印字モードの無効
        //----------------------------------------------------------------
        public static bool DisableLM(string printer)
        {
            // Same exchange as EnableLM, over the same local port and with the same timeout; only
            // the command byte at position 1 differs.
            string host_name = "127.0.0.1";

            int port;

            byte[] send_data = new byte[16];
            byte[] rcv_data = new byte[128];

            int slave_adr = -1;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : DisableLM");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            bool not_remote_flag = remote_ini_file_load(printer);
            if (not_remote_flag == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                    
                    return_str = "false";

                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return not_remote_flag;
            }
			port = global.RemoteInit.Command;	// コマンド受信のポート番号
            int timeout = global.RemoteInit.Timeout;

            try
            {
                using TcpClient2 tcpSocket = new TcpClient2(host_name, port);
                tcpSocket.ReceiveTimeout = timeout;
                tcpSocket.SendTimeout = timeout;

                NetworkStream networkStream = tcpSocket.GetStream();
                if (networkStream == null)
                {
                    if (DebugLogFileName != "")
                    {
                        string return_str;

                        return_str = "false";

                        FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                    }
                    return false;
                }

                // The frame sent is 0x04, 0x08, 0xFF, 0x00; the address byte comes from the same
                // -1 cast as in EnableLM.
                send_data[0] = 0x04;
                send_data[1] = 0x08;		/* ラベル印字モードの無効 */
                send_data[2] = (byte)slave_adr;
                send_data[3] = 0x00;
                networkStream.Write(send_data, 0, 4);

                do
                {
                }
                while ((ClientData.socket_read_check(networkStream, timeout) == true) && (networkStream.Read(rcv_data, 0, rcv_data.Length) != 0) && (networkStream.DataAvailable));

                // Same success test as EnableLM: the last chunk read must start with 0x4f 0x4b.
                if ((rcv_data[0] == 0x4f) && (rcv_data[1] == 0x4b))
                {
                    not_remote_flag = true;
                }
                else
                {
                    not_remote_flag = false;
                }
                networkStream.Close();
                tcpSocket.Close();
            }
            catch
            {
                not_remote_flag = false;
            }

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (not_remote_flag == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return not_remote_flag;
        }

        //----------------------------------------------------------------
        // ラベルパラメータ設定
        //----------------------------------------------------------------
        public static bool SetLabelParameter(string printer, int n1, int n2, int n3, int n4)
        {
            bool ret;
            // Six-byte command: 0x12 and 'L', then four parameter bytes filled in below.
            byte[] bytes = { 0x12, (byte)'L', 0, 0, 0, 0 };

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : SetLabelParameter");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
                FileData.LogFileWrite(DebugLogFileName, "    n1 = " + n1.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    n2 = " + n2.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    n3 = " + n3.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    n4 = " + n4.ToString());
            }

            // n1 is halved by integer division before it is stored, so an odd value loses its low
            // bit: 101 gives 50. Every parameter is cut to its low 8 bits: n2 = 300 is sent as 44,
            // and n1 = -3 halves to -1 and is sent as 0xFF.
            bytes[2] = (byte)(n1 / 2);
            bytes[3] = (byte)(n2);
            bytes[4] = (byte)(n3);
            bytes[5] = (byte)(n4);

            // Sent through the same path as WriteRawData, as a raw write to the named printer.
            ret = PrintData.SendBytesToPrinter(printer, bytes, bytes.Length);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // ラベルパラメータ取得
        //----------------------------------------------------------------
        public static bool GetLabelParameter(string printer, out int n1, out int n2, out int n3, out int n4)
        {
            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetLabelParameter");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // The four out values are logged only when the load succeeds, because on failure their
            // content depends entirely on LabelParameterLoad.
            bool ret = PrintData.LabelParameterLoad(printer, out n1, out n2, out n3, out n4);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                    FileData.LogFileWrite(DebugLogFileName, "    n1 = " + n1.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    n2 = " + n2.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    n3 = " + n3.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    n4 = " + n4.ToString());
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // オンライン確認
        //----------------------------------------------------------------
        public static bool CheckOnline(string printer)
        {
            bool ret;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : CheckOnline");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // CheckPrinterOnline's result is passed through unchanged; unlike GetPrinterStatus,
            // this method opens no spooler handle itself.
            ret = PrintData.CheckPrinterOnline(printer);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // プリンタのポート名取得
        //----------------------------------------------------------------
        public static string GetPrinterPort(string printer)
        {
            string port;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetPrinterPort");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            port = PrintData.GetPortName(printer);

            if (DebugLogFileName != "")
            {
                // The port string is logged and returned as is; a null from GetPortName shows in
                // the trace as an empty value, because concatenation treats null as "".
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + port);
            }

            return port;
        }

        //----------------------------------------------------------------
        // メンテナンスデータ取得
        //----------------------------------------------------------------
        public static bool GetMaintenanceData(string printer, out string feed, out string cut, out string temp, out string volt)
        {
            bool ret;
            string date;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetMaintenanceData");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // MaintenanceDataLoad also returns a date, which is dropped; only feed, cut, temp and
            // volt reach the caller, and they are traced only on success.
            ret = PrintData.MaintenanceDataLoad(printer, out feed, out cut, out temp, out volt, out date);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                    FileData.LogFileWrite(DebugLogFileName, "    feed = " + feed);
                    FileData.LogFileWrite(DebugLogFileName, "    cut = " + cut);
                    FileData.LogFileWrite(DebugLogFileName, "    temp = " + temp);
                    FileData.LogFileWrite(DebugLogFileName, "    volt = " + volt);
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // ユニークな登録コード取得
        //----------------------------------------------------------------
        public static bool GetUniqueRegisteredName(string printer, out string name)
        {
            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetUniqueRegisteredName");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // Only the name produced by IDNumberLoad is returned, and it is traced only when the
            // load reports success.
            bool ret = PrintData.IDNumberLoad(printer, out name);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                    FileData.LogFileWrite(DebugLogFileName, "    name = " + name);
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // ユニークな登録コード書き込み
        //----------------------------------------------------------------
        public static bool SetUniqueRegisteredName(string printer, string name)
        {
            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : SetUniqueRegisteredName");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
                FileData.LogFileWrite(DebugLogFileName, "    name = " + name);
            }

            // The requested name is traced before the save, so the log shows it even when
            // IDNumberSave fails.
            bool ret = PrintData.IDNumberSave(printer, name);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // ビットマップの印刷
        //----------------------------------------------------------------
        public static bool PrintBimap(string printer, Bitmap bitmap, int pw)
        {
            bool ret;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : PrintBimap");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
                // Reading bitmap.Width makes a null bitmap throw here while tracing is on; with
                // tracing off, null goes straight to BitImagePrint.
                FileData.LogFileWrite(DebugLogFileName, "    bitmap Width = " + bitmap.Width.ToString() + " Height = " + bitmap.Height.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    pw = " + pw.ToString());
            }

            ret = PrintData.BitImagePrint(printer, bitmap, pw);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // ビットマップの印刷(オフセットは指定出来る)
        //----------------------------------------------------------------
        public static bool PrintBimapOffset(string printer, Bitmap bitmap, int pw, int off)
        {
            bool ret;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : PrintBimapOffset");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
                FileData.LogFileWrite(DebugLogFileName, "    bitmap Width = " + bitmap.Width.ToString() + " Height = " + bitmap.Height.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    pw = " + pw.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    off = " + off.ToString());
            }

            // Same as PrintBimap, except that off is also forwarded, to BitImagePrintOffset.
            ret = PrintData.BitImagePrintOffset(printer, bitmap, pw, off);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        //印刷プレビュー取得
        //----------------------------------------------------------------
        public static Bitmap GetPreviewImage(int prn_width, int prn_height, byte[] print_data, int print_size)
        {
            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetPreviewImage");
                FileData.LogFileWrite(DebugLogFileName, "    prn_width = " + prn_width.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    prn_height = " + prn_height.ToString());
                // print_data[0] is read only for the trace, so an empty or null array throws here
                // only while tracing is on.
                FileData.LogFileWrite(DebugLogFileName, "    print_data[0] = 0x" + print_data[0].ToString("x2"));
                FileData.LogFileWrite(DebugLogFileName, "    print_size = " + print_size.ToString());
			}

			// The preview is built from the byte data and sizes alone; no printer name is passed.
			// The result may be null, and the caller receives it unchanged.
			var ret = ImageData.JournalImage(prn_width, prn_height, print_data, print_size);

            if (DebugLogFileName != "")
            {
                if (ret != null)
                {
                    FileData.LogFileWrite(DebugLogFileName, "    API return Bitmap Width = " + ret.Width.ToString() + " Height = " + ret.Height.ToString());
                }
                else
                {
                    FileData.LogFileWrite(DebugLogFileName, "    API return Bitmap = null");
                }
            }

            return ret;
        }

        //----------------------------------------------------------------
        // ロゴデータを印刷
        //----------------------------------------------------------------
        public static bool PrintLogoData(string printer, int no, int pw)
        {
            string file_name;
            int width;
            int height;
            int size;
            // Stays false when the logo file does not exist, so a missing file gives false without
            // an exception.
            bool ret = false;

            PrintData.GetDriverFolder(printer);
            // global.InstallDir and printer are joined as plain strings with no separator, and
            // Path.Combine then adds the image folder and file name. The number is prefixed with
            // "image0": no = 3 gives image03.img, and no = 12 gives image012.img.
            file_name = Path.Combine(global.InstallDir + printer, "image", "image0" + no.ToString() + ".img");

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : PrintLogoData");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
                FileData.LogFileWrite(DebugLogFileName, "    no = " + no.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    pw = " + pw.ToString());
            }

            try
            {
                if (File.Exists(file_name) == true)
                {
                    FileStream fp = File.Open(file_name, FileMode.Open, FileAccess.Read);
                    try
                    {
                        // The file starts with a 4-byte header holding two little-endian 16-bit
                        // numbers, width first and then height.
                        int back_num = 4;
                        byte[] return_hiv = new byte[back_num];

                        fp.Read(return_hiv, 0, back_num);
                        // Example: header bytes 40 01 20 00 give width 0x0140 = 320 and height
                        // 0x0020 = 32, so the next 320 * 32 = 10240 bytes are read as image data.
                        width = return_hiv[1] << 8 | return_hiv[0];
                        height = return_hiv[3] << 8 | return_hiv[2];
                        // The largest header, 65535 by 65535, overflows int to a negative size.
                        // The array allocation below then throws, and the catch turns that into
                        // false.
                        size = width * height;

                        byte[] image_data = new byte[size];
                        fp.Read(image_data, 0, size);
                        ret = PrintData.LogoPrint(printer, width, height, image_data, pw);
                    }
                    finally
                    {
                        // Closes the file whether LogoPrint returns or throws; an exception then
                        // continues to the outer catch.
                        if (fp != null) ((IDisposable)fp).Dispose();
                    }
                }
            }
            catch
            {
                ret = false;
            }

            if (DebugLogFileName != "")
            {
                string return_str;

                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }


        //----------------------------------------------------------------
        // ドライバフォーマットデータ取得
        //----------------------------------------------------------------
        public static bool GetDriverFormat(string printer, ref UpdDriverFormat df)
        {
            string buf;
            string buf2;
            string file;
            int n;
            int i;
            int pos;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetDriverFormat");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // GetDriverFolder must succeed before the settings file global.INIFILE_NAME is opened;
            // otherwise false is returned and df is untouched.
            bool ret = PrintData.GetDriverFolder(printer);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return false;
            }
            file = global.INIFILE_NAME;

            // From here on, any failure gives false, but fields of df parsed before the failure
            // keep their new values, because df is filled in place.
            ret = true;
            try
            {
                // The reader is closed also when a parse throws.
                using StreamReader inifile = new StreamReader(file, Encoding.Default);

                n = 0;
                while (!inifile.EndOfStream)
                {
                    buf = inifile.ReadLine();
                    // Finds the first key in global.ini_cmd that the line starts with, scanning in
                    // index order up to a null entry. If one key is a prefix of another, the lower
                    // index takes the line.
                    for (i = 0; global.ini_cmd[i] != null; i++)
                    {
                        if (buf.IndexOf(global.ini_cmd[i]) == 0) break;
                    }
                    // Keys 0 to 20 map to df fields in the same order SetAllData writes them.
                    // Lines with a macro key (21 to 24) reach none of these branches; GetMacroData
                    // reads those.
                    if (i == 0)
                    {
                        // The value is everything after the key's length. int.Parse accepts
                        // surrounding white space but throws on empty or non-numeric text, and
                        // that ends the whole read with false.
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Initialize = int.Parse(buf2);
                    }
                    else if (i == 1)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.PaperSetting = int.Parse(buf2);
                    }
                    else if (i == 2)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.PaperWidth = int.Parse(buf2);
                    }
                    else if (i == 3)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.ReversePrint = int.Parse(buf2);
                    }
                    else if (i == 4)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Density = int.Parse(buf2);
                    }
                    else if (i == 5)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Compress = int.Parse(buf2);
                    }
                    else if (i == 6)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.WaterMark = int.Parse(buf2);
                    }
                    else if (i == 7)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.E_journal = int.Parse(buf2);
                    }
                    else if (i == 8)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Autores = int.Parse(buf2);
                    }
                    else if (i == 9)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.First = int.Parse(buf2);
                    }
                    else if (i == 10)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Reduction = int.Parse(buf2);
                    }
                    else if (i == 11)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Drawer = int.Parse(buf2);
                    }
                    else if (i == 12)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Saving = int.Parse(buf2);
                    }
                    else if (i == 13)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Log = int.Parse(buf2);
                    }
                    else if (i == 14)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Remove = int.Parse(buf2);
                    }
                    else if (i == 15)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.GrayDensity = int.Parse(buf2);
                    }
                    else if (i == 16)
                    {
                        // InitFile keeps the raw rest of the line, spaces included, without
                        // parsing, so it is the one field that cannot make the read fail.
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.InitFile = buf2;
                    }
                    else if (i == 17)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Timeout = int.Parse(buf2);
                    }
                    else if (i == 18)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Mode = int.Parse(buf2);
                    }
                    else if (i == 19)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.HalfTone = int.Parse(buf2);
                    }
                    else if (i == 20)
                    {
                        pos = global.ini_cmd[i].Length;
                        buf2 = buf.Substring(pos);
                        df.Threshold = int.Parse(buf2);
                    }
                    n++;
                }
                inifile.Close();
            }
            catch
            {
                // A missing or unreadable file, or a value int.Parse rejects, lands here. Reading
                // stops at that line, so later keys in the file are not applied.
                ret = false;
            }

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                    // Fields are traced only after a successful read, and in their own order
                    // rather than file order.
                    FileData.LogFileWrite(DebugLogFileName, "    df.Initialize = " + df.Initialize.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Density = " + df.Density.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.PaperSetting = " + df.PaperSetting.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.PaperWidth = " + df.PaperWidth.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.ReversePrint = " + df.ReversePrint.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Compress = " + df.Compress.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.WaterMark = " + df.WaterMark.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.E_journal = " + df.E_journal.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Autores = " + df.Autores.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.First = " + df.First.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Reduction = " + df.Reduction.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Drawer = " + df.Drawer.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Saving = " + df.Saving.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Log = " + df.Log.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Remove = " + df.Remove.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.GrayDensity = " + df.GrayDensity.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.InitFile = " + df.InitFile);
                    FileData.LogFileWrite(DebugLogFileName, "    df.Timeout = " + df.Timeout.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Mode = " + df.Mode.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.HalfTone = " + df.HalfTone.ToString());
                    FileData.LogFileWrite(DebugLogFileName, "    df.Threshold = " + df.Threshold.ToString());
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // マクロデータ取得
        //----------------------------------------------------------------
        public static bool GetMacroData(string printer, int func, ref int num, ref int[] data)
        {
            string buf;
            string buf2;
            string file;
            int n;
            int i;
            int key_num;
            int cmd_op;
            int pos;
            int pos2;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetMacroData");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
                FileData.LogFileWrite(DebugLogFileName, "    func = " + func.ToString());
            }

            bool ret = PrintData.GetDriverFolder(printer);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return false;
            }
            file = global.INIFILE_NAME;
            
            // func selects one macro key: 0 to 3 map to ini_cmd indices 21 to 24. Any other func
            // returns false before the file is opened, leaving num and data as passed.
            if (func == 0)
            {
			    key_num = 21;
            }
            else if (func == 1)
            {
			    key_num = 22;
            }
            else if (func == 2)
            {
			    key_num = 23;
            }
            else if (func == 3)
            {
			    key_num = 24;
            }
            else
            { 
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return false;
            }

            ret = true;
            try
            {
                using StreamReader inifile = new StreamReader(file, Encoding.Default);

                n = 0;
                while (!inifile.EndOfStream)
                {
                    buf = inifile.ReadLine();
                    for (i = 0; global.ini_cmd[i] != null; i++)
                    {
                        if (buf.IndexOf(global.ini_cmd[i]) == 0) break;
                    }
                    // Only the line with the chosen key is parsed. If that key appears on several
                    // lines the last one wins; if it is absent, num and data stay as passed and
                    // true is returned.
                    if (i == key_num)
                    {
                        cmd_op = global.ini_cmd[i].Length;
                        // The count is the run of digits right after the key. For a line that is
                        // the key followed by 3,10,20,30 this gives num = 3, and cmd_op then steps
                        // over the comma to the first value.
                        for (pos = cmd_op; pos < buf.Length; pos++)
                        {
                            if (char.IsDigit(buf[pos]) == false) break;
                        }
                        buf2 = buf.Substring(cmd_op, pos - cmd_op);
                        // num is set before the values are read, so a later failure leaves the
                        // caller with the new count and only some of the values.
                        num = int.Parse(buf2);

                        cmd_op = pos + 1;
                        // Each value is a run of digits ended by any non-digit, and pos2 + 1 skips
                        // that separator. In the example, data[0], data[1] and data[2] become 10,
                        // 20 and 30. A minus sign is not a digit, so -5 gives an empty run, and
                        // int.Parse throws.
                        for (pos = 0; pos < num; pos++)
                        {
                            for (pos2 = cmd_op; pos2 < buf.Length; pos2 ++)
                            {
                                if (char.IsDigit(buf[pos2]) == false) break;
                            }
                            buf2 = buf.Substring(cmd_op, pos2 - cmd_op);
                            // A count larger than data.Length (16 for the shared buffers) throws
                            // here. A count larger than the number of values on the line makes
                            // Substring throw. Both end in false.
                            data[pos] = int.Parse(buf2);
                            cmd_op = pos2 + 1;
                        }
                    }
                    n++;
                }
                inifile.Close();
            }
            catch
            {
                ret = false;
            }

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                    FileData.LogFileWrite(DebugLogFileName, "    num = " + num.ToString());
                    // The values are traced only on success, up to num entries.
                    for (n = 0; n < num; n++)
                    {
                        FileData.LogFileWrite(DebugLogFileName, "    data[" + n.ToString() + "] = " + data[n].ToString());
                    }
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }
        //----------------------------------------------------------------
        // 各種データ全取得
        //----------------------------------------------------------------
        private static bool GetAllData(string printer)
        {
            bool ret;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : GetAllData");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // Fills the shared buffers from the file in a fixed order: first the driver fields,
            // then macro funcs 0, 1, 2 and 3 into ds, de, js and je. The first failure stops the
            // sequence, so later buffers keep whatever an earlier call left in them.
            ret = GetDriverFormat(printer, ref upd_api_df);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return ret;
            }
            ret = GetMacroData(printer, 0, ref upd_api_ds_num, ref upd_api_ds_data);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return ret;
            }
            ret = GetMacroData(printer, 1, ref upd_api_de_num, ref upd_api_de_data);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return ret;
            }
            ret = GetMacroData(printer, 2, ref upd_api_js_num, ref upd_api_js_data);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return ret;
            }
            // The last read's result is returned directly, so true here means all five reads
            // succeeded.
            ret = GetMacroData(printer, 3, ref upd_api_je_num, ref upd_api_je_data);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }
        //----------------------------------------------------------------
        // リモートパネルiniファイル読み込み
        //----------------------------------------------------------------
        private static bool remote_ini_file_load(string printer)
        {
            string buf;
            string[] buf2;
            string[] buf3;
            string file;
            FileStream f;
            int size;
            int num;
            int i;
            byte[] data;
            int temp;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : remote_ini_file_load");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // GetRemoteFolder must succeed before global.REMOTE_INIFILE_NAME is opened; if it
            // fails, the socket calls give up without connecting.
            bool ret = PrintData.GetRemoteFolder(printer);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return ret;
            }
            file = global.REMOTE_INIFILE_NAME;
            try
            {
                // The whole file is read as bytes in a single Read. A short read counts as
                // failure, so partial text is never parsed.
                f = new FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                size = (int)f.Length;

                data = new byte[size];
                num = f.Read(data, 0, size);
                if (size != num)
                {
                    if (DebugLogFileName != "")
                    {
                        string return_str;
                        
                        return_str = "false";
                        FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                    }
                    f.Close();
                    return false;
                }
                f.Close();
            }
            catch (System.Exception)
            {
                // A missing or unreadable file returns false here, and RemoteInit keeps its
                // earlier values.
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return false;
            }

            // The text is decoded as Shift_JIS and split on '\n' only, so lines ending in "\r\n"
            // keep a trailing '\r'. int.Parse accepts that as trailing white space.
            buf = Encoding.GetEncoding("shift_jis").GetString(data);
            buf2 = buf.Split('\n');
            for (i = 0; i < buf2.Length; i++)
            {
                buf3 = buf2[i].Split('=');
                // Parsing stops at the first line that does not split into exactly two parts on
                // '='. A blank line, a bracketed section header, or a value containing '=' ends
                // the scan, and keys after it are never read.
                if (buf3.Length != 2) break;
                // Key names are compared in full with no trimming, so a key written with a space
                // before '=' does not match.
                if (buf3[0].CompareTo("command") == 0)
                {
                    try
                    {
                        temp = int.Parse(buf3[1]);
                    }
                    catch (System.Exception)
                    {
                        // A value int.Parse rejects becomes 0 instead of failing the load.
                        temp = 0;
                    }
                    // Each matching line overwrites the global value, so a repeated key keeps its
                    // last value.
                    global.RemoteInit.Command = temp;
                }
                if (buf3[0].CompareTo("timeout") == 0)
                {
                    try
                    {
                        temp = int.Parse(buf3[1]);
                    }
                    catch (System.Exception)
                    {
                        temp = 0;
                    }
                    global.RemoteInit.Timeout = temp;
                }
            }

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "true";
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            // Returns true even when neither key was found; RemoteInit then keeps its earlier
            // values.
            return true;
        }
        //----------------------------------------------------------------
        // 各種データ全設定
        //----------------------------------------------------------------
        private static bool SetAllData(string printer)
        {
            string file;
            int i;
 
            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : SetAllData");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            bool ret = PrintData.GetDriverFolder(printer);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return ret;
            }
            // Writes only from the shared buffers, so they must be filled by GetAllData first, or
            // the file gets whatever the buffers last held.
            file = global.INIFILE_NAME;

            ret = true;
            try
            {
                // append is false, so the file is truncated and rebuilt. Any line whose key is not
                // one of indices 0 to 24 is dropped, and the keys come out in index order.
                StreamWriter inifile = new StreamWriter(file, false, Encoding.Default);

                // Each line is the key text followed directly by the value, the form
                // GetDriverFormat reads back by cutting at the key's length.
                inifile.WriteLine(global.ini_cmd[0 ] + upd_api_df.Initialize.ToString());
                inifile.WriteLine(global.ini_cmd[1 ] + upd_api_df.PaperSetting.ToString());
                inifile.WriteLine(global.ini_cmd[2 ] + upd_api_df.PaperWidth.ToString());
                inifile.WriteLine(global.ini_cmd[3 ] + upd_api_df.ReversePrint.ToString());
                inifile.WriteLine(global.ini_cmd[4 ] + upd_api_df.Density.ToString());
                inifile.WriteLine(global.ini_cmd[5 ] + upd_api_df.Compress.ToString());
                inifile.WriteLine(global.ini_cmd[6 ] + upd_api_df.WaterMark.ToString());
                inifile.WriteLine(global.ini_cmd[7 ] + upd_api_df.E_journal.ToString());
                inifile.WriteLine(global.ini_cmd[8 ] + upd_api_df.Autores.ToString());
                inifile.WriteLine(global.ini_cmd[9 ] + upd_api_df.First.ToString());
                inifile.WriteLine(global.ini_cmd[10] + upd_api_df.Reduction.ToString());
                inifile.WriteLine(global.ini_cmd[11] + upd_api_df.Drawer.ToString());
                inifile.WriteLine(global.ini_cmd[12] + upd_api_df.Saving.ToString());
                inifile.WriteLine(global.ini_cmd[13] + upd_api_df.Log.ToString());
                inifile.WriteLine(global.ini_cmd[14] + upd_api_df.Remove.ToString());
                inifile.WriteLine(global.ini_cmd[15] + upd_api_df.GrayDensity.ToString());
                inifile.WriteLine(global.ini_cmd[16] + upd_api_df.InitFile);
                inifile.WriteLine(global.ini_cmd[17] + upd_api_df.Timeout.ToString());
                inifile.WriteLine(global.ini_cmd[18] + upd_api_df.Mode.ToString());
                inifile.WriteLine(global.ini_cmd[19] + upd_api_df.HalfTone.ToString());
                inifile.WriteLine(global.ini_cmd[20] + upd_api_df.Threshold.ToString());
                // A macro line is the key, the count, and then a comma and value for each entry,
                // matching GetMacroData's digit-run parser. A count of 3 with 10, 20 and 30 writes
                // the key followed by 3,10,20,30; a count of 0 writes the key followed by 0.
                inifile.Write(global.ini_cmd[21] + upd_api_ds_num.ToString());
                for (i = 0; i < upd_api_ds_num; i++)
                {
                    inifile.Write("," + upd_api_ds_data[i].ToString());
                }
                // WriteLine("") adds only the line break that ends the macro line built by the
                // Write calls above.
                inifile.WriteLine("");
                inifile.Write(global.ini_cmd[22] + upd_api_de_num.ToString());
                for (i = 0; i < upd_api_de_num; i++)
                {
                    inifile.Write("," + upd_api_de_data[i].ToString());
                }
                inifile.WriteLine("");
                inifile.Write(global.ini_cmd[23] + upd_api_js_num.ToString());
                for (i = 0; i < upd_api_js_num; i++)
                {
                    inifile.Write("," + upd_api_js_data[i].ToString());
                }
                inifile.WriteLine("");
                inifile.Write(global.ini_cmd[24] + upd_api_je_num.ToString());
                for (i = 0; i < upd_api_je_num; i++)
                {
                    inifile.Write("," + upd_api_je_data[i].ToString());
                }
                inifile.WriteLine("");
                inifile.Close();
            }
            catch
            {
                // An error opening or writing the file gives false.
                ret = false;
            }

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // ドライバフォーマットデータ設定
        //----------------------------------------------------------------
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool SetDriverFormat(string printer, ref UpdDriverFormat df)
        {
            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : SetDriverFormat");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
            }

            // Reads everything first because SetAllData rewrites the whole file; without this step
            // the four macro lines would be written from whatever the buffers last held.
            bool ret = GetAllData(printer);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return ret;
            }
            // Every driver field is copied from df, so the caller must pass a complete set, not
            // just the fields that change. df is only read, even though it is passed by ref.
            upd_api_df.Initialize = df.Initialize;
            upd_api_df.PaperSetting = df.PaperSetting;
            upd_api_df.PaperWidth = df.PaperWidth;
            upd_api_df.ReversePrint = df.ReversePrint;
            upd_api_df.Density = df.Density;
            upd_api_df.Compress = df.Compress;
            upd_api_df.WaterMark = df.WaterMark;
            upd_api_df.E_journal = df.E_journal;
            upd_api_df.Autores = df.Autores;
            upd_api_df.First = df.First;
            upd_api_df.Reduction = df.Reduction;
            upd_api_df.Drawer = df.Drawer;
            upd_api_df.Saving = df.Saving;
            upd_api_df.Log = df.Log;
            upd_api_df.Remove = df.Remove;
            upd_api_df.GrayDensity = df.GrayDensity;
            upd_api_df.InitFile = df.InitFile;
            upd_api_df.Timeout = df.Timeout;
            upd_api_df.Mode = df.Mode;	
            upd_api_df.HalfTone = df.HalfTone;
            upd_api_df.Threshold = df.Threshold;

            // Writes the merged values back; the macro lines go out exactly as GetAllData read
            // them.
            ret = SetAllData(printer);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // マクロデータ設定
        //----------------------------------------------------------------
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool SetMacroData(string printer, int func, int num, int[] data)
        {
            int i;

            if (DebugLogFileName != "")
            {
                FileData.LogFileWrite(DebugLogFileName, "API : SetMacroData");
                FileData.LogFileWrite(DebugLogFileName, "    printer = " + printer);
                FileData.LogFileWrite(DebugLogFileName, "    func = " + func.ToString());
                FileData.LogFileWrite(DebugLogFileName, "    num = " + num.ToString());
                // The trace reads data[0] to data[num-1], so a data array shorter than num throws
                // here while tracing is on.
                for (i = 0; i < num; i++)
                {
                    FileData.LogFileWrite(DebugLogFileName, "    data[" + i.ToString() + "] = " + data[i].ToString());
                }
            }

            // Same read-before-write as SetDriverFormat, so the driver fields and the other three
            // macro lines survive the rewrite.
            bool ret = GetAllData(printer);
            if (ret == false)
            {
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return ret;
            }
            // func 0 to 3 select ds, de, js and je, the same mapping GetAllData uses. No try
            // surrounds these copies, so a num above 16, or a data array shorter than num, throws
            // IndexOutOfRangeException out of this method. A negative num copies nothing but is
            // still stored as the count.
            if (func == 0)
            {
                upd_api_ds_num = num;
                for (i = 0; i < num; i++)
                {
                    upd_api_ds_data[i] = data[i];
                }
            }
            else if (func == 1)
            {
                upd_api_de_num = num;
                for (i = 0; i < num; i++)
                {
                    upd_api_de_data[i] = data[i];
                }
            }
            else if (func == 2)
            {
                upd_api_js_num = num;
                for (i = 0; i < num; i++)
                {
                    upd_api_js_data[i] = data[i];
                }
            }
            else if (func == 3)
            {
                upd_api_je_num = num;
                for (i = 0; i < num; i++)
                {
                    upd_api_je_data[i] = data[i];
                }
            }
            else
            {
                // An unknown func returns false after the read but before any write, so the file
                // is left as it was.
                if (DebugLogFileName != "")
                {
                    string return_str;
                        
                    return_str = "false";
                    FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
                }
                return false;
            }
            // Only the chosen buffer differs from what was read, so the rewrite changes a single
            // macro line.
            ret = SetAllData(printer);

            if (DebugLogFileName != "")
            {
                string return_str;
                        
                return_str = "false";
                if (ret == true)
                {
                    return_str = "true";
                }
                FileData.LogFileWrite(DebugLogFileName, "    API return = " + return_str);
            }

            return ret;
        }

        //----------------------------------------------------------------
        // デバッグ動作開始
        //----------------------------------------------------------------
        public static void DebugStart(string LogFile)
        {
            // Any name other than "" turns on tracing for every method until DebugEnd. The name is
            // used as given; it is not opened or checked here.
            DebugLogFileName = LogFile;
        }
        //----------------------------------------------------------------
        // デバッグ動作終了
        //----------------------------------------------------------------
        public static void DebugEnd()
        {
            // Resets the name to "", which every trace check treats as off.
            DebugLogFileName = "";
        }
    }
}
