/*
 * Sends raw command bytes to Windows printers through the print spooler and reads their replies to
 * learn type, firmware version, maintenance counters, serial numbers, Bluetooth settings, label
 * parameters, battery and status. Most query methods first fetch the printer's port name. A name
 * that starts with a digit goes to a SelectData Ether_ counterpart with a port number. Otherwise
 * the method makes up to ten attempts, each one checking the printer is online, deleting spooler
 * jobs flagged 0x04, sending a command array from global, pausing and polling ReadRawData up to
 * ten times for a reply whose framing it accepts. The parsed reply comes back as a tuple whose
 * bool reports success. The spooler helpers open a handle with the full access mask and close it
 * when they finish, and read_info_string writes into the shared global.read_setting_str array.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

using System.Drawing;
using System.Windows.Forms;

namespace UtilityMenu
{
    /// <summary>
    /// The class holds no fields, only the access constant, so its methods share no state of their
    /// own. The state they do share lives in global: the command arrays they send and
    /// read_setting_str. Each method takes a printer name or a handle, so they can be called in any
    /// order.
    /// </summary>
    public static class PrintData
    {
        // STANDARD_RIGHTS_REQUIRED | PRINTER_ACCESS_ADMINISTER | PRINTER_ACCESS_USE
        private const int PRINTER_ALL_ACCESS = 0x000F000C;

        /// <summary>
        /// Reads level-2 printer information with the two-call GetPrinter pattern: a call with no
        /// buffer reports the size, a buffer of that size is allocated, and a second call fills it.
        /// Throws Win32Exception when OpenPrinter or the second GetPrinter fails, and a plain
        /// Exception when no size is reported. The handle and buffer are released in the finally
        /// block on every path that got past OpenPrinter.
        /// </summary>
        public static DllWrapper.PRINTER_INFO_2 GetPrinterInfo(string printerName)
        {
            IntPtr hPrinter;
            // The defaults ask for the full access mask with no data type or device mode. If the
            // account lacks those rights, OpenPrinter fails and this method throws.
            DllWrapper.PRINTER_DEFAULTS defaults = new DllWrapper.PRINTER_DEFAULTS();
            defaults.pDatatype = IntPtr.Zero;
            defaults.pDevMode = IntPtr.Zero;
            defaults.DesiredAccess = PRINTER_ALL_ACCESS;

            // プリンターにアクセスする
            if (!DllWrapper.OpenPrinter(printerName, out hPrinter, ref defaults))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            // Starts as IntPtr.Zero so the finally block can free it even when the size query
            // throws before anything is allocated; FreeHGlobal does nothing for IntPtr.Zero.
            IntPtr p = IntPtr.Zero;

            try
            {
                // The first GetPrinter call passes a null buffer and a size of zero. Its bool
                // result is not checked because only bytesNeeded is used from it.
                int bytesNeeded;
                // サイズを知る
                DllWrapper.GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out bytesNeeded);
                if (bytesNeeded <= 0)
                    throw new Exception("失敗しました。");

                // プリンタ構成情報を格納するバッファを確保
                p = Marshal.AllocHGlobal(bytesNeeded);

                // プリンタ構成情報を取得する
                int dummy;
                // The out count from this call is not needed, since bytesNeeded has already sized
                // the buffer.
                if (!DllWrapper.GetPrinter(hPrinter, 2, p, bytesNeeded, out dummy))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // The conversion runs inside the try, so it reads the buffer before the finally
                // block frees it.
                DllWrapper.PRINTER_INFO_2 a;
                // 取得した情報を構造体に変換する
                a = (DllWrapper.PRINTER_INFO_2)Marshal.PtrToStructure(p, typeof(DllWrapper.PRINTER_INFO_2));

                // Returning from inside the try still runs the finally block, so the handle is
                // closed and the buffer freed after the struct has been built.
                return (a);
            }
            finally
            {
                // プリンタへのアクセスを終了する
                DllWrapper.ClosePrinter(hPrinter);

                // 確保したバッファを開放する
                Marshal.FreeHGlobal(p);
                p = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Returns the port name from GetPrinterInfo, or null when any exception is thrown, for
        /// example when the printer cannot be opened. The query methods test the first character of
        /// this value to choose between the network path and the spooler path, so a null here sends
        /// them down the spooler path.
        /// </summary>
        public static string GetPortName(string printer)
        {
            string portname;
            try
            {
                DllWrapper.PRINTER_INFO_2 a = GetPrinterInfo(printer);
                portname = a.pPortName;
            }
            catch
            {
                // The catch has no filter, so every kind of failure becomes null and the error
                // detail does not reach the caller.
                return null;
            }

            return portname;
        }

        // RAWデータの送信
        public static bool SendBytesToPrinter(string szPrinterName, byte[] pBytes, int dwCount)
        {
            // Sends pBytes as one RAW document. It opens the printer, starts a document and a
            // page, writes dwCount bytes, then ends the page, ends the document and closes the
            // handle. Because the calls are nested, each End or Close call runs only if its
            // matching Start or Open succeeded. A null szPrinterName throws at the Normalize call.
            int dwWritten = 0; // 書き込みバイト数
            IntPtr pPrinter = new IntPtr(0);
            DllWrapper.DOCINFOA di = new DllWrapper.DOCINFOA();
            // Stays false unless WritePrinter runs and succeeds; a failure at open, document start
            // or page start leaves it false. The byte count in dwWritten is not compared with
            // dwCount.
            bool bSuccess = false;

            DllWrapper.PRINTER_DEFAULTS defaults = new DllWrapper.PRINTER_DEFAULTS();
            defaults.pDatatype = IntPtr.Zero;
            defaults.pDevMode = IntPtr.Zero;
            defaults.DesiredAccess = PRINTER_ALL_ACCESS;

            // ドキュメント情報構造の pDocName および pDataType メンバを
            // それぞれドキュメント名 と "RAW" データタイプに指定
            di.pDocName = "VELNERIX RAW Document";
            // The RAW data type has the spooler pass the bytes through unchanged, so the command
            // bytes reach the printer exactly as built.
            di.pDataType = "RAW";

            // プリンタのハンドルを取得。szPrinterName にはプリンタ名が入っている
            if (DllWrapper.OpenPrinter(szPrinterName.Normalize(), out pPrinter, ref defaults))
            {
                // ドキュメント開始
                if (DllWrapper.StartDocPrinter(pPrinter, 1, di))
                {
                    // ページ開始
                    if (DllWrapper.StartPagePrinter(pPrinter))
                    {
                        // プリンタに文字列データを送信
                        bSuccess = DllWrapper.WritePrinter(pPrinter, pBytes, dwCount, out dwWritten);
                        // The page is ended even when WritePrinter failed, so that the document
                        // and handle can still be closed in order.
                        DllWrapper.EndPagePrinter(pPrinter);
                    }
                    DllWrapper.EndDocPrinter(pPrinter);
                }
                DllWrapper.ClosePrinter(pPrinter);
            }

            // 送信が失敗したとき、呼び出し側にその旨を通知するために FALSE を返す
            if (bSuccess == false)
            {
                int dwError = Marshal.GetLastWin32Error();
            }
            return bSuccess;
        }

        //ファイルデータをプリンターに送る
        public static bool SendFileToPrinter(string szPrinterName, string szFileName)
        {
            // Reads the whole file into memory and sends it in one call through
            // SelectData.SendBytesToPrinter. FileStream throws if the file cannot be opened, and
            // Convert.ToInt32 throws OverflowException for files of 2 GB or more, so these cases
            // end in an exception rather than a false result.
            FileStream fs = new FileStream(szFileName, FileMode.Open, FileAccess.Read);
            // バイナリリーダーでファイルを開く
            BinaryReader br = new BinaryReader(fs);
            // This array is replaced by the ReadBytes result below, which can be shorter than
            // nLength if fewer bytes are available.
            Byte[] bytes = new Byte[fs.Length];
            // ファイルの長さを取得
            int nLength = Convert.ToInt32(fs.Length);
            // ファイルの全バイトを読み取る
            bytes = br.ReadBytes(nLength);
            // 読み取ったデータをプリンタへ送る
            bool success = SelectData.SendBytesToPrinter(szPrinterName, bytes, nLength);
            // Disposing the BinaryReader also closes the FileStream it wraps.
            br.Dispose();

            return success;
        }

        /// <summary>
        /// Converts a bitmap into a monochrome raster frame and sends it. The data buffer uses the
        /// width rounded up to whole bytes and the height rounded up to a multiple of 24 rows. For
        /// a 100×50 image, width_bytes is 13, line_times is 3 and bytes_size is 13 × 72 = 936. The
        /// frame is built before the online check, and that check is the only thing that can stop
        /// the send.
        /// </summary>
        public static bool SendImageToPrinter(string szPrinterName, Bitmap bmp)
        {
            int width = bmp.Width;
            int height = bmp.Height;

            int x, y;

            // バイト単位に切り上げたビットマップデータの幅
            int width_bytes = width / 8;
            // Eight pixels go in each byte, so a width of 100 gives 12 bytes and then 13 after
            // rounding up.
            if ((width % 8) != 0)
            {
                width_bytes++;
            }

            // バイト単位に切り上げたビットマップデータのサイズ
            int line_times = height / 24;
            if ((height % 24) != 0)
            {
                line_times++;
            }
            // Rounded up to whole 24-row bands, so for a height of 50 the data buffer holds 72
            // rows.
            int bytes_size = width_bytes * (line_times * 24);
            byte[] data = new byte[bytes_size];

            // モノクロビットマップデータを取得する
            ImageData.GetBitmap(bmp, width_bytes, ref data);

            // ESC/POSコマンド生成
            byte[] obj = new byte[bytes_size + 2048];
            // The output buffer has 2048 spare bytes over bytes_size. The header and trailer take
            // 11 bytes and the raster at most width × height ≤ bytes_size, so the frame fits. From
            // here on, width means the number of bytes sent per row, capped at 72, not pixels.
            if (width_bytes > 72)
            {
                width = 72;
            }
            else
            {
                width = width_bytes;
            }
            // Height is capped at 16000 rows, so taller images are cut off at the bottom.
            if (height > 16000)
                height = 16000;

            // dw is the write position, and its final value is the frame length passed to
            // SendBytesToPrinter.
            int dw = 0;
            {
                // 共通ヘッダ
                obj[dw++] = 0x1C;
                obj[dw++] = 0x51;
                obj[dw++] = 0x02;

                obj[dw++] = 0x1B;
                obj[dw++] = 0x62;
                // The row width in bytes is sent as a single byte; the cap of 72 keeps it within
                // range.
                obj[dw++] = (byte)width;	// 幅（バイト数）
                // The height follows as two bytes, low byte first: 50 rows gives 0x32 0x00 and 300
                // rows gives 0x2C 0x01.
                obj[dw++] = (byte)(height & 0xFF);	// 高さ

                obj[dw++] = (byte)((height >> 8) & 0xFF);

                // ビットを反転させてコピー
                for (y = 0; y < height; y++)
                {
                    // x runs over the full row stride so that data is indexed as width_bytes × y +
                    // x. When the cap applied, only the first width bytes of each row are emitted.
                    for (x = 0; x < width_bytes; x++)
                    {
                        if (x < width)
                        {
                            // XOR with 0xFF inverts every bit, so 0x0F becomes 0xF0.
                            obj[dw++] = (byte)(data[width_bytes * y + x] ^ 0xFF);
                        }
                    }
                }
                // Trailer bytes. For the 100×50 example the frame is 8 header bytes, 13 × 50
                // raster bytes and 3 trailer bytes, 661 bytes in all.
                obj[dw++] = 0x1C;
                obj[dw++] = 0x52;
                obj[dw++] = 0x02;
            }
            // An offline printer makes the method return false before anything is sent.
            if (SelectData.CheckPrinterOnline(szPrinterName) == false)
            {
                return false;
            }
            return SelectData.SendBytesToPrinter(szPrinterName, obj, dw);
        }

        // キュー状況確認

        public static bool CheckPrinterJob(string szPrinterName)
        {
            // Returns true only when the printer opens and EnumJobs, called with no buffer,
            // succeeds and reports zero jobs. A failed open, a failed call or any reported job
            // gives false. Jobs flagged 0x04 are deleted before the count is taken.
            uint pcByteNeeded, pcReturned;
            IntPtr pPrinter = new IntPtr(0);

            bool jobstatus = false;


            DllWrapper.PRINTER_DEFAULTS defaults = new DllWrapper.PRINTER_DEFAULTS();
            defaults.pDatatype = IntPtr.Zero;
            defaults.pDevMode = IntPtr.Zero;
            defaults.DesiredAccess = PRINTER_ALL_ACCESS;

            // プリンターのハンドルを取得。szPrinterName にはプリンタ名が入っている
            if (DllWrapper.OpenPrinter(szPrinterName.Normalize(), out pPrinter, ref defaults))
            {
                {
                    // DeleteStuckPrintJobs opens its own handle by name, so it can run while
                    // pPrinter is still open.
                    DeleteStuckPrintJobs(szPrinterName);

                    // Only the success flag and pcReturned are used from this call; pcByteNeeded
                    // is ignored.
                    jobstatus = DllWrapper.EnumJobs(pPrinter, 0, 0xFFFFFFFF, 1, IntPtr.Zero, 0, out pcByteNeeded, out pcReturned);

                    if (jobstatus == true)
                    {
                        if (pcReturned == 0)
                        {
                            jobstatus = true;
                        }
                        else
                        {
                            jobstatus = false;
                        }
                    }
                }
                DllWrapper.ClosePrinter(pPrinter);
            }

            // 送信が失敗したとき、呼び出し側にその旨を通知するために FALSE を返す
            if (jobstatus == false)
            {
                int dwError = Marshal.GetLastWin32Error();
            }

            return jobstatus;
        }

        /// <summary>
        /// Asks the printer for its type string. On the spooler path it sends
        /// global.PRINTER_TYPE_GET and waits for a reply whose first byte is 0x5F. The bytes after
        /// the first byte, minus the last one, are decoded as Shift_JIS. The bool is true only
        /// after that decoding, and the string is empty on failure.
        /// </summary>
        public async static Task<(bool, string)> PrinterTypeLoad(string printer)
        {
            int work = 0;
            bool loop_flg = true;
            byte[] cmdByte = new byte[32];
            string PrintTypeStr = "";
            string str;
            bool signal;


            str = GetPortName(printer);
            // A port name starting with a digit is treated as a network address and handled by the
            // Ether_ method. If no port number can be taken from it, false is returned without
            // trying the spooler path. A printer without a port name (unknown, or no rights) takes
            // the spooler path, whose online check fails.
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_PrinterTypeLoad(str, port);
                }

                return (false,PrintTypeStr);
            }

            // loop_flg is shared by the outer send loop and the inner read loop, so clearing it
            // ends both. An attempt whose ten reads bring no accepted reply falls through to the
            // next j and sends the command again. That allows at most 10 sends and 100 reads.
            for (int j = 0; j < 10 && loop_flg; j++) //なんとなく10回までやってみる
            {
                // An offline printer ends the method at once; it does not count as one failed
                // attempt.
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false,PrintTypeStr);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                // The send result is overwritten by the first read without being checked, so a
                // failed send still goes on to the read loop.
                signal = SelectData.SendBytesToPrinter(printer, global.PRINTER_TYPE_GET, global.PRINTER_TYPE_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++) //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    // A failed read ends all attempts at once; no further read or resend follows.
                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    // A non-empty reply that does not start with 0x5F is ignored, and the next
                    // read is tried.
                    if (signal && work > 0 && cmdByte[0] == 0x5F)                                           //すごくマズそうだが入力があるはず。
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }

            // With fewer than two bytes there is nothing left to decode once the first and last
            // bytes are dropped.
            if (work < 2)
            {
                return (false,PrintTypeStr);
            }
            // Example: a 7-byte reply gives work = 5, so bytes 1 to 5 are decoded.
            work -= 2;                                                                          //余分な2バイト削除

            {
                byte[] data = new byte[work];
                for (int i = 0; i < work; i++)
                {
                    data[i] = cmdByte[i + 1];
                }
                // Encoding.GetEncoding throws if the Shift_JIS code page is not available to the
                // runtime.
                Encoding enc = Encoding.GetEncoding("Shift_JIS");
                PrintTypeStr = enc.GetString(data);

                return (true, PrintTypeStr);
            }
        }

        /// <summary>
        /// Asks for the firmware version with global.PRINTER_ROM_GET. Only a reply of exactly 7
        /// bytes starting with '_' 'V' is accepted. The string is made from bytes 1 to 5, and the
        /// number is built from three digit bytes. A number of zero or less leaves the returned
        /// bool as it was after the last read.
        /// </summary>
        public async static Task<(bool,string,int)> PrinterRomLoad(string printer)
        {
            int work = 0;
            bool loop_flg = true;
            bool signal = false;
            byte[] cmdByte = new byte[32];
            string RomTypeStr = "";
            int RomTypeInt = 0;
            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                {
                    int port = SelectData.GetPortNumber(str);
                    if (port != -1)
                    {
                        return await SelectData.Ether_PrinterRomLoad(str, port);
                    }

                    return (false,RomTypeStr,RomTypeInt);
                }
            }

            for (int j = 0; j < 10 && loop_flg; j++) //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false,RomTypeStr,RomTypeInt);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.PRINTER_ROM_GET, global.PRINTER_ROM_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0)                                                                         //7バイト受け取れれば、かつバージョンが来れば
                    {
                        // Any other non-empty reply resets work to 0, so if no later read replaces
                        // it, the unaccepted reply never reaches the parsing step.
                        if (work == 7 && cmdByte[0] == '_' && cmdByte[1] == 'V')                                    //バージョンが読める文字であるのかチェック
                        {
                            loop_flg = false;
                            break;
                        }
                        else
                            work = 0;
                    }
                }
            }

            // After an accepted reply, work is 7 here, so 5 bytes are decoded into the string.
            if (work >= 2)
            {
                work -= 2;                                                                                          //余分な2バイト削除

                byte[] tmp = new byte[work];
                for (int i = 0; i < work; i++)
                {
                    tmp[i] = cmdByte[i + 1];
                }

                Encoding enc = Encoding.GetEncoding("Shift_JIS");
                RomTypeStr = enc.GetString(tmp);

                // The digits at positions 2, 4 and 5 form a three-digit number. For the bytes '_'
                // 'V' '1' '.' '2' '3' plus a final byte, the string is "V1.23" and the number is
                // 1×100 + 2×10 + 3 = 123. Position 3 is skipped. The bytes are not checked to be
                // digits before this arithmetic.
                RomTypeInt = (cmdByte[2] - '0') * 100 + (cmdByte[4] - '0') * 10 + (cmdByte[5] - '0');
                // Only a positive number sets success; otherwise signal keeps the value left by
                // the last read.
                if (RomTypeInt > 0)
                {
                    loop_flg = false;
                    signal = true;
                }
                else
                    loop_flg = true;

            }
            else { signal = false; }

            return (signal, RomTypeStr, RomTypeInt);
        }

        // SK1 装置の種別を問い合わせる
        // 判別できないときは -1 を返す
        public async static Task<int> GetSk1Type(string printer)
        {
            // Sends global.PRINTERID_READ and maps a one-byte reply: '6' and ':' give 2, '5' gives
            // 1 and '2' gives 0. Any other single byte still ends the loops but leaves -1. On the
            // network path the Ether_ result is returned unchanged. A digit-led port name without
            // a port number gives -1.
            byte[] buf = new byte[16];
            bool signal;
            int work = 0;
            bool loop_flg = true;
            int sk1_type = -1;

            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    int port_no = await SelectData.Ether_GetSk1Type(str, port);
                    sk1_type = port_no;

                    return sk1_type;

                }

                return sk1_type;
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return sk1_type;
                }

                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.PRINTERID_READ, global.PRINTERID_READ.Length);

                DelayData.Delay(400);

                for (int i = 0; i < 10 && loop_flg; i++)                                                            //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, buf);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    // work > 0 adds nothing to work == 1. Replies of any other length are skipped,
                    // and the next read is tried.
                    if (signal && work > 0 && work == 1)                                                              //得られた応答が仕様通りなら
                    {
                        if (buf[0] == '6')
                        {
                            sk1_type = 2;
                        }
                        else if (buf[0] == '5')
                        {
                            sk1_type = 1;
                        }
                        else if (buf[0] == '2')
                        {
                            sk1_type = 0;
                        }
                        else if (buf[0] == ':')                                                                     //やはり詳細不明
                        {
                            sk1_type = 2;
                        }
                        // The loops end after the first one-byte reply, whether or not its value
                        // was recognised.
                        loop_flg = false;
                        break;
                    }
                }
            }
            return sk1_type;
        }

        // デスクトップ装置の種別を問い合わせる
        // 判別できないときは -1 を返す
        public async static Task<int> GetDesktopType(string printer)
        {
            // Sends the same global.PRINTERID_READ query as GetSk1Type but reads the one-byte
            // reply against a different table: '1' gives 0, '3' gives 1, '4' gives 2 and ';' gives
            // 3. The result stays -1 for an unknown value, a failed read, an offline printer, or
            // no one-byte reply within the attempts.
            byte[] buf = new byte[16];
            bool signal = false;
            int work = 0;
            bool loop_flg = true;
            int desktop_type = -1;


            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    int port_no = await SelectData.Ether_GetDesktopType(str, port);
                    desktop_type = port_no;

                    return desktop_type;
                }

                return desktop_type;
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return desktop_type;
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.PRINTERID_READ, global.PRINTERID_READ.Length);

                DelayData.Delay(400);

                for (int i = 0; i < 10 && loop_flg; i++)                                                            //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, buf);

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0 && work == 1)                                                              //得られた応答が仕様通りなら
                    {
                        if (buf[0] == '1')                                                                          //SK1-231-○○
                        {
                            desktop_type = 0;
                        }
                        else if (buf[0] == '3')                                                                     //SK1-311-○○
                        {
                            desktop_type = 1;
                        }
                        else if (buf[0] == '4')                                                                     //SK1-261-○○
                        {
                            desktop_type = 2;
                        }
                        else if (buf[0] == ';')                                                                     //やはり詳細不明
                        {
                            desktop_type = 3;
                        }
                        loop_flg = false;
                        break;
                    }
                }
            }
            return desktop_type;
        }

        // SK1-211-ALのデスクトップ機種のメンテナンスデータを読み込み
        // feed はフィードカウント
        // cut はカットカウント
        // temp は温度
        // volt は電圧
        // serial のシリアル番号
        // SK1-211-ALのサーマル機種のメンテナンスデータを読み込み
        // feed はフィードカウント
        // cut はカットカウント
        // temp は温度
        // volt は電圧
        // serial のシリアル番号
        public async static Task<(bool,string,string,string,string,string)> MaintenanceDataLoad(string printer)
        {
            // Sends global.MAINTENANCE_DATA_GET and accepts a reply of more than 29 bytes that
            // starts 0x10 0x02. Fields sit at fixed offsets: 32-bit little-endian counters at
            // bytes 2–5 and 6–9, one byte each at 10 and 11, then a length byte at 12 followed by
            // that many serial bytes. All values are returned as strings, which are empty on
            // failure.
            int work = 0;
            bool loop_flg = true;
            int i, tmp;
            double d;
            bool signal = false;
            byte[] cmdByte = new byte[48];
            string feed = "", cut = "", temp = "", volt = "", serial = "";
            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_MaintenanceDataLoad(str, port);

                }

                return (false,feed,cut,temp,volt,serial);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false,feed,cut,temp,volt,serial);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.MAINTENANCE_DATA_GET, global.MAINTENANCE_DATA_GET.Length);


                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0)                                                                         //コマンド応答が来れば
                    {
                        if (work > 29 && cmdByte[0] == 0x10 && cmdByte[1] == 0x02)
                        {
                            loop_flg = false;
                            break;
                        }
                    }
                }
            }
            if (work > 29)
            {
                // Little-endian: the bytes 10 27 00 00 give 0x2710 = 10000. If byte 5 is 0x80 or
                // more, the shift sets the sign bit and the count prints as negative.
                tmp = cmdByte[2] | (cmdByte[3] << 8) | (cmdByte[4] << 16) | (cmdByte[5] << 24);
                feed = tmp.ToString();

                tmp = cmdByte[6] | (cmdByte[7] << 8) | (cmdByte[8] << 16) | (cmdByte[9] << 24);
                cut = tmp.ToString();

                // Byte 10 is shown as a plain number from 0 to 255.
                tmp = cmdByte[10];
                temp = tmp.ToString();

                // Byte 11 is in tenths: 245 gives "24.5" and 240 gives "24". double.ToString uses
                // the current culture, so the decimal separator can differ.
                d = cmdByte[11];
                d /= 10;
                volt = d.ToString();

                // The serial is copied only when the buffer of work − 14 bytes is longer than the
                // length byte. Example: work = 30 gives a 16-byte buffer, so a length of 10 copies
                // bytes 13–22, writes a 0 after them and decodes those 10 bytes. A length of 16 or
                // more leaves serial empty but still reports success.
                byte[] data = new byte[work - 14];
                tmp = cmdByte[12];
                if (data.Length > tmp)
                {
                    for (i = 0; i < tmp; i++)
                    {
                        data[i] = cmdByte[13 + i];
                    }
                    data[i] = 0;

                    Encoding enc = Encoding.GetEncoding("Shift_JIS");
                    serial = enc.GetString(data, 0, tmp);
                }
                signal = true;
            }
            else
                signal = false;

            return (signal, feed, cut,temp,volt,serial);
        }

        ///////////////////////////////////////////////////////////////////////

        public async static Task<(bool, string, string, string, string, string, string, string)> MaintenanceDataLoad_SK5(string printer)
        {
            // Works like MaintenanceDataLoad but sends global.NEW_MAINTENANCE_DATA_GET and accepts
            // replies longer than 25 bytes. In place of a serial string it reads three more 32-bit
            // little-endian counters, at bytes 12–15, 16–19 and 20–23.
            int work = 0;
            bool loop_flg = true;
            int tmp;
            double d;
            bool signal = false;
            byte[] cmdByte = new byte[48];
            string feed = "", cut = "", temp = "", volt = "", power_count = "", ticket_count = "", retract_count = "";
            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_MaintenanceDataLoad_SK5(str, port);

                }

                return (false, feed, cut, temp, volt, power_count, ticket_count, retract_count);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false, feed, cut, temp, volt, power_count, ticket_count, retract_count);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.NEW_MAINTENANCE_DATA_GET, global.NEW_MAINTENANCE_DATA_GET.Length);


                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0)                                                                         //コマンド応答が来れば
                    {
                        if (work > 25 && cmdByte[0] == 0x10 && cmdByte[1] == 0x02)
                        {
                            loop_flg = false;
                            break;
                        }
                    }
                }
            }
            if (work > 25)
            {
                tmp = cmdByte[2] | (cmdByte[3] << 8) | (cmdByte[4] << 16) | (cmdByte[5] << 24);
                feed = tmp.ToString();

                tmp = cmdByte[6] | (cmdByte[7] << 8) | (cmdByte[8] << 16) | (cmdByte[9] << 24);
                cut = tmp.ToString();

                tmp = cmdByte[10];
                temp = tmp.ToString();

                d = cmdByte[11];
                d /= 10;
                volt = d.ToString();

                // Bytes 12–15 go to ticket_count and bytes 16–19 to power_count. The tuple returns
                // power_count before ticket_count, so callers must read the fields in return
                // order.
                tmp = cmdByte[12] | (cmdByte[13] << 8) | (cmdByte[14] << 16) | (cmdByte[15] << 24);
                ticket_count = tmp.ToString();

                tmp = cmdByte[16] | (cmdByte[17] << 8) | (cmdByte[18] << 16) | (cmdByte[19] << 24);
                power_count = tmp.ToString();

                tmp = cmdByte[20] | (cmdByte[21] << 8) | (cmdByte[22] << 16) | (cmdByte[23] << 24);
                retract_count = tmp.ToString();

                signal = true;
            }
            else
                signal = false;

            return (signal, feed, cut, temp, volt, power_count, ticket_count, retract_count);
        }

        //IDナンバーを読み出してみる
        public async static Task<(bool, string)> IDNumberLoad(string printer)
        {
            // Sends global.ID_NUMBER_GET and accepts a reply of more than 3 bytes that starts 0xFF
            // 0x06. Everything after those two bytes is decoded as Shift_JIS; for example, a
            // 10-byte reply gives a serial from bytes 2 to 9.
            int work = 0;
            bool loop_flg = true;
            bool signal = false;
            byte[] cmdByte = new byte[48];
            string serial = "";

            string str;
            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_IDNumberLoad(str, port);
                }

                return (false,serial);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false,serial);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.ID_NUMBER_GET, global.ID_NUMBER_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0)                                                                         //IDナンバー来た？
                    {
                        if (work > 3 && cmdByte[0] == 0xFF && cmdByte[1] == 0x06)                                   //IDナンバー応答確認
                        {
                            loop_flg = false;
                            break;
                        }
                    }
                }
            }

            if (work > 3)
            {
                byte[] data = new byte[work - 2];
                // Since work > 3, the array holds at least 2 bytes, so this check always passes
                // here.
                if (data.Length > 0)
                {
                    for (int i = 0; i < (work - 2); i++)
                    {
                        data[i] = cmdByte[2 + i];
                    }
                    Encoding enc = Encoding.GetEncoding("Shift_JIS");
                    serial = enc.GetString(data);
                }
                signal = true;
            }
            else
                signal = false;

            return (signal,serial);
        }

        // 有接点リレー基板の連番を読み出してみる
        public async static Task<(bool, string)> BoardNumberLoad(string printer)
        {
            // Sends global.PRINTER_BOARD_NUMBER_GET and accepts the first non-empty reply made
            // only of bytes 0x20 and above. The whole reply is then decoded as Shift_JIS. No
            // header is checked, so any such reply counts as the board serial.
            int len = 0;
            bool loop_flg = true;
            bool signal = false;
            byte[] cmdByte = new byte[48];
            string BoardSerial = "";

            string str;
            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_BoardNumberLoad(str, port);
                }

                return (false,BoardSerial);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false,BoardSerial);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.PRINTER_BOARD_NUMBER_GET, global.PRINTER_BOARD_NUMBER_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, len) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && len > 0)                                                                         //有接点リレー基板の応答があれば
                    {
                        // A byte below 0x20 rejects the reply. signal is set to false only to
                        // leave this check, and the break below ends the read loop without
                        // clearing loop_flg, so the outer loop sends the command again.
                        for (int j1 = 0; j1 < len; j1++)
                        {
                            if (cmdByte[j1] < 0x20)
                            {
                                signal = false;
                                break;
                            }
                        }
                        if (signal == false)
                        {
                            break;
                        }
                        loop_flg = false;
                        break;
                    }
                }
            }

            // The decoded text covers bytes 0 to len − 1; for example, a 6-byte reply becomes a
            // 6-character string.
            if (len > 0)
            {
                Encoding enc = Encoding.GetEncoding("Shift_JIS");
                BoardSerial = enc.GetString(cmdByte, 0, len);

                signal = true;
            }
            else
                signal = false;

            return (signal, BoardSerial);
        }

        // Bluetooth の設定を問い合わせるコマンド送る
        public async static Task<(bool, byte, string, string)> BLENameGet(string printer)
        {
            // Sends global.BLE_NAME_GET and accepts a reply of more than 3 bytes that starts 0xFF
            // 0x06; the bytes from index 2 onward become ble_name. Only the name is parsed. On the
            // spooler path, pair is returned as its initial 48 and pass_word as empty on every
            // return.
            int work = 0, size = 0;
            bool loop_flg = true;
            bool signal = false;
            byte[] cmdByte = new byte[64];
            byte pair = 48;
            string pass_word = "";
            string ble_name = "";

            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_BLENameGet(str, port);
                }

                return (false, pair, pass_word, ble_name);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false, pair, pass_word, ble_name);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.BLE_NAME_GET, global.BLE_NAME_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0)                                                                         //コマンド応答が来れば
                    {
                        if (work > 3 && cmdByte[0] == 0xFF && cmdByte[1] == 0x06)                                   //SetBluetooth 応答
                        {
                            loop_flg = false;
                            break;
                        }
                        else
                        {
                            // Any other non-empty reply is shown as hex in a modal message box,
                            // with work reset to 0 before the next read. For example, bytes 0x41
                            // 0x0A show as "41 0a ". MessageBox.Show blocks until the user closes
                            // it, which also holds up the remaining reads.
                            string tmp = "";
                            for (int j1 = 0; j1 < work; j1++)
                            {
                                tmp += cmdByte[j1].ToString("x2") + " ";
                            }
                            MessageBox.Show(tmp, "エラー時のバージョン応答値", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            work = 0;
                        }
                    }
                }
            }

            if (work > 3)
            {
                byte[] data = new byte[work - 2];
                // size is 0, so this only needs at least one byte, which work > 3 already ensures.
                if (data.Length > size)
                {
                    for (int i = 0; i < (work - 2); i++)
                    {
                        data[i] = cmdByte[2 + i];
                    }
                    Encoding enc = Encoding.GetEncoding("Shift_JIS");
                    ble_name = enc.GetString(data);
                }

                signal = true;
            }
            else
                signal = false;

            return (signal, pair, pass_word, ble_name);
        }

        // Bluetooth の設定を変更するコマンド
        public static void BLENameSet(string printer, byte pair, string pass_word, string ble_name)
        {
            // Builds one frame: the global.BLE_NAME_SET prefix, then 1 and pair, then 2 with the
            // password bytes and a 0 terminator, then 3 with the name bytes and a 0 terminator.
            // Example: a P-byte prefix, password "1234" and name "AB" give P + 2 + 6 + 4 = P + 12
            // bytes, and j ends as that length. Nothing is sent if the printer is offline, and no
            // result is returned.
            int i, j;
            byte[] data = new byte[64];
            // ASCII encoding replaces characters outside 0–127 with '?'. A null string makes
            // GetBytes throw ArgumentNullException.
            byte[] ps_word = ASCIIEncoding.ASCII.GetBytes(pass_word);
            byte[] b_name = ASCIIEncoding.ASCII.GetBytes(ble_name);

            // The fixed 64-byte buffer needs the prefix length + password length + name length + 6
            // to be at most 64; otherwise an IndexOutOfRangeException is thrown while it is
            // filled.
            for (i = j = 0; i < global.BLE_NAME_SET.Length; i++)
            {
                data[j++] = global.BLE_NAME_SET[i];
            }

            data[j++] = 1;
            data[j++] = pair;
            data[j++] = 2;
            for (i = 0; i < ps_word.Length; i++)
            {
                data[j++] = ps_word[i];
            }
            data[j++] = 0;

            data[j++] = 3;
            for (i = 0; i < b_name.Length; i++)
            {
                data[j++] = b_name[i];
            }
            data[j++] = 0;

            if (SelectData.CheckPrinterOnline(printer) == false)
            {
                return;
            }
            SelectData.SendBytesToPrinter(printer, data, j);
        }

        // サーマルラベル装置用のパラメータを読み取る
        public async static Task<(bool, int, int, int, int)> LabelParameterLoad(string printer)
        {
            // Sends global.LABEL_GET and accepts a reply framed 0x10 0x02 … 0x10 0x03 at positions
            // 0, 1, 6 and 7 of the 8-byte buffer. The four bytes in between are returned as
            // separate integers from 0 to 255. The reply length is only required to be non-zero;
            // it is not compared with 8.
            int work = 0;
            bool loop_flg = true;
            bool signal = false;
            byte[] cmdByte = new byte[8];
            int union1, union2, union3, union4;
            union1 = union2 = union3 = union4 = 0;
            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_LabelParameterLoad(str, port);
                }

                return (false, union1, union2, union3, union4);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false, union1, union2, union3, union4);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.LABEL_GET, global.LABEL_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0 && cmdByte[0] == 0x10 && cmdByte[1] == 0x02 && cmdByte[6] == 0x10 && cmdByte[7] == 0x03)
                    {
                        loop_flg = false;
                        break;
                    }
                }
            }

            // loop_flg is false both after an accepted frame and after a failed read. In the
            // second case signal is false, so the result reports failure even though the four
            // values are still copied from the buffer.
            if (loop_flg == false)
            {
                union1 = cmdByte[2];
                union2 = cmdByte[3];
                union3 = cmdByte[4];
                union4 = cmdByte[5];
            }
            else { signal = false; }

            return (signal, union1, union2, union3, union4);
        }

        // プリンタのステータスを読み取る。
        // 戻り値はビット毎に意味が異なる
        // bit 0 の時用紙切れを表す
        // bit 1,2 の時ヘッド温度異常（上限、下限）を表す
        // bit 3 の時フリーランスイッチが操作されていることを表す
        // bit 4,5 の時サーマルヘッド断線を表す
        // bit 6 の時モータブレーキ中を表す
        // bit 7 の時カバー開放を表す
        // bit 8 の時電源電圧が高すぎることを表す
        // bit 9 の時電源電圧が低すぎることを表す
        public async static Task<(bool, uint)> PrinterStatusRead(string printer)
        {
            // Sends global.PRINTER_STATUS_GET and accepts exactly 8 bytes framed 0x10 0x02 … 0x10
            // 0x03. Byte 3 holds an ASCII code that the switch turns into at most one status bit;
            // for code '4', byte 4 chooses the bit instead. An unknown code gives success with
            // status 0.
            int work = 0;
            bool loop_flg = true;
            bool signal = false;
            byte[] cmdByte = new byte[32];
            uint status = 0;
            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_PrinterStatusRead(str, port);

                }

                return (false,status);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false,status);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.PRINTER_STATUS_GET, global.PRINTER_STATUS_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0)                                                                         //ステータス読み取りなら
                    {
                        if (work == 8 && cmdByte[0] == 0x10 && cmdByte[1] == 0x02 && cmdByte[6] == 0x10 && cmdByte[7] == 0x03)
                        {
                            loop_flg = false;
                            break;
                        }
                    }
                }
            }

            if (work < 8)
            {
                return (false,status);
            }
            // パラレル変換
            switch (cmdByte[3])
            {
                // Example: the bytes 10 02 xx '4' '2' xx 10 03 give status 0x10. With '5' in byte
                // 3, the result is 0x80 and byte 4 is ignored.
                case (byte)'4':
                    switch (cmdByte[4])
                    {
                        case (byte)'0':
                            status |= 0x40;
                            break;
                        case (byte)'1':
                            status |= 0x08;
                            break;
                        case (byte)'2':
                            status |= 0x10;
                            break;
                        case (byte)'3':
                            status |= 0x20;
                            break;
                        // The codes '3' and '4' in byte 4 set the same bit, 0x20.
                        case (byte)'4':
                            status |= 0x20;
                            break;
                    }
                    break;
                case (byte)'5':
                    status |= 0x80;
                    break;
                case (byte)'3':
                    status |= 0x04;
                    break;
                case (byte)'2':
                    status |= 0x02;
                    break;
                case (byte)'1':
                    status |= 0x01;
                    break;
                case (byte)'6':			// モーターブレーキ中（自動カッター）
                    status |= 0x400;
                    break;
                case (byte)'7':			// カバー開放（サーマル）
                    status |= 0x100;
                    break;
                case (byte)'8':			// フリーランスイッチオン（サーマル）
                    status |= 0x200;
                    break;

            }
            return (true, status);
        }

        // プリンタのステータスを読み取る。
        // 戻り値はビット毎に意味が異なる
        // bit 0 の時用紙切れを表す
        // bit 1 の時大ヘッド過熱を表す
        // bit 2 の時小ヘッド過熱を表す
        // bit 3 の時小カバー開放を表す
        // bit 4 の時大カバー開放を表す
        // bit 5 の時フィードスイッチがオンになっていることを表す
        // bit 6 の時外部から印刷禁止にしていることを表す
        // bit 7 の時「NOTパソコン専用」が設定部から選ばれていることを表す

        // bit 8 の時モーターブレーキ中を表す
        // bit 9 の時サーマルヘッド断線を表す
        // bit 10 の時電断歩数を超えていることを表す
        // bit 11 の時踏切歩数を超えていることを表す
        // bit 12 の時失敗歩数を超えていることを表す
        // bit 13 の時電断歩数を超えていることを表す

        // bit 14 の時カムセンサーがＨになっていることを表す
        // bit 15 の時カムセンサーがＬになっていることを表す
        public async static Task<(bool, uint)> PrinterRealStatusRead(string printer)
        {
            // Sends global.PRINTER_REAL_STATUS_GET and accepts exactly 6 bytes starting 0x10 0x0F.
            // Bytes 2 to 5 are tested in a fixed priority order, and only the first matching flag
            // sets a bit. Two flags in byte 3 then add 0x1000 and 0x0800 independently.
            int work = 0;
            bool loop_flg = true;
            bool signal = false;
            byte[] cmdByte = new byte[6];
            uint status = 0;
            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_PrinterRealStatusRead(str, port);
                }

                return (false,status);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false,status);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.PRINTER_REAL_STATUS_GET, global.PRINTER_REAL_STATUS_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0)                                                                         //ステータス読み取りなら
                    {
                        if (work == 6 && cmdByte[0] == 0x10 && cmdByte[1] == 0x0F)
                        {
                            loop_flg = false;
                            break;
                        }
                    }
                }
            }

            if (work < 6)
            {
                return (false,status);
            }
            // Priority example: byte 2 = 0x05 and byte 3 = 0x20, with bytes 4 and 5 zero. Byte 3
            // bit 0 is clear, so byte 2 bit 0 wins and sets 0x02; byte 2 bit 2, which would set
            // 0x01, is never reached. The separate test below adds 0x1000, giving 0x1002.
            if ((cmdByte[4] & 0x01) != 0)
            {
                status |= 0x10;
            }
            else if ((cmdByte[4] & 0x02) != 0)
            {
                status |= 0x2000;
            }
            else if ((cmdByte[4] & 0x80) != 0)
            {
                status |= 0x08;
            }
            else if ((cmdByte[4] & 0x40) != 0)
            {
                status |= 0x20;
            }
            else if ((cmdByte[5] & 0x01) != 0)
            {
                status |= 0x80;
            }
            else if ((cmdByte[5] & 0x04) != 0)
            {
                status |= 0x4000;
            }
            else if ((cmdByte[3] & 0x01) != 0)
            {
                status |= 0x04;
            }
            else if ((cmdByte[2] & 0x01) != 0)
            {
                status |= 0x02;
            }
            else if ((cmdByte[2] & 0x40) != 0)
            {
                status |= 0x02;
            }
            else if ((cmdByte[2] & 0x20) != 0)
            {
                status |= 0x100;
            }
            else if ((cmdByte[2] & 0x04) != 0)
            {
                status |= 0x01;
            }

            // These two tests sit outside the else-if chain, so they combine with whatever bit the
            // chain chose.
            if ((cmdByte[3] & 0x20) != 0)
            {
                status |= 0x1000;
            }

            if ((cmdByte[3] & 0x40) != 0)
            {
                status |= 0x0800;
            }

            return (true, status);
        }

        // プリンタのバッテリー残量を読み取る。
        // 残量は 0 ～ 3 で返す
        // 読み取れなかった場合は -1 を返す
        public async static Task<(bool, int)> PrinterBatteryRead(string printer)
        {
            // Sends global.PRINTER_BATTERY_GET and accepts exactly 8 bytes framed 0x10 0x02 'B'
            // 'T' … 0x10 0x03. Byte 4 must be an ASCII digit from '0' to '3' and becomes a
            // capacity of 0 to 3, so '2' returns (true, 2). Any other byte returns (false, -1).
            // Byte 5 is not used.
            int work = 0;
            bool loop_flg = true;
            bool signal = false;
            byte[] cmdByte = new byte[32];
            int capacity = -1;
            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    return await SelectData.Ether_PrinterBatteryRead(str, port);
                }

                return (false,capacity);
            }

            for (int j = 0; j < 10 && loop_flg; j++)                                                        //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return (false,capacity);
                }
                DeleteStuckPrintJobs(printer);                                                                      //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.PRINTER_BATTERY_GET, global.PRINTER_BATTERY_GET.Length);

                DelayData.Delay(400);

                for (int sec = 0; sec < 10 && loop_flg; sec++)                                                      //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, work) = await SelectData.ReadRawData(printer, cmdByte);                         //コマンドからの応答を待って読み取る

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal && work > 0)                                                                         //バッテリー応答来た？
                    {
                        if (work == 8 && cmdByte[0] == 0x10 && cmdByte[1] == 0x02 && cmdByte[2] == 'B' && cmdByte[3] == 'T' && cmdByte[6] == 0x10 && cmdByte[7] == 0x03)
                        {
                            loop_flg = false;
                            break;
                        }
                    }
                }
            }

            if (work < 8)
            {
                return (false, capacity);
            }

            if (cmdByte[4] < '0' || cmdByte[4] > '3')
            {
                return (false, capacity);
            }

            capacity = cmdByte[4] - '0';

            return (true, capacity);
        }

        // テスト印刷を行うコマンド
        public static void TestPrint(string printer)
        {
            // Builds a 200-byte test frame. The loop writes 193 bytes, 0x20 to 0xE0, but stops
            // with dw at 192, so the next write replaces 0xE0 and the text is 192 bytes from 0x20
            // to 0xDF. Six 0x0A bytes and 0x1B 0x69 follow. Nothing is sent if the printer is
            // offline.
            byte[] cmd = new byte[256];
            int dw = 0;

            for (int j = 0; j < 64 * 3 + 1; j++)
            {
                cmd[dw] = (byte)(j + 0x20);
                if (dw >= (64 * 3))
                {
                    break;
                }
                dw++;
            }
            cmd[dw++] = 0x0A;
            cmd[dw++] = 0x0A;
            cmd[dw++] = 0x0A;
            cmd[dw++] = 0x0A;
            cmd[dw++] = 0x0A;
            cmd[dw++] = 0x0A;

            cmd[dw++] = 0x1B;
            cmd[dw++] = 0x69;

            if (SelectData.CheckPrinterOnline(printer) == false)
            {
                return;
            }
            SelectData.SendBytesToPrinter(printer, cmd, dw);
        }

        // ソフトウエアリセットを行うコマンドを送る
        public static void SoftReset(string printer)
        {
            // Sends the single byte 0x11 after the online check. No reply is read and no result is
            // returned.
            byte[] cmd = new byte[1];
            cmd[0] = 0x11;
            if (SelectData.CheckPrinterOnline(printer) == false)
            {
                return;
            }
            SelectData.SendBytesToPrinter(printer, cmd, cmd.Length);
        }

        // メモリースイッチを印刷するコマンドを送る
        public static void MemswPrint(string printer)
        {
            // Sends the three bytes 0x1D 0x28 0x42 after the online check, without reading a
            // reply.
            byte[] cmd = new byte[3];
            cmd[0] = 0x1D;
            cmd[1] = 0x28;
            cmd[2] = 0x42;
            if (SelectData.CheckPrinterOnline(printer) == false)
            {
                return;
            }
            SelectData.SendBytesToPrinter(printer, cmd, cmd.Length);
        }

        // ポートの状態を設定する
        // 成功した場合は 0 を失敗した場合は
        // エラーコードを返す
        // この関数は Windows NT4.0 以降でのみ動作する
        public static int SetStatus(string port, uint status, uint type)
        {
            // Sets the port status through SetPort level 3 with a null server name, meaning the
            // local machine. The status argument goes into dwSeverity and type into dwStatus,
            // which matches SetPrinterInfo passing severity first. Returns 0 on success, or the
            // last Win32 error code.
            int ret = 0;
            IntPtr bptrBuf = IntPtr.Zero;
            DllWrapper.PORT_INFO_3 Info3 = default(DllWrapper.PORT_INFO_3);

            Info3.dwSeverity = status;
            Info3.dwStatus = type;
            Info3.pszStatus = null;

            // The buffer is sized from the structure and filled with fDeleteOld set to false,
            // because it is freshly allocated and holds nothing to release yet.
            bptrBuf = Marshal.AllocHGlobal(Marshal.SizeOf<DllWrapper.PORT_INFO_3>(Info3));
            Marshal.StructureToPtr(Info3, bptrBuf, false);

            if (!DllWrapper.SetPort(null, port, 3, bptrBuf))
            {
                ret = Marshal.GetLastWin32Error();
            }
            // DestroyStructure releases any memory StructureToPtr allocated for reference fields
            // before the block itself is freed.
            Marshal.DestroyStructure(bptrBuf, typeof(DllWrapper.PORT_INFO_3));
            Marshal.FreeHGlobal(bptrBuf);
            bptrBuf = IntPtr.Zero;

            return ret;
        }



        // ポートのステータスを設定する。
        // 成功した場合は true を、
        // 失敗した場合は false を返す。
        //
        // なお本関数は Windows98/Me では動作しない。
        public static bool SetPrinterInfo(string printerName, int Status)
        {
            // Turns a bit mask into a port type and severity, checking 0x400000, then 0x10, then
            // 0x40, and passes them with the printer's port name to SetStatus. Zero, or any other
            // bits, clears the port status with 0 and 0. Returns false only for a null name; the
            // result of SetStatus is not passed on.
            int type, severity;

            if (printerName == null)
                return (false);

            if (Status != 0)
            {
                if ((Status & 0x400000) != 0)
                // 紙がつまっている場合
                {
                    type = 7;
                    severity = 1;
                }
                else if ((Status & 0x10) != 0)
                // 紙がない場合
                {
                    type = 3;
                    severity = 1;
                }
                else if ((Status & 0x40) != 0)
                // ネットワークエラーの場合
                {
                    type = 5;
                    severity = 2;
                }
                else
                {
                    type = 0;
                    severity = 0;
                }
            }
            else
            {
                type = 0;
                severity = 0;
            }
            SetStatus(GetPortName(printerName), (uint)severity, (uint)type);
            return (true);
        }

        // プリンタのステータスが上位になるように修正
        // 成功した場合は true を、
        // 失敗した場合は false を返す。
        //
        // なお本関数は Windows98/Me では動作しない。
        public static bool SetStatusUtil(string printer, int status)
        {
            // Maps a status mask to one bit for SetPrinterInfo, taking the first match in this
            // order: 0x04, 0x02, 0x20, 0x200, 0x100, 0x08, 0x10, 0x80, 0x40, 0x01. Example: 0x05
            // matches 0x04 first and becomes 0x400000, which SetPrinterInfo sends as type 7,
            // severity 1. 0x01 alone becomes 0x40, which gives type 5, severity 2.
            int tmp;
            //  無用な条件サイクルを回避するために追加
            tmp = 0;
            if ((status & 0x00000004) != 0)
            {
                // 紙かつまっている場合
                tmp = 0x00400000;
            }
            else if ((status & 0x00000002) != 0)
            {
                // 大カバー開放中
                tmp = 0x00000010;
            }
            else if ((status & 0x00000020) != 0)
            {
                // 小カバー開放中
                tmp = 0x00000008;
            }
            else if ((status & 0x00000200) != 0)
            {
                // フィードスイッチオン（サーマル）
                tmp = 0x00000800;
            }
            else if ((status & 0x00000100) != 0)
            {
                // プリンタ側から印刷不可能状態（サーマル）
                tmp = 0x00000800;
            }
            else if ((status & 0x00000008) != 0)
            {
                // フリーランスイッチオン
                tmp = 0x00100000;
            }
            else if ((status & 0x00000010) != 0)
            {
                // サーマルヘッド断線中
                tmp = 0x00100000;
            }
            else if ((status & 0x00000080) != 0)
            {
                // モーターブレーキ中(シナラ系)
                tmp = 0x00100000;
            }
            else if ((status & 0x00000040) != 0)
            {
                // モーターブレーキ中
                tmp = 0x00100000;
            }
            else if ((status & 0x00000001) != 0)
            {
                // 紙切れ
                tmp = 0x00000040;
            }
            // SetPrinterInfo recognises only 0x400000, 0x10 and 0x40. Inputs mapped to 0x08, 0x800
            // or 0x100000, such as 0x20, therefore end up as type 0 and severity 0, while 0x02
            // becomes 0x10 and gives type 3, severity 1.
            return (SetPrinterInfo(printer, tmp));
        }

        /// <summary>
        /// Sends global.BLE_NAME_GET and accepts the first non-empty reply. It then parses the
        /// reply as tagged strings into global.read_setting_str: a tag byte of 1, 2 or 3 is
        /// followed by characters of 0x20 and above, ending at the first lower byte. Returns false
        /// when no reply arrived or the first byte is not a tag.
        /// </summary>
        public async static Task<bool> read_info_string(string printer)
        {
            bool loop_flg = true;
            bool signal;
            int i, j, len = 0;
            int num;
            byte[] work = new byte[256];
            byte[] tmp = new byte[1];


            string str;

            str = GetPortName(printer);
            if (!string.IsNullOrEmpty(str) && str[0] >= '0' && str[0] <= '9')
            {
                int port = SelectData.GetPortNumber(str);
                if (port != -1)
                {
                    signal = await SelectData.Ether_read_info_string(str, port);

                    return signal;
                }

                return false;
            }

            for (j = 0; j < 10 && loop_flg; j++) //なんとなく10回までやってみる
            {
                signal = SelectData.CheckPrinterOnline(printer);
                if (signal == false)
                {
                    return false;
                }
                DeleteStuckPrintJobs(printer); //詰まっているプリント命令を削除する

                signal = SelectData.SendBytesToPrinter(printer, global.BLE_NAME_GET, global.BLE_NAME_GET.Length);

                DelayData.Delay(400);

                for (i = 0; i < 10 && loop_flg; i++) //１秒のタイムアウトを10回試行（計10秒待機）
                {
                    (signal, len) = await SelectData.ReadRawData(printer, work);

                    if (signal == false)
                    {
                        loop_flg = false;
                        break;
                    }

                    if (signal)
                    {
                        // An empty successful read ends this attempt's read loop early, and the
                        // outer loop sends the command again.
                        if (len <= 0)
                        {
                            break;
                        }
                        loop_flg = false;
                        break;
                    }
                }
            }

            if (len == 0)
            {
                return false;
            }
            // The scan covers the whole 256-byte buffer, not just len bytes. It stops at the first
            // byte that is 0 or is 4 and above.
            for (i = 0; i < work.Length; i++)
            {
                tmp[0] = work[i];
                if (tmp[0] <= 0 || tmp[0] >= 4)
                {
                    break;
                }
                num = (tmp[0]);
                global.read_setting_str[num] = "";
                for (j = (i + 1); j < work.Length; j++)
                {
                    if (work[j] < 0x20)
                    {
                        break;
                    }
                    // Each byte becomes the char with the same code, so 0x41 gives 'A' and bytes
                    // 0x80 to 0xFF map to Latin-1 code points, not Shift_JIS.
                    global.read_setting_str[num] += (((char)(work[j])).ToString());
                }
                // Setting i to j − 1 makes the loop's i++ land on the byte that ended the value,
                // which is then read as the next tag. Example: 01 'A' 02 'B' 00 stores "A" in slot
                // 1 and "B" in slot 2, then stops at 00.
                if (j < work.Length)
                {
                    i = j - 1;
                }
            }
            // i is 0 only if the first byte stopped the scan, so whenever true is returned at
            // least one tag was read.
            if (i == 0)
            {
                return false;
            }
            return true;
        }

        // 用紙切れを感知した際、用紙切れまでの距離を指定して復帰させる
        // exchange_function が true の時、紙切れ時排紙距離、カウントが有効
        // exchange_function が false の時、紙切れ時排紙距離、カウントが無効

        public static void PaperExchangeSet(string printer, bool exchange_function, int distance, int count)
        {
            // When exchange_function is on, it sends ten bytes: 0x1B 'c' '8' 1 with the distance,
            // then 0x1D 'C' 'N' 1 with the count. When off, it sends 0x1B 'c' '8' 0 0. The byte
            // casts keep only the low 8 bits, so a distance of 300 is sent as 44. Unlike most
            // senders here, it does not check that the printer is online first.
            int len;
            byte[] data = new byte[64];

            len = 0;
            if (exchange_function)
            {
                data[len++] = 0x1b;
                data[len++] = (byte)'c';
                data[len++] = (byte)'8';
                data[len++] = 1;
                data[len++] = (byte)distance;

                data[len++] = 0x1d;
                data[len++] = (byte)'C';
                data[len++] = (byte)'N';
                data[len++] = 1;
                data[len++] = (byte)count;
            }
            else
            {
                data[len++] = 0x1b;
                data[len++] = (byte)'c';
                data[len++] = (byte)'8';
                data[len++] = 0;
                data[len++] = 0;
            }
            SelectData.SendBytesToPrinter(printer, data, len);
        }

        // リアルタイムステータス送信のオン、オフ

        public static void RealTimeStatusSetting(string printer, bool setting)
        {
            // Sends global.PRINTER_REAL_STATUS_ENABLE or global.PRINTER_REAL_STATUS_DISABLE
            // according to setting, but only when the printer is online. The send result is not
            // returned.
            if (SelectData.CheckPrinterOnline(printer) == false)
            {
                return;
            }
            if (setting)
            {
                SelectData.SendBytesToPrinter(printer, global.PRINTER_REAL_STATUS_ENABLE, global.PRINTER_REAL_STATUS_ENABLE.Length);
            }
            else
            {
                SelectData.SendBytesToPrinter(printer, global.PRINTER_REAL_STATUS_DISABLE, global.PRINTER_REAL_STATUS_DISABLE.Length);
            }
        }

        // プリンタの印刷キュー列挙

        public static List<DllWrapper.JOB_INFO_1> EnumPrintJobs(IntPtr hPrinter)
        {
            // Lists up to 99 jobs, starting at position 0, with EnumJobs level 1. The first call
            // reports the buffer size, where zero means no jobs, and the second call fills the
            // buffer. The entries sit back to back at the start of the buffer, so entry i is read
            // at i × the struct size. Any exception is swallowed and the jobs collected so far are
            // returned, so a failure looks like an empty or short list.
            List<DllWrapper.JOB_INFO_1> jobs = new List<DllWrapper.JOB_INFO_1>(); try
            {
                uint pcbNeeded, pcReturned;

                // 必要サイズ取得
                DllWrapper.EnumJobs(hPrinter, 0, 99, 1, IntPtr.Zero, 0, out pcbNeeded, out pcReturned);
                if (pcbNeeded == 0) return jobs;

                // The buffer is freed in the inner finally block after every entry has been
                // converted.
                IntPtr pBuffer = Marshal.AllocHGlobal((int)pcbNeeded);
                try
                {
                    if (DllWrapper.EnumJobs(hPrinter, 0, 99, 1, pBuffer, pcbNeeded, out pcbNeeded, out pcReturned))
                    {
                        int structSize = Marshal.SizeOf(typeof(DllWrapper.JOB_INFO_1));
                        for (int i = 0; i < pcReturned; i++)
                        {
                            IntPtr itemPtr = IntPtr.Add(pBuffer, i * structSize);
                            DllWrapper.JOB_INFO_1 job = Marshal.PtrToStructure<DllWrapper.JOB_INFO_1>(itemPtr);
                            // Only JobId, pDocument, pUserName and Status are copied into the new
                            // entry; the other fields keep their default values.
                            jobs.Add(new DllWrapper.JOB_INFO_1
                            {
                                JobId = job.JobId,
                                pDocument = job.pDocument,
                                pUserName = job.pUserName,
                                Status = job.Status
                            });
                        }
                    }
                }
                finally { Marshal.FreeHGlobal(pBuffer); }
            }
            catch { }
            return jobs;
        }

        // 詰まっているジョブ（ステータスビット 0x04）だけ削除
        public static void DeleteStuckPrintJobs(string printerName)
        {
            // Opens its own handle by name with the full access mask, deletes each listed job
            // whose Status has bit 0x04 set using SetJob command 5, and closes the handle. If the
            // printer cannot be opened, it returns without doing anything. SetJob results are not
            // checked.
            var defaults = new DllWrapper.PRINTER_DEFAULTS
            {
                DesiredAccess = PRINTER_ALL_ACCESS
            };

            if (!DllWrapper.OpenPrinter(printerName, out IntPtr hPrinter, ref defaults))
                return;

            try
            {                // ★ JOB_INFO_1 を使用
                var jobs = EnumPrintJobs(hPrinter);
                foreach (var job in jobs)
                {
                    // Jobs without that bit are left in the queue untouched.
                    if ((job.Status & 0x04) != 0)
                    {
                        DllWrapper.SetJob(hPrinter, job.JobId, 0, IntPtr.Zero, 5); // JOB_CONTROL_DELETE
                    }
                }
            }
            finally
            {
                DllWrapper.ClosePrinter(hPrinter);
            }
        }
    }
}
