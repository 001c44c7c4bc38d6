/*
 * Relays reads and printing for a Windows printer, either through the native DllWrapper and
 * PrintData helpers or, when the printer's port name starts with a digit, over TCP to that
 * address. ReadRawData, ReadCancel and CheckPrinterOnline pick the route from
 * PrintData.GetPortName, and GetPortNumber looks up the TCP port of that port name through WMI.
 * Each Ether_ method opens its own TcpClient, waits on it, sets 50 ms timeouts and sends one
 * request array held in global. It then reads through ReadStreamAsync or a direct Read, closes the
 * connection in a finally block and parses the reply bytes. Most of them return a tuple whose
 * first item tells success with defaults elsewhere on failure, the two type readers return -1 when
 * nothing matched, and Ether_read_info_string writes its results into global.read_setting_str.
 */
using System.Net.Sockets;
using System.Text;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System;
//読込データ操作関連

//読込み、印字バイナリ選択処理クラス
namespace UtilityMenu
{
    /// <summary>
    /// 読込みデータの受け渡しを行うクラス
    /// </summary>
    public static class SelectData
    {
        /// <summary>
        /// 受信データを利用する為中継だけ行う
        /// </summary>
        public static bool InitRawData()
        {
            // The native result is not read, so this returns true whenever the call comes back
            // without throwing.
            DllWrapper.InitRawData();
            return true;
        }

        /// <summary>
        /// 受信データを利用する為中継だけ行う
        /// </summary>
        public static bool ClearRawData()
        {
            // As with InitRawData, true is returned whatever the native helper did, as long as it
            // did not throw.
            DllWrapper.ClearRawData();

            return true;
        }

        /// <summary>
        /// テンプレートと比較する検品データを受取る。
        /// </summary>
        public static async Task<(bool, int)> ReadRawData(string szPrinterName, byte[] read_data)
        {
            // read_data.Length is the capacity of the caller's buffer and the most bytes either
            // route may fill. On the native path this value is replaced by the count the helper
            // leaves in it.
            int data_length = read_data.Length;
            bool ret = false;
            IntPtr data = IntPtr.Zero;
            int length;

            // The route is chosen from the port name of the Windows printer, by the same digit
            // test used in ReadCancel and CheckPrinterOnline.
            string port = PrintData.GetPortName(szPrinterName);
            // A port name that starts with a digit is taken as the IP address of a network
            // printer. Without a port name the native helper is asked, and fails.
            if (!string.IsNullOrEmpty(port) && port[0] >= '0' && port[0] <= '9')
            {
                //IPアドレス
                int target_port = GetPortNumber(port);
                // -1 means no TCP/IP printer port with this name was found or the WMI query
                // failed. In that case nothing is read and (false, 0) is returned.
                if (target_port != -1)
                {
                    // NetworkReadRawData gives -1 on any failure, 0 when the peer closed without
                    // data, and otherwise the byte count of one read. A 0-byte result therefore
                    // still yields ret true with length 0.
                    data_length = await NetworkReadRawData(port, target_port, read_data);
                    if (data_length == -1)
                    {
                        data_length = 0;
                        ret = false;
                    }
                    else
                    {
                        ret = true;
                    }
                    if (ret == false)
                    {
                        length = 0;
                    }
                    else
                    {
                        length = data_length;
                    }
                }
                else
                {
                    length = 0;
                }
            }
            else
            {
                // An unmanaged buffer the size of read_data is handed to the native reader, and
                // the capacity goes in through the ref argument. Whatever value the helper leaves
                // in data_length is taken as both the returned length and the number of bytes
                // copied back.
                data = Marshal.AllocHGlobal(data_length);
                ret = DllWrapper.ReadRawData(szPrinterName, data, ref data_length);
                length = data_length;
                // The copy uses the returned data_length, so that value must not exceed
                // read_data.Length or Marshal.Copy throws. The unmanaged buffer is freed only
                // after the copy has finished.
                Marshal.Copy(data, read_data, 0, data_length);
                Marshal.FreeHGlobal(data);

                return (ret, length);
            }

            return (ret, length);
        }

        public static bool ReadCancel(string prtname)
        {
            bool ret = false;

            string port = PrintData.GetPortName(prtname);

            // Network printers have no cancel route here. For a port name that starts with a
            // digit, false is returned and the native cancel is not called.
            if (!string.IsNullOrEmpty(port) && port[0] >= '0' && port[0] <= '9') { return ret; }

            ret = DllWrapper.ReadCancel(prtname);

            return ret;
        }

        /// <summary>
        /// プリンターとのやり取りができるかどうか
        /// </summary>
        public static bool CheckPrinterOnline(string printer)
        {
            bool ret = false;

            string port_name = PrintData.GetPortName(printer);

            // Printers addressed by IP are judged by a TCP probe through CheckIP, and all others
            // by their spooler attributes. The digit test here only guards against null.
            if (port_name != null && port_name[0] >= '0' && port_name[0] <= '9')
            {
                //IPアドレスを使ったプリンターの場合
                ret = CheckIP(port_name);
                return ret;
            }

            try
            {
                // Any exception while reading the printer information counts as not reachable.
                // Otherwise the printer counts as reachable when bit 0x400 of Attributes is clear
                // and not reachable when that bit is set.
                var printerInfo = PrintData.GetPrinterInfo(printer);
                if ((printerInfo.Attributes & 0x400) == 0)
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }

            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// プリンタに検品データを投入し印字する
        /// </summary>
        public static bool SendBytesToPrinter(string szPrinterName, byte[] pBytes, int dwCount)
        {
            bool ret = false;

            // The job check must pass first. When it fails, nothing is sent and false goes back to
            // the caller.
            ret = PrintData.CheckPrinterJob(szPrinterName);
            if (ret == false)
            {
                return ret;
            }

            // dwCount is passed through unchanged as the number of bytes of pBytes to send.
            ret = PrintData.SendBytesToPrinter(szPrinterName, pBytes, dwCount);

            return ret;
        }

        /// <summary>
        /// ネットワーク接続のプリンターから印刷データを取得する
        /// </summary>
        public static async Task<int> NetworkReadRawData(string printer_port, int port, byte[] read_data)
        {
            TcpClient tcp = null;
            NetworkStream ns = null;
            int target_port;
            int ret = 0;

            // The same digit-first test as in ReadRawData is applied here. An empty or non-numeric
            // host returns -1 before any socket is created.
            if (printer_port == null || printer_port == "") { return -1; }
            if (printer_port[0] < '0' || printer_port[0] > '9') { return -1; }

            try
            {
                // With global.ether_multi_port set, reads go to the next port up, so a looked-up
                // port of 1000 becomes 1001. Otherwise the given port is used as is.
                if (global.ether_multi_port == true)
                {
                    target_port = port + 1;
                }
                else
                {
                    target_port = port;
                }

                // The TcpClient(host, port) constructor connects before it returns and throws when
                // it cannot. That exception lands in the catch and the method returns -1.
                tcp = new TcpClient(printer_port, target_port);
                if (tcp == null) { return -1; }

                // Connected is polled up to ten times with DelayData.Delay(100) between polls.
                // After the tenth poll the code goes on whether or not the client reports a
                // connection.
                for (int j = 0; j < 10; j++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }
                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return -1;
                }
                // The 50 ms timeouts bound how long a silent printer can block. A read that times
                // out makes ReadStreamAsync return -1, and that value is passed on unchanged.
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                ret = await ReadStreamAsync(ns, read_data);
            }
            catch
            {
                return -1;
            }
            finally
            {
                // The finally closes the stream and then the client on every exit path, including
                // the early returns above and the catch.
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            return ret;
        }

        /// <summary>
        /// ポート番号を取得する
        /// </summary>
        public static int GetPortNumber(string ipaddress)
        {
            int target_port = -1;

            try
            {
                // Backslashes and single quotes are escaped so the name can sit inside the quoted
                // WQL string literal, and a null name becomes an empty string. For example, a name
                // a'b is sent as a\'b.
                string escaped = (ipaddress ?? "").Replace("\\", "\\\\").Replace("'", "\\'");
                using (var searcher = new ManagementObjectSearcher($"SELECT * FROM Win32_TCPIPPrinterPort WHERE Name = '{escaped}'"))
                using (ManagementObjectCollection ports = searcher.Get())
                {
                    // Only the first matching port is used, and its PortNumber is parsed as an
                    // int. No match leaves -1, and a missing or non-numeric PortNumber throws and
                    // also ends at -1.
                    foreach (var obj in ports)
                    {
                        target_port = int.Parse(obj["PortNumber"].ToString());
                        break;
                    }
                }
            }
            catch
            {
                target_port = -1;
            }

            return target_port;
        }

        /// <summary>
        /// 指定したIPアドレスのプリンタから応答が返るかテストする
        /// </summary>
        public static bool CheckIP(string target_ip)
        {
            // target_ip serves both as the port name looked up through WMI and as the host the
            // monitor probes.
            int target_port = GetPortNumber(target_ip);

            // The monitor is built with the looked-up port. Its IsConnected is read once, and Stop
            // is called right after that single read and before the result is returned.
            NetworkMonitor net_monitor = new NetworkMonitor(target_ip, target_port, 5000);
            bool connected = net_monitor.IsConnected;
            net_monitor.Stop();

            return connected;
        }

        /// <summary>
        /// プリンターの種類を取得する
        /// </summary>
        public static async Task<(bool, string)> Ether_PrinterTypeLoad(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[32];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, length = 0;
            string ptype = "";

            // Both guards return (false, "") before any socket is opened.
            if (ip == null || ip == "") { return (false, ptype); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, ptype); }

            try
            {
                // Connecting, waiting and setting the timeouts follow the same steps as
                // NetworkReadRawData, but use the port exactly as given, with no multi-port
                // offset.
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, ptype); }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, ptype);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.PRINTER_TYPE_GET, 0, global.PRINTER_TYPE_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);
                }
            }
            catch
            {
                length = 0;
                return (false, ptype);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            // length is the count from the last read in the loop. Fewer than 2 bytes, including -1
            // from a failed read, gives (false, "").
            if (length < 2) { return (false, ptype); }
            else { length -= 2; }
            // The first and last byte of the reply are dropped. For a 10-byte reply, length
            // becomes 8 and get_data[1] to get_data[8] are decoded.
            byte[] work = new byte[length];
            for (i = 0; i < length; i++)
            {
                work[i] = get_data[i + 1];
            }

            // Shift_JIS must be available to Encoding.GetEncoding. On .NET Core that needs a
            // registered CodePagesEncodingProvider, otherwise the call throws outside the try
            // block.
            Encoding enc = Encoding.GetEncoding("Shift_JIS");            //シフトJIS
            ptype = enc.GetString(work);

            return (true, ptype);
        }

        /// <summary>
        /// Rom情報を取得する
        /// </summary>
        public static async Task<(bool, string, int)> Ether_PrinterRomLoad(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[32];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, length = 0;
            string srom = "";
            bool ret = false;
            int prom_version = 0;

            if (ip == null || ip == "") { return (false, srom, 0); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, srom, 0); }

            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, srom, 0); }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, srom, 0);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.PRINTER_ROM_GET, 0, global.PRINTER_ROM_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);
                }
            }
            catch
            {
                length = 0;
                return (false, srom, 0);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            // The reply is framed the same way as in Ether_PrinterTypeLoad: the first and last
            // byte are dropped before Shift_JIS decoding.
            if (length >= 2)
            {
                length -= 2;
                byte[] work = new byte[length];
                for (i = 0; i < length; i++)
                {
                    work[i] = get_data[i + 1];
                }

                //システムのROM情報
                Encoding enc = Encoding.GetEncoding("Shift_JIS");            //シフトJIS
                srom = enc.GetString(work);
                // The version is built from the ASCII digits at bytes 2, 4 and 5, each less 0x30,
                // and byte 3 is skipped. For the bytes '1', '2' and '3' this gives 1*100 + 2*10 +
                // 3 = 123. Bytes that are not digits can make the result zero or negative.
                prom_version = (get_data[2] - 0x30) * 100 + ((get_data[4] - 0x30) * 10 + (get_data[5] - 0x30));

                // Only a positive version counts as success. srom is still returned decoded when
                // ret is false.
                if (prom_version > 0)
                {
                    loop_flg = false;
                    ret = true;
                }
                else
                {
                    loop_flg = true;
                }
            }
            else
            {
                ret = false;
            }

            return (ret, srom, prom_version);
        }

        /// <summary>
        /// SK1の機種を取得する
        /// </summary>
        public static async Task<int> Ether_GetSk1Type(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[32];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, length = 0;
            int sk1_type = -1;

            if (ip == null || ip == "") { return sk1_type; }
            if (ip[0] < '0' || ip[0] > '9') { return sk1_type; }

            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return sk1_type; }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return sk1_type;
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                // There are up to ten attempts. A read of 0 or -1 bytes, or of more than one byte,
                // sends the request again.
                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.PRINTERID_READ, 0, global.PRINTERID_READ.Length);
                    length = await ReadStreamAsync(ns, get_data);

                    if (length > 0)
                    {
                        // Only a one-byte reply is decoded: '6' and ':' give 2, '5' gives 1 and
                        // '2' gives 0. Any other single byte ends the attempts and leaves -1.
                        if (length == 1)
                        {
                            if (get_data[0] == '6')
                            {
                                sk1_type = 2;
                            }
                            else if (get_data[0] == '5')
                            {
                                sk1_type = 1;
                            }
                            else if (get_data[0] == '2')
                            {
                                sk1_type = 0;
                            }
                            else if (get_data[0] == ':')
                            {
                                sk1_type = 2;
                            }
                            loop_flg = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Exceptions, including a failed connect, return -1, which is the same value an
                // unrecognised reply gives.
                return sk1_type;
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            return sk1_type;
        }

        /// <summary>
        /// デスクトップの種類を取得する
        /// </summary>
        public static async Task<int> Ether_GetDesktopType(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[32];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, length = 0;
            int desktop_type = -1;

            if (ip == null || ip == "") { return desktop_type; }
            if (ip[0] < '0' || ip[0] > '9') { return desktop_type; }

            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return desktop_type; }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return desktop_type;
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.PRINTERID_READ, 0, global.PRINTERID_READ.Length);
                    // Read is called directly, so a read failure or timeout goes to the catch and
                    // ends the call with -1 instead of a retry.
                    length = ns.Read(get_data, 0, get_data.Length);

                    if (length > 0)
                    {
                        if (length == 1)
                        {
                            // '1' gives 0, '3' gives 1, '4' gives 2 and ';' gives 3. Any other
                            // single byte stops the attempts and leaves -1, while replies of any
                            // other length are retried up to ten times.
                            if (get_data[0] == '1')
                            {
                                desktop_type = 0;
                            }
                            else if (get_data[0] == '3')
                            {
                                desktop_type = 1;
                            }
                            else if (get_data[0] == '4')
                            {
                                desktop_type = 2;
                            }
                            else if (get_data[0] == ';')
                            {
                                desktop_type = 3;
                            }
                            loop_flg = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                return desktop_type;
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            return desktop_type;
        }

        /// <summary>
        /// SK1のメンテナンス情報を取得する
        /// </summary>
        public static async Task<(bool, string, string, string, string, string)> Ether_MaintenanceDataLoad(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[32];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, length = 0;
            bool ret = false;
            string feed_data = "";
            string cut_data = "";
            string temp_data = "";
            string volt_data = "";
            string serial_data = "";

            if (ip == null || ip == "") { return (false, feed_data, cut_data, temp_data, volt_data, serial_data); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, feed_data, cut_data, temp_data, volt_data, serial_data); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, feed_data, cut_data, temp_data, volt_data, serial_data); }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, feed_data, cut_data, temp_data, volt_data, serial_data);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.MAINTENANCE_DATA_GET, 0, global.MAINTENANCE_DATA_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);

                    // A reply counts only when it is longer than 29 bytes and starts with 0x10
                    // 0x02. Otherwise the request is repeated, up to ten times.
                    if ((length > 29) && (get_data[0] == 0x10) && (get_data[1] == 0x02))
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, feed_data, cut_data, temp_data, volt_data, serial_data);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            // The fields are parsed from fixed offsets in get_data after the connection has been
            // closed.
            if (length > 29)
            {
                // read_data holds up to length-14 bytes of serial text. With the 32-byte buffer,
                // the most it can hold is 18 bytes.
                byte[] read_data = new byte[length - 14];
                int serlength;

                // Counters are little-endian 32-bit values: bytes 2 to 5 give the feed count and
                // bytes 6 to 9 the cut count. The bytes 0x10 0x27 0x00 0x00 give 0x2710, which is
                // 10000. A top byte of 0x80 or more yields a negative number.
                int work = get_data[2] + (get_data[3] << 8) + (get_data[4] << 16) + (get_data[5] << 24);
                feed_data = work.ToString();
                work = get_data[6] + (get_data[7] << 8) + (get_data[8] << 16) + (get_data[9] << 24);
                cut_data = work.ToString();
                // Byte 10 is taken as is. Byte 11 is divided by 10, so 123 becomes 12.3, formatted
                // by ToString in the current culture.
                work = get_data[10];
                temp_data = work.ToString();
                Double work2 = get_data[11];
                work2 /= 10;
                volt_data = work2.ToString();

                // Byte 12 gives the serial length, and the serial text starts at byte 13.
                serlength = get_data[12];

                // The serial is copied only when its length is below read_data.Length, which
                // leaves room for the 0 written after it. Otherwise serial_data stays empty but
                // ret is still true. For example, a 30-byte reply gives 16 bytes of room, so a
                // serial length of up to 15 fits.
                if (read_data.Length > serlength)
                {
                    for (i = 0; i < serlength; i++)
                    {
                        read_data[i] = get_data[13 + i];
                    }
                    read_data[i] = 0;

                    Encoding enc = Encoding.GetEncoding("Shift_JIS");            //シフトJIS
                    // Only serlength bytes are decoded, so the trailing 0 is not part of the
                    // string.
                    serial_data = enc.GetString(read_data, 0, serlength);
                }

                ret = true;
            }
            else
            {
                ret = false;
            }

            return (ret, feed_data, cut_data, temp_data, volt_data, serial_data);
        }

        /// <summary>
        /// SK5のメンテナンス情報を取得する
        /// </summary>
        public static async Task<(bool, string, string, string, string, string, string, string)> Ether_MaintenanceDataLoad_SK5(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[48];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, length = 0;
            bool ret = false;
            string feed_data = "";
            string cut_data = "";
            string temp_data = "";
            string volt_data = "";
            string power_count_data = "";
            string ticket_count_data = "";
            string retract_count_data = "";

            if (ip == null || ip == "") { return (false, feed_data, cut_data, temp_data, volt_data, power_count_data, ticket_count_data, retract_count_data); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, feed_data, cut_data, temp_data, volt_data, power_count_data, ticket_count_data, retract_count_data); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, feed_data, cut_data, temp_data, volt_data, power_count_data, ticket_count_data, retract_count_data); }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, feed_data, cut_data, temp_data, volt_data, power_count_data, ticket_count_data, retract_count_data);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.NEW_MAINTENANCE_DATA_GET, 0, global.NEW_MAINTENANCE_DATA_GET.Length);
                    // Read is called directly here, so a read failure or timeout goes to the catch
                    // and fails the whole call instead of being retried.
                    length = ns.Read(get_data, 0, get_data.Length);

                    // A reply counts when it is longer than 25 bytes and starts with 0x10 0x02.
                    // Otherwise the request is sent again, up to ten times.
                    if ((length > 0) && (length > 25) && (get_data[0] == 0x10) && (get_data[1] == 0x02))
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, feed_data, cut_data, temp_data, volt_data, power_count_data, ticket_count_data, retract_count_data);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            if (length > 25)
            {
                // Bytes 2 to 11 follow the same layout as in Ether_MaintenanceDataLoad, with
                // little-endian counters, a raw byte and a byte divided by 10. Three more 32-bit
                // counters follow.
                int work = get_data[2] + (get_data[3] << 8) + (get_data[4] << 16) + (get_data[5] << 24);
                feed_data = work.ToString();
                work = get_data[6] + (get_data[7] << 8) + (get_data[8] << 16) + (get_data[9] << 24);
                cut_data = work.ToString();
                work = get_data[10];
                temp_data = work.ToString();
                Double work2 = get_data[11];
                work2 /= 10;
                volt_data = work2.ToString();
                // Bytes 12 to 15 go to ticket_count_data and bytes 16 to 19 to power_count_data.
                // The returned tuple lists power before ticket, so callers must take the items by
                // position in that order.
                work = get_data[12] + (get_data[13] << 8) + (get_data[14] << 16) + (get_data[15] << 24);
                ticket_count_data = work.ToString();
                work = get_data[16] + (get_data[17] << 8) + (get_data[18] << 16) + (get_data[19] << 24);
                power_count_data = work.ToString();
                // Bytes 20 to 23 give the retract count, and no byte after 23 is read.
                work = get_data[20] + (get_data[21] << 8) + (get_data[22] << 16) + (get_data[23] << 24);
                retract_count_data = work.ToString();

                ret = true;
            }
            else
            {
                ret = false;
            }

            return (ret, feed_data, cut_data, temp_data, volt_data, power_count_data, ticket_count_data, retract_count_data);
        }

        /// <summary>
        /// 製造番号を取得する
        /// </summary>
        public static async Task<(bool, string)> Ether_IDNumberLoad(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[48];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, length = 0;
            bool ret = false;
            string serial = "";

            if (ip == null || ip == "") { return (false, serial); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, serial); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, serial); }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, serial);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.ID_NUMBER_GET, 0, global.ID_NUMBER_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);

                    // A reply is accepted when it is longer than 3 bytes and starts with 255
                    // followed by 6. Otherwise the request is retried, up to ten times.
                    if (length > 0 && length > 3 && get_data[0] == 255 && get_data[1] == 6)
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, serial);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            // Everything after the two leading bytes, up to the read length, is the serial. A
            // 10-byte reply gives get_data[2] to get_data[9], 8 bytes, which are decoded as
            // Shift_JIS.
            if (length > 3)
            {
                byte[] work = new byte[length - 2];

                if (work.Length != 0)
                {
                    for (i = 0; i < length - 2; i++)
                    {
                        work[i] = get_data[2 + i];
                    }

                    Encoding enc = Encoding.GetEncoding("Shift_JIS");            //シフトJIS
                    serial = enc.GetString(work);
                }

                ret = true;
            }
            else
            {
                ret = false;
            }

            return (ret, serial);
        }

        /// <summary>
        /// 基板番号を取得する
        /// </summary>
        public static async Task<(bool, string)> Ether_BoardNumberLoad(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[48];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, j, length = 0;
            bool ret = false;
            string board = "";

            if (ip == null || ip == "") { return (false, board); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, board); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, board); }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, board);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.PRINTER_BOARD_NUMBER_GET, 0, global.PRINTER_BOARD_NUMBER_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);

                    if (length > 0)
                    {
                        for (j = 0; j < length; j++)
                        {
                            if (get_data[j] < 32)
                            {
                                ret = false;
                                break;
                            }
                        }

                        if (ret == false)
                        {
                            break;
                        }

                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, board);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            // Any positive length from the last read is decoded whole as Shift_JIS, starting at
            // byte 0, with no framing bytes removed.
            if (length > 0)
            {
                Encoding enc = Encoding.GetEncoding("Shift_JIS");            //シフトJIS
                board = enc.GetString(get_data, 0, length);

                ret = true;
            }
            else
            {
                ret = false;
            }

            return (ret, board);
        }

        /// <summary>
        /// BLE名を取得する
        /// </summary>
        public static async Task<(bool, byte, string, string)> Ether_BLENameGet(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[48];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int length = 0;
            bool ret = false;
            const byte PAIR_DEFAULT = 0x30;
            byte pair = PAIR_DEFAULT;
            string pass_word = "";
            string ble_name = "";

            if (ip == null || ip == "") { return (false, pair, pass_word, ble_name); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, pair, pass_word, ble_name); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, pair, pass_word, ble_name); }

                for (var i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, pair, pass_word, ble_name);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (var i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.BLE_NAME_GET, 0, global.BLE_NAME_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);

                    // The acceptance rule matches Ether_IDNumberLoad: more than 3 bytes, starting
                    // with 255 and then 6.
                    if (length > 0 && length > 3 && get_data[0] == 255 && get_data[1] == 6)
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, pair, pass_word, ble_name);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            // The name is bytes 2 to length-1 of the reply, decoded as Shift_JIS. A 12-byte reply
            // yields a 10-byte name.
            if (length > 3)
            {
                byte[] work = new byte[length - 2];

                if (work.Length != 0)
                {
                    for (var i = 0; i < length - 2; i++)
                    {
                        work[i] = get_data[2 + i];
                    }

                    Encoding enc = Encoding.GetEncoding("Shift_JIS");            //シフトJIS
                    ble_name = enc.GetString(work);
                }

                ret = true;
            }
            else
            {
                ret = false;
            }

            return (ret, pair, pass_word, ble_name);
        }

        /// <summary>
        /// ラベルパラメータを取得する
        /// </summary>
        public static async Task<(bool, int, int, int, int)> Ether_LabelParameterLoad(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[48];
            TcpClient tcp = null;
            NetworkStream ns = null;
            // length here is a label parameter read from the reply, not a byte count.
            int height = 0, length = 0, green_pos = 0, pitch_distance = 0;

            if (ip == null || ip == "") { return (false, height, length, green_pos, pitch_distance); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, height, length, green_pos, pitch_distance); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, height, length, green_pos, pitch_distance); }

                for (var i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, height, length, green_pos, pitch_distance);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (var i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.LABEL_GET, 0, global.LABEL_GET.Length);

                    // A reply counts when bytes 0 and 1 are 0x10 0x02 and bytes 6 and 7 are 0x10
                    // 0x03, framing four data bytes. The read count itself is only checked to be
                    // positive.
                    if (await ReadStreamAsync(ns, get_data) > 0 && get_data[0] == 0x10 && get_data[1] == 0x02 && get_data[6] == 0x10 && get_data[7] == 0x03)
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, height, length, green_pos, pitch_distance);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            // loop_flg still being true means no framed reply arrived within the ten attempts. The
            // zero defaults then go back with false.
            if (loop_flg == true)
            {
                return (false, height, length, green_pos, pitch_distance);
            }
            else
            {
                // Bytes 2 to 5 map in order to height, length, green_pos and pitch_distance, each
                // in the range 0 to 255.
                height = get_data[2];
                length = get_data[3];
                green_pos = get_data[4];
                pitch_distance = get_data[5];
            }

            return (true, height, length, green_pos, pitch_distance);
        }

        /// <summary>
        /// プリンターの状態を取得する
        /// </summary>
        public static async Task<(bool, uint)> Ether_PrinterStatusRead(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[48];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int length = 0;
            uint status = 0;

            if (ip == null || ip == "") { return (false, status); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, status); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, status); }

                for (var i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, status);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (var i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.PRINTER_STATUS_GET, 0, global.PRINTER_STATUS_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);

                    // Only an 8-byte reply is accepted, with 0x10 0x02 at bytes 0 and 1 and 0x10
                    // 0x03 at bytes 6 and 7.
                    if (length > 0 && length == 8 && get_data[0] == 0x10 && get_data[1] == 0x02 && get_data[6] == 0x10 && get_data[7] == 0x03)
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, status);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            // A last read of fewer than 8 bytes, including -1, gives (false, 0).
            if (length < 8)
            {
                return (false, status);
            }

            // Byte 3 selects one code, and for 0x34 byte 4 selects a sub-code. Each known code
            // sets exactly one bit, and sub-codes 0x33 and 0x34 both set 0x20. An unknown code
            // still returns true, with status 0. For example, bytes 3 and 4 of 0x34 0x31 give
            // 0x08.
            if (get_data[3] == 0x34)
            {
                if (get_data[4] == 0x30)
                {
                    status |= 0x40;
                }
                else if (get_data[4] == 0x31)
                {
                    status |= 0x08;
                }
                else if (get_data[4] == 0x32)
                {
                    status |= 0x10;
                }
                else if (get_data[4] == 0x33)
                {
                    status |= 0x20;
                }
                else if (get_data[4] == 0x34)
                {
                    status |= 0x20;
                }
            }
            else if (get_data[3] == 0x35)
            {
                status |= 0x80;
            }
            else if (get_data[3] == 0x33)
            {
                status |= 0x04;
            }
            else if (get_data[3] == 0x32)
            {
                status |= 0x02;
            }
            else if (get_data[3] == 0x31)
            {
                status |= 0x01;
            }
            else if (get_data[3] == 0x36)
            {
                status |= 0x0400;
            }
            else if (get_data[3] == 0x37)
            {
                status |= 0x0100;
            }
            else if (get_data[3] == 0x38)
            {
                status |= 0x0200;
            }

            return (true, status);
        }

        /// <summary>
        /// プリンターのリアルタイムステータスを取得する
        /// </summary>
        public static async Task<(bool, uint)> Ether_PrinterRealStatusRead(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[48];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int length = 0;
            uint status = 0;

            if (ip == null || ip == "") { return (false, status); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, status); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, status); }

                for (var i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, status);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (var i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.PRINTER_REAL_STATUS_GET, 0, global.PRINTER_REAL_STATUS_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);

                    // Only a 6-byte reply starting with 0x10 0x0F is accepted. Bytes 2 to 5 carry
                    // the flag bits tested below.
                    if (length > 0 && length == 6 && get_data[0] == 0x10 && get_data[1] == 0x0f)
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, status);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            if (length < 6)
            {
                return (false, status);
            }

            // This else-if chain sets at most one bit, taken from the first flag that matches in
            // the listed order. For example, byte 4 = 0x41 sets 0x10, and its 0x40 flag is never
            // examined.
            if ((get_data[4] & 0x01) != 0x00)
            {
                status |= 0x10;
            }
            else if ((get_data[4] & 0x02) != 0x00)
            {
                status |= 0x2000;
            }
            else if ((get_data[4] & 0x80) != 0x00)
            { 
                status |= 0x08;
            }
            else if ((get_data[4] & 0x40) != 0x00)
            { 
                status |= 0x20;
            }
            else if ((get_data[5] & 0x01) != 0x00)
            { 
                status |= 0x80;
            }
            else if ((get_data[5] & 0x04) != 0x00)
            { 
                status |= 0x4000;
            }
            else if ((get_data[3] & 0x01) != 0x00)
            { 
                status |= 0x04;
            }
            else if ((get_data[2] & 0x01) != 0x00)
            { 
                status |= 0x02;
            }
            else if ((get_data[2] & 0x40) != 0x00)
            { 
                status |= 0x02;
            }
            else if ((get_data[2] & 0x20) != 0x00)
            { 
                status |= 0x0100;
            }
            else if ((get_data[2] & 0x04) != 0)
            { 
                status |= 0x01;
            }

            // The two flags in byte 3 are tested apart from the chain, so they add 0x1000 and
            // 0x0800 to whatever bit it set. With none of the checked bits set in bytes 4 and 5,
            // byte 3 = 0x61 gives 0x04 | 0x1000 | 0x0800 = 0x1804.
            if ((get_data[3] & 0x20) != 0)
            { 
                status |= 0x1000;
            }

            if ((get_data[3] & 0x40) != 0)
            { 
                status |= 0x0800;
            }

            return (true, status);
        }

        /// <summary>
        /// プリンターのバッテリー残量を取得する
        /// </summary>
        public static async Task<(bool, int)> Ether_PrinterBatteryRead(string ip, int port)
        {
            bool loop_flg = true;
            byte[] get_data = new byte[48];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int i, length = 0;
            int capacity = -1;

            if (ip == null || ip == "") { return (false, capacity); }
            if (ip[0] < '0' || ip[0] > '9') { return (false, capacity); }
            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return (false, capacity); }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return (false, capacity);
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (i = 0; (i < 10) && loop_flg == true; i++)
                {
                    await ns.WriteAsync(global.PRINTER_BATTERY_GET, 0, global.PRINTER_BATTERY_GET.Length);
                    length = await ReadStreamAsync(ns, get_data);

                    // Only an 8-byte reply is accepted: 0x10 0x02, then 0x42 0x54, then two bytes,
                    // then 0x10 0x03. Of the middle two bytes, only byte 4 is read.
                    if (length > 0 && length == 8 && get_data[0] == 0x10 && get_data[1] == 0x02 && get_data[2] == 0x42 && get_data[3] == 0x54 && get_data[6] == 0x10 && get_data[7] == 0x03)
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }
            catch
            {
                return (false, capacity);
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            if (length < 8)
            {
                return (false, capacity);
            }
            // Byte 4 must be one of the ASCII digits '0' to '3', and it becomes 0 to 3, so 0x32
            // gives 2. Any other value fails with capacity -1.
            if (get_data[4] < 0x30 || get_data[4] > 0x33)
            {
                return (false, capacity);
            }
            capacity = get_data[4] - 0x30;

            return (true, capacity);
        }

        /// <summary>
        /// プリンター本体情報などを取得する
        /// </summary>
        public static async Task<bool> Ether_read_info_string(string ip, int port)
        {
            bool loop_flg = true;
            // work takes the whole reply, up to 256 bytes. get_data is a one-byte holder for the
            // byte being examined.
            byte[] work = new byte[256];
            byte[] get_data = new byte[1];
            TcpClient tcp = null;
            NetworkStream ns = null;
            int length = 0;
            int index;
            int i, j;

            if (ip == null || ip == "") { return false; }
            if (ip[0] < '0' || ip[0] > '9') { return false; }

            try
            {
                tcp = new TcpClient(ip, port);
                if (tcp == null) { return false; }

                for (i = 0; i < 10; i++)
                {
                    if (tcp.Connected == true) { break; }
                    DelayData.Delay(100);
                }

                ns = tcp.GetStream();
                if (ns == null)
                {
                    if (tcp != null) { tcp.Close(); }
                    return false;
                }
                ns.ReadTimeout = 50;
                ns.WriteTimeout = 50;

                for (j = 0; (j < 10) && loop_flg == true; j++)
                {
                    // This sends the same request as Ether_BLENameGet, but keeps the raw reply for
                    // the record parsing below.
                    await ns.WriteAsync(global.BLE_NAME_GET, 0, global.BLE_NAME_GET.Length);
                    length = await ReadStreamAsync(ns, work);

                    // Any positive read ends the attempts. A result of 0 or -1 sends the request
                    // again, up to ten times.
                    if (length > 0)
                    {
                        loop_flg = false;
                    }
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                if (ns != null) { ns.Close(); }
                if (tcp != null) { tcp.Close(); }
            }

            if (length == 0)
            {
                return false;
            }

            // The reply is parsed as a run of records. A marker byte of 1, 2 or 3 picks a slot of
            // global.read_setting_str, and the bytes after it, up to the next byte below 0x20,
            // form its text at one char per byte. Parsing stops at the first byte that is not a
            // marker.
            for (i = 0; i < work.Length; i++)
            {
                get_data[0] = work[i];
                if (get_data[0] > 0 && get_data[0] < 4)
                {
                    index = get_data[0];

                    // The slot is cleared before it is filled, so a repeated marker keeps only the
                    // text of its last record.
                    global.read_setting_str[index] = "";

                    for (j = i + 1; j < work.Length; j++)
                    {
                        if (work[j] < 0x20)
                        {
                            break;
                        }
                        else
                        {
                            global.read_setting_str[index] += ((char)(work[j])).ToString();
                        }
                    }
                    // Setting i to j-1 lets the loop's i++ land on the byte that ended the text,
                    // which is then read as the next marker. For example, 01 'A' 'B' 02 'C' 00
                    // stores "AB" in slot 1 and "C" in slot 2, then stops at the 00 with i = 5.
                    if (j < work.Length)
                    {
                        i = j - 1;
                    }
                }
                else
                {
                    break;
                }
            }

            // i is 0 only when the first byte is not a marker. In that case no slot was written
            // and false is returned.
            if (i == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ストリームを非同期で読み取る
        /// </summary>
        public static async Task<int> ReadStreamAsync(NetworkStream ns, byte[] tmp)
        {
            // No await runs inside, so the read happens on the calling thread and the returned
            // Task has already completed when the caller awaits it.
            try
            {
                // Returns the byte count of a single read, 0 when the peer has closed the
                // connection, and -1 on any exception or a read longer than ReadTimeout, which
                // only the synchronous read keeps. One read can hold less than a full reply.
                int recv = ns.Read(tmp, 0, tmp.Length);
                if (recv > 0) { return recv; }
                else { return 0; }
            }
            catch
            {
                return -1;
            }
        }
    }
}
