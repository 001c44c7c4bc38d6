/*
 * Drives printers through the Windows spooler and a raw read channel: it turns device status
 * replies into spooler status masks, publishes them, and sends device commands for firmware
 * queries, memory-switch updates, firmware writes and auto-response. The three device status
 * readers map reply bits either to one value by priority or to an ORed set, depending on
 * global.proc_MultiStatusFlag. SetPrinterInfo pushes a mask to the queue and caches it for
 * GetStatusPrinter. ResetLM runs PrinterListConfig, stores its results in per-record global
 * arrays, clears stuck jobs and then sends the auto-response command. State shared between calls
 * lives in global arrays indexed by record number or queue position.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.ComponentModel;

namespace PrinterStatusService
{
    /// <summary>
    /// Holds no fields of its own; every value that must survive between calls is written to the
    /// global arrays, keyed either by record number or by a queue's position among the first eight
    /// printer_list entries.
    /// </summary>
    public static class PrinterData
    {
        /// <summary>
        /// Reads the level-2 printer information for a queue with the two-call pattern: a first
        /// GetPrinter with no buffer reports the size needed, a buffer of that size is allocated,
        /// and a second call fills it. A failed open or fill raises Win32Exception with the last
        /// error, and a size of zero or less raises a plain Exception. GetPortName and
        /// GetStatus_Driver catch both and report null or false.
        /// </summary>
        public static DllWrapper.PRINTER_INFO_2 GetPrinterInfo(string printerName)
        {
            DllWrapper.PRINTER_DEFAULTS def = new DllWrapper.PRINTER_DEFAULTS();
            def.pDatatype = (IntPtr)0;
            def.pDevMode = (IntPtr)0;
            // Every open in this class asks for this same access mask, so a queue that refuses it
            // fails here as well as in the other methods.
            def.DesiredAccess = 0xF000C;        // PRINTER_ALL_ACCESS

            if (!DllWrapper.OpenPrinter(printerName, out IntPtr hPrinter, ref def))
            {
                // The error code is read straight after the failed call, before any other interop
                // call can replace it.
                int openError = Marshal.GetLastWin32Error();
                throw new Win32Exception(openError);
            }

            IntPtr ptrPrinterInfo = IntPtr.Zero;

            try
            {
                // With a null buffer and zero size this call only fills bytesNeeded, so its
                // boolean result is not checked; the size is the only thing used.
                DllWrapper.GetPrinter(hPrinter, 2, IntPtr.Zero, 0, out int bytesNeeded);

                // A non-positive size leaves nothing to allocate, so the method throws here; the
                // finally still closes the handle and frees IntPtr.Zero, which FreeHGlobal
                // ignores.
                if (bytesNeeded <= 0)
                {
                    throw new Exception("失敗しました。");
                }

                ptrPrinterInfo = Marshal.AllocHGlobal(bytesNeeded);

                if (!DllWrapper.GetPrinter(hPrinter, 2, ptrPrinterInfo, bytesNeeded, out int _))
                {
                    int lastWin32Error = Marshal.GetLastWin32Error();
                    throw new Win32Exception(lastWin32Error);
                }

                // PtrToStructure builds the managed structure, string fields included, and the
                // return value is fully computed before the finally frees the unmanaged buffer.
                return (DllWrapper.PRINTER_INFO_2)Marshal.PtrToStructure(
                    ptrPrinterInfo, typeof(DllWrapper.PRINTER_INFO_2));
            }
            finally
            {
                // Runs on the return and on every throw inside the try; an open failure throws
                // before the try, so no handle is closed in that case.
                DllWrapper.ClosePrinter(hPrinter);
                Marshal.FreeHGlobal(ptrPrinterInfo);
                ptrPrinterInfo = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Publishes a status mask for a queue: sends it to the spooler through SetMultiStatus and
        /// records the unreduced mask in global.current_status_bin. Returns true only when
        /// multi-status mode is on and the mask is non-zero; a null name returns false with nothing
        /// sent or cached.
        /// </summary>
        public static bool SetPrinterInfo(string printerName, int Status)
        {
            bool icon_flg = false;

            if (printerName == null)
            {
                return false;
            }

            if (Status != 0)
            {
                if (!global.proc_MultiStatusFlag)
                {
                    // With multi-status off only one bit is kept, chosen by the order of this
                    // chain: 0x80, 0x400, 0x100000, 0x08, 0x400000, 0x10, 0x800, 0x40. Example:
                    // Status 0x410 has both 0x400 and 0x10 set; 0x400 is tested first, so the
                    // spooler receives 0x400. A mask with none of these bits sends 0.
                    int tmp_st = 0;

                    if ((Status & 0x80) != 0)
                    {
                        tmp_st = 0x80;
                    }
                    else if ((Status & 0x400) != 0)
                    {
                        tmp_st = 0x400;
                        FileData.DebugOut("PRINTING STATUS SET ---- 4");
                    }
                    else if ((Status & 0x100000) != 0)
                    {
                        tmp_st = 0x100000;
                    }
                    else if ((Status & 0x08) != 0)
                    {
                        tmp_st = 0x08;
                    }
                    else if ((Status & 0x400000) != 0)
                    {
                        tmp_st = 0x400000;
                    }
                    else if ((Status & 0x10) != 0)
                    {
                        tmp_st = 0x10;
                    }
                    else if ((Status & 0x800) != 0)
                    {
                        tmp_st = 0x800;
                    }
                    else if ((Status & 0x40) != 0)
                    {
                        tmp_st = 0x40;
                    }

                    SetMultiStatus(printerName, tmp_st);
                }
                else
                {
                    // Multi-status mode passes every bit through unchanged and tells the caller so
                    // through the return value.
                    SetMultiStatus(printerName, Status);
                    icon_flg = true;
                }
            }
            else
            {
                // Status 0 clears the spooler status the same way in either mode.
                SetMultiStatus(printerName, Status);
            }

            // The cache gets the original Status, not the single bit chosen above, so
            // GetStatusPrinter returns what the caller passed. Only the first eight printer_list
            // entries are searched; a name not among them updates the spooler but not the cache,
            // and with duplicate names the first match wins.
            for (int i = 0; i < 8; i++)
            {
                if (printerName == global.printer_list[i])
                {
                    global.current_status_bin[i] = Status;
                    break;
                }
            }

            return icon_flg;
        }

        /// <summary>
        /// True only for a count of exactly zero; GetPrinterJobs reports failures as -1, which
        /// therefore gives false just like a queue with jobs.
        /// </summary>
        public static bool CheckPrinterJob(string szPrinterName)
        {
            if (GetPrinterJobs(szPrinterName) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the queue's port name from GetPrinterInfo, or null when the queue cannot be
        /// opened or queried, since every exception is caught here.
        /// </summary>
        public static string GetPortName(string printer)
        {
            string port;

            try
            {
                DllWrapper.PRINTER_INFO_2 info = GetPrinterInfo(printer);

                port = info.pPortName;
            }
            catch
            {
                return null;
            }

            return port;
        }

        /// <summary>
        /// Reports the spooler's own view of the queue in type. type is cleared before anything
        /// else, so a failed query returns false with type 0 rather than a stale value.
        /// </summary>
        public static bool GetStatus_Driver(string printer, ref UInt32 type)
        {
            type = 0;

            try
            {
                DllWrapper.PRINTER_INFO_2 info = GetPrinterInfo(printer);

                // A queue set to work offline is reported as status 0x0080 in place of the
                // spooler's own status.
                if ((info.Attributes & SelectData.PRINTER_ATTRIBUTE_WORK_OFFLINE) == 0)
                {
                    type = info.Status;
                }
                else
                {
                    type = 0x0080;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Prints a notification slip only when the record's ExchangeInit entry has Enable equal to
        /// 1. Each piece goes out as its own SendBytesToPrinter call, that is as a separate RAW
        /// spooler document, so the printer receives them in call order: font select, message and
        /// URL text, centering, the 2D code setup, a two-byte length, the URL bytes, four line
        /// feeds, an optional cut, then the closing sequences.
        /// </summary>
        public static void notification_print(int proc_no, string printer)
        {
            if (global.ExchangeInit[proc_no].Enable == 1)
            {
                byte[] buf1 = { 0x1c, (byte)'C', 0x01 } ;         // Select font
                byte[] buf2 = { 0x1b, (byte)'a', 0x01 };         // center
                byte[] buf3 = { 0x1b, (byte)'@' };               // initialize
                byte[] buf4 = { 0x1D, (byte)'Q', 6, 4, 2 };       // 2D cord
                byte[] buf5 = { 0x1B, (byte)'c', (byte)'8', 0, 0 };
                byte[] buf6 = { 0x1D, (byte)'C', 0x4E , 0 };
                byte[] buf7 = { 0x1B, (byte)'i' };
                byte[] buf8 = { 0x1B, (byte)'m' };

                // Both texts are encoded as Shift_JIS: data1 is the printed text, message then URL
                // then two newlines, and data2 is the URL alone, used as the 2D code payload whose
                // byte length follows.
                byte[] data1 = System.Text.Encoding.GetEncoding("shift_jis").GetBytes(global.ExchangeInit[proc_no].Message + global.ExchangeInit[proc_no].URL + "\n\n");
                byte[] data2 = System.Text.Encoding.GetEncoding("shift_jis").GetBytes(global.ExchangeInit[proc_no].URL);
                // Scratch buffer: only its first two bytes, and later its first four, are ever
                // sent.
                byte[] arg = new byte[16];

                SendBytesToPrinter(printer, buf1, buf1.Length);
                SendBytesToPrinter(printer, data1, data1.Length);
                SendBytesToPrinter(printer, buf2, buf2.Length);
                SendBytesToPrinter(printer, buf4, buf4.Length);
                // The payload length goes out low byte first. Example: a 300-byte URL is 0x012C,
                // so arg[0] is 0x2C and arg[1] is 0x01; lengths of 65536 bytes or more lose their
                // upper bits.
                arg[0] = (byte)(data2.Length & 0xff);
                arg[1] = (byte)((data2.Length >> 8) & 0xff);
                SendBytesToPrinter(printer, arg, 2);
                SendBytesToPrinter(printer, data2, data2.Length);
                // Four bytes of value 10, the ASCII line feed, advance the paper below the code
                // before any cut.
                arg[0] = 10;
                arg[1] = 10;
                arg[2] = 10;
                arg[3] = 10;
                SendBytesToPrinter(printer, arg, 4);

                // Cut 1 and Cut 2 select one of two cut sequences; any other value sends no cut
                // and goes straight to the closing sequences.
                if (global.ExchangeInit[proc_no].Cut == 1)
                {
                    SendBytesToPrinter(printer, buf8, buf8.Length);
                }
                else if (global.ExchangeInit[proc_no].Cut == 2)
                {
                    SendBytesToPrinter(printer, buf7, buf7.Length);
                }

                // buf6 and then buf3, the initialize sequence, end every slip whether or not a cut
                // was sent, so the font and centering changes made above are followed by an
                // initialize.
                SendBytesToPrinter(printer, buf6, buf6.Length);
                SendBytesToPrinter(printer, buf3, buf3.Length);
            }
        }

        /// <summary>
        /// Reads a 4-byte status reply and maps it to a spooler status mask. result is false, with
        /// type and trayful 0, when no successful 4-byte reply arrives. act chooses which of two
        /// values a cassette in/out condition maps to, and trayful is 3 when the output box is full
        /// and global.proc_LongStatusFlag is set.
        /// </summary>
        public static async Task<(bool result, uint type, int trayful)> GetStatus_SK1(int proc_no, string name, bool act)
        {
            int real_size = 0;
            bool ret = false;
            byte[] info = new byte[4];
            uint type = 0;
            int trayful = 0;

            // For records flagged in ether_multi_list, which PrinterListConfig sets for network
            // queues of one family with ROM 102 or later, the reply comes from
            // SelectData.get_background_info; a success there counts as exactly four bytes.
            if (global.ether_multi_list[proc_no])
            {
                FileData.DebugOut("GetStatus_SK1 Read ---- 1");
                ret = SelectData.get_background_info(proc_no, ref info);
                if (ret)
                {
                    FileData.DebugOut("GetStatus_SK1 Read ---- 1.5");
                    real_size = 4;
                }
                else
                {
                    FileData.DebugOut("GetStatus_SK1 Read ---- 2");
                    real_size = 0;
                }
            }
            else
            {
                FileData.DebugOut("proc_no = " + proc_no.ToString() + " name = " + name);

                // Up to ten direct reads, stopping at the first that succeeds with exactly four
                // bytes; this loop itself waits nowhere between attempts.
                for (int i = 0; i < 10; i++)
                {
                    (ret, real_size) = await SelectData.ReadRawData(proc_no, name, info);
                    if (ret && real_size == 4)
                    {
                        FileData.DebugOut("GetStatus_SK1 Read ---- 3.5");
                        break;
                    }
                }
            }
            // Both sources meet here: a failed read or a reply of any other size ends with result
            // false.
            if (!ret || real_size != 4)
            {
                FileData.DebugOut("GetStatus_SK1 Read ---- 4 ret = " + ret.ToString() + " size = " + real_size.ToString());
                return (result: false, type: type, trayful: trayful);
            }

            type = 0;

            if (!global.proc_MultiStatusFlag)
            {
                FileData.DebugOut("PRINTING DEBUG ---- 1 info = " + info[0].ToString("X2") + ":" + info[1].ToString("X2") + ":" + info[2].ToString("X2") + ":" + info[3].ToString("X2"));
                // With printing reporting off, bit 0x40 of info[2] is cleared (0x40 ^ 0xFF is
                // 0xBF), so the printing branch is skipped and the error bits are examined
                // instead.
                if (!global.proc_PrintingStatusFlag)
                {
                    info[2] &= (0x40 ^ 0xFF);
                }

                // A set printing bit wins outright: type becomes 0x400 and none of the error bits
                // are examined on this call.
                if ((info[2] & 0x40) != 0)            // Printing
                {
                    type = 0x400;
                    FileData.DebugOut("PRINTING STATUS SET ---- 3");
                }
                else
                {
                    // At end of print a set 0x20 bit in the same byte triggers notification_print;
                    // the one-second wait runs whether or not a slip was printed, and only then
                    // are the error bits examined.
                    if ((info[2] & 0x80) != 0)        // end print
                    {
                        if ((info[2] & 0x20) != 0)
                        {
                            notification_print(proc_no, name);
                        }
                        await Task.Delay(1000);
                    }

                    // The else-if chain keeps only the first matching condition in this order:
                    // cover open 0x100000, the three ribbon conditions 0x08, head open 0x400000,
                    // paper end 0x10, box full 0x0800, RF empty 0x40, then cassette in/out. A
                    // reply with no matching bit leaves type 0.
                    if ((info[1] & (0x08 | 0x20)) != 0)     // cover open
                    {
                        type = 0x100000;
                    }
                    else if ((info[3] & 0x04) != 0)     // no ribbon
                    {
                        type = 0x08;
                    }
                    else if ((info[3] & 0x08) != 0)     // no ribbon
                    {
                        type = 0x08;
                    }
                    else if ((info[3] & 0x01) != 0)     // ribbon end
                    {
                        type = 0x08;
                    }
                    else if ((info[0] & 0x20) != 0)     // head open
                    {
                        type = 0x400000;
                    }
                    else if ((info[2] & 0x03) != 0)     // paper end
                    {
                        type = 0x10;
                    }
                    else if ((info[3] & 0x02) != 0)     // Mbox Full
                    {
                        type = 0x0800;

                        // trayful starts at 0 on every call, so this inner check passes each time
                        // the flag is set and trayful comes back as 3.
                        if (global.proc_LongStatusFlag)
                        {
                            if (trayful == 0)
                            {
                                FileData.DebugOut("trayful set ---- 1");
                                trayful = 3;
                            }
                        }
                    }
                    else if ((info[2] & 0x0c) != 0)     // RF Empty
                    {
                        type = 0x40;
                    }
                    else if ((info[1] & (0x40)) != 0 && (info[0] & (0x08)) != 0)      // RF Cassette in/out
                    {
                        // Reached only when no earlier condition matched and both bit 0x40 of
                        // info[1] and bit 0x08 of info[0] are set; act gives 0x100000, otherwise
                        // 0x400000.
                        if (act)
                        {
                            type = 0x100000;
                        }
                        else
                        {
                            type = 0x400000;
                        }
                    }
                }
            }
            else
            {
                // Multi-status mode ORs each matching condition into type instead of stopping at
                // the first, with the same printing short-cut and end-print handling as the
                // single-status branch.
                if(!global.proc_PrintingStatusFlag)
                {
                    info[2] &= (0x40 ^ 0xFF);
                }
                if ((info[2] & 0x40) != 0)            // Printing
                {
                    type = 0x400;
                    FileData.DebugOut("PRINTING STATUS SET ---- 2");
                }
                else
                {
                    if ((info[2] & 0x80) != 0)        // end print
                    {
                        if ((info[2] & 0x20) != 0)
                        {
                            notification_print(proc_no, name);
                        }
                        await Task.Delay(1000);
                    }

                    // Cover open and the two no-ribbon bits still form one else-if chain, so with
                    // the cover open those two bits add nothing; ribbon end and every later test
                    // are separate ifs. Example: info[1]=0x08 and info[3]=0x05 give 0x100000 |
                    // 0x08 = 0x100008, the 0x08 coming from ribbon end alone.
                    if ((info[1] & (0x08 | 0x20)) != 0)     // cover open
                    {
                        type |= 0x100000;
                    }
                    else if ((info[3] & 0x04) != 0)     // no ribbon
                    {
                        type |= 0x08;
                    }
                    else if ((info[3] & 0x08) != 0)     // no ribbon
                    {
                        type |= 0x08;
                    }
                    if ((info[3] & 0x01) != 0)     // ribbon end
                    {
                        type |= 0x08;
                    }
                    if ((info[0] & 0x20) != 0)     // head open
                    {
                        type |= 0x400000;
                    }
                    if ((info[2] & 0x03) != 0)     // paper end
                    {
                        type |= 0x10;
                    }
                    if ((info[3] & 0x02) != 0)     // Mbox Full
                    {
                        type |= 0x0800;
                        if (global.proc_LongStatusFlag)
                        {
                            if (trayful == 0)
                            {
                                FileData.DebugOut("trayful set ---- 2");
                                trayful = 3;
                            }
                        }
                    }
                    if ((info[2] & 0x0c) != 0)     // RF Empty
                    {
                        type |= 0x40;
                    }
                    if ((info[1] & (0x40)) != 0 && (info[0] & (0x08)) != 0) // RF Cassette in/out
                    {
                        // The cassette value is added only when no listed condition is already
                        // set: with act, none of 0x40, 0x400000, 0x08 or 0x10; without act, none
                        // of 0x40, 0x08 or 0x10, and ORing 0x400000 again would change nothing.
                        // Example: cassette bits plus ribbon end with act set give 0x08 alone.
                        if (act)
                        {
                            if ((type & 0x40) == 0 && (type & 0x400000) == 0 && (type & 0x08) == 0 && (type & 0x10) == 0)
                            {
                                type |= 0x100000;
                            }
                        }
                        else
                        {
                            if ((type & 0x40) == 0 && (type & 0x08) == 0 && (type & 0x10) == 0)
                            {
                                type |= 0x400000;
                            }
                        }
                    }
                }
            }

            FileData.DebugOut("GetStatus_SK1 Read ---- LAST  type = " + type.ToString("X8"));
            return (result: true, type: type, trayful: trayful);
        }

        /// <summary>
        /// Reads an 8-byte status reply; anything but a successful 8-byte read gives result false
        /// and type 0. Byte 3 is compared by value, not by bit: 0x31, 0x32 and 0x33 select single
        /// conditions and any larger value counts as a jam, while byte 4 equal to 0x31 is the
        /// cutter jam.
        /// </summary>
        public static async Task<(bool result, uint type)> GetStatus_AL58(int proc_no, string name)
        {
            byte[] info = new byte[8];
            uint type = 0;
            int real_size = info.Length;

            (bool ret, real_size) = await SelectData.ReadRawData(proc_no, name, info);

            if (!ret || real_size != 8)
            {
                return (result: false, type: type);
            }

            // In single mode the cutter-jam check is reached only when info[3] is 0x30 or below.
            // Example: info[3]=0x35 with info[4]=0x31 gives 0x100000 here, but 0x100000 | 0x020000
            // = 0x120000 in multi mode.
            if (!global.proc_MultiStatusFlag)
            {
                if (info[3] == 0x31)       // RIBBON END
                {
                    type = 0x40;
                }
                else if (info[3] == 0x32)       // PAPER END
                {
                    type = 0x10;
                }
                else if (info[3] == 0x33)       // COVER OPEN
                {
                    type = 0x400000;
                }
                else if (info[3] > 0x33) // PAPER JAM
                {
                    type = 0x100000;
                }
                else if (info[4] == 0x31)       // PAPER CUTTER JAM
                {
                    type = 0x020000;
                }
            }
            else
            {
                // info[3] holds a single value, so at most one of its four tests matches; multi
                // mode can therefore report at most one of those bits plus the cutter-jam bit.
                if (info[3] == 0x31)       // RIBBON END
                {
                    type |= 0x40;
                }
                if (info[3] == 0x32)       // PAPER END
                {
                    type |= 0x10;
                }
                if (info[3] == 0x33)       // COVER OPEN
                {
                    type |= 0x400000;
                }
                if (info[3] > 0x33) // PAPER JAM
                {
                    type |= 0x100000;
                }
                if (info[4] == 0x31)       // PAPER CUTTER JAM
                {
                    type |= 0x020000;
                }
            }

            return (result: true, type: type);
        }

        /// <summary>
        /// Reads a 1-byte status reply: either bit of 0x0c maps to 0x100000, bit 0x01 to 0x10 and
        /// bit 0x02 to 0x400000. Example: a reply of 0x05 gives 0x100000 in single mode, because
        /// the 0x0c test comes first, and 0x100010 in multi mode. A failed or differently sized
        /// read gives result false and type 0.
        /// </summary>
        public static async Task<(bool result, uint type)> GetStatus_uTP(int proc_no, string name)
        {
            byte[] info = new byte[1];
            uint type = 0;
            int real_size = info.Length;

            (bool ret, real_size) = await SelectData.ReadRawData(proc_no, name, info);

            if (!ret || real_size != 1)
            {
                return (result: false, type: type);
            }

            if (!global.proc_MultiStatusFlag)
            {
                if ((info[0] & 0x0c) != 0)
                {
                    type = 0x100000;
                }
                else if ((info[0] & 0x01) != 0)
                {
                    type = 0x10;
                }
                else if ((info[0] & 0x02) != 0)
                {
                    type = 0x400000;
                }
            }
            else
            {
                if ((info[0] & 0x0c) != 0)
                {
                    type |= 0x100000;
                }
                if ((info[0] & 0x01) != 0)
                {
                    type |= 0x10;
                }
                if ((info[0] & 0x02) != 0)
                {
                    type |= 0x400000;
                }
            }

            return (result: true, type: type);
        }

        /// <summary>
        /// Sets the queue's spooler-visible status with SetPrinter at level 0 and the set-status
        /// control; the value travels in the pointer-sized argument itself rather than as a buffer
        /// address. The results of open and set are not checked, so SetPrinterInfo goes on to
        /// update its cache either way.
        /// </summary>
        public static void SetMultiStatus(string printer, int status)
        {
            DllWrapper.PRINTER_DEFAULTS DefaultValues = new DllWrapper.PRINTER_DEFAULTS();
            IntPtr sts = new IntPtr(status);

            DefaultValues.pDatatype = (IntPtr)0;
            DefaultValues.pDevMode = (IntPtr)0;
            DefaultValues.DesiredAccess = 0xF000C;        // PRINTER_ALL_ACCESS

            DllWrapper.OpenPrinter(printer, out IntPtr hPrinter, ref DefaultValues);
            DllWrapper.SetPrinter(hPrinter, 0, sts, DllWrapper.PRINTER_CONTROL_SET_STATUS);
            DllWrapper.ClosePrinter(hPrinter);
        }

        // バイナリキュー側印刷ステータス設定
        public static bool SetStatusPrinter(string printer, int status)
        {
            // Delegates unchanged, so the return value is SetPrinterInfo's multi-status flag, not
            // a report of whether the status was applied.
            return SetPrinterInfo(printer, status);
        }
        // バイナリキュー側印刷ステータス取得
        public static bool GetStatusPrinter(string printer, ref UInt32 status)
        {
            // Reads back the mask SetPrinterInfo cached for the queue, searching the first eight
            // printer_list entries; for an unknown name status is left untouched and false is
            // returned.
            for (int i = 0; i < 8; i++)
            {
                if (printer == global.printer_list[i])
                {
                    status = (UInt32)global.current_status_bin[i];
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Returns the number of jobs on a queue, or -1 when it cannot be opened or enumerated. An
        /// exception sets cReturned to 0xFFFFFFFF, which the final cast turns into -1 in an
        /// unchecked context, so callers see a single failure value.
        /// </summary>
        public static int GetPrinterJobs(string printer)
        {
            IntPtr handle;
            int Level = 0;
            uint cbNeeded, cReturned;
            uint Flags = 127;

            DllWrapper.PRINTER_DEFAULTS DefaultValues = new DllWrapper.PRINTER_DEFAULTS();
            DefaultValues.pDatatype = (IntPtr)0;
            DefaultValues.pDevMode = (IntPtr)0;
            DefaultValues.DesiredAccess = 0xF000C;        // PRINTER_ALL_ACCESS

            FileData.DebugOut("GetPrinterJobs ---- 1");

            try
            {
                bool result = DllWrapper.OpenPrinter(printer, out handle, ref DefaultValues);
                if (!result)
                {
                    FileData.DebugOut("GetPrinterJobs ---- 2");
                    return -1;
                }

                // The first EnumJobs, with a null buffer and zero size, only reports the bytes
                // needed; the second fills the allocated buffer. Only the count in cReturned is
                // used and the job records are freed unread.
                DllWrapper.EnumJobs(handle, Level, Flags, 1, IntPtr.Zero, 0, out cbNeeded, out cReturned);
                IntPtr ptrJob = Marshal.AllocHGlobal((int)cbNeeded);
                result = DllWrapper.EnumJobs(handle, Level, Flags, 1, ptrJob, (int)cbNeeded, out cbNeeded, out cReturned);

                if (!result)
                {
                    Marshal.FreeHGlobal(ptrJob);
                    DllWrapper.ClosePrinter(handle);
                    FileData.DebugOut("GetPrinterJobs ---- 3");
                    return -1;
                }
                else
                {
                    FileData.DebugOut("pcReturned = " + cReturned.ToString());

                    Marshal.FreeHGlobal(ptrJob);
                    ptrJob = IntPtr.Zero;
                }

                DllWrapper.ClosePrinter(handle);
            }
            catch
            {
                cReturned = 0xFFFFFFFF;
                FileData.DebugOut("GetPrinterJobs ---- 5");
            }

            FileData.DebugOut("GetPrinterJobs ---- 6");
            return (int)cReturned;
        }

        #region SetDocumentProperty
        /// <summary>
        /// Sends data in a byte array to the printer.
        /// </summary>
        public static bool SendBytesToPrinter(string szPrinterName, byte[] pBytes, int dwCount)
        {
            // Sends the first dwCount bytes of pBytes as one RAW spooler document with one page.
            // The result is WritePrinter's return value; the page and document are ended and the
            // handle closed on each path that opened them, and any exception gives false.
            Int32 dwError = 0;
            IntPtr hPrinter = new IntPtr(0);
            DllWrapper.DOCINFOA di = new DllWrapper.DOCINFOA();
            bool bSuccess = false; // Assume failure unless you specifically succeed.

            DllWrapper.PRINTER_DEFAULTS DefaultValues = new DllWrapper.PRINTER_DEFAULTS();
            DefaultValues.pDatatype = (IntPtr)0;
            DefaultValues.pDevMode = (IntPtr)0;
            DefaultValues.DesiredAccess = 0xF000C;        // PRINTER_ALL_ACCESS

            // This blank document name and the RAW data type are exactly what DeleteStuckPrintJobs
            // matches when it removes errored jobs, so changing either here changes which jobs
            // that method removes.
            di.pDocName = "                    ";
            di.pDataType = "RAW";

            // Open the printer.
            try
            {
                // Normalize with no argument converts the name to Unicode form C before it reaches
                // OpenPrinter.
                if (DllWrapper.OpenPrinter(szPrinterName.Normalize(), out hPrinter, ref DefaultValues))
                {
                    // Start a document.
                    if (DllWrapper.StartDocPrinter(hPrinter, 1, di))
                    {
                        // Start a page.
                        if (DllWrapper.StartPagePrinter(hPrinter))
                        {
                            bSuccess = DllWrapper.WritePrinter(hPrinter, pBytes, dwCount, out int dwWritten);
                            DllWrapper.EndPagePrinter(hPrinter);
                        }
                        DllWrapper.EndDocPrinter(hPrinter);
                    }
                    DllWrapper.ClosePrinter(hPrinter);
                }

                if (!bSuccess)
                {
                    dwError = Marshal.GetLastWin32Error();
                }
            }
            catch
            {
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Reads the whole file into memory and sends it in one SelectData.SendBytesToPrinter call
        /// for record rec_no, not through this class's spooler routine. A missing file, a read
        /// error, or a file longer than Int32.MaxValue bytes, where Convert.ToInt32 throws, all
        /// return false.
        /// </summary>
        public static bool SendFileToPrinter(int rec_no, string szPrinterName, string szFileName)
        {
            IntPtr hPrinter = new IntPtr(0);

            try
            {
                using (FileStream fs = new FileStream(szFileName, FileMode.Open, FileAccess.Read))
                using (BinaryReader br = new BinaryReader(fs))
                {
                    Byte[] bytes = new Byte[fs.Length];
                    bool success;

                    int nLength = Convert.ToInt32(fs.Length);
                    bytes = br.ReadBytes(nLength);
                    success = SelectData.SendBytesToPrinter(rec_no, szPrinterName, bytes, nLength);

                    return success;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Works out the firmware version, firmware file type and update command for record rec_no,
        /// and sets memory-switch bit 0x40 on the models it handles. res is true for other printer
        /// types and after any exception; it stays false when the name matches no branch or the ROM
        /// is below a branch's minimum. ver and rom give the version as text and as a three-digit
        /// number.
        /// </summary>
        public static async Task<(bool res, string ver, int rom, int fw_type, int fw_update_cmd)> PrinterListConfig(int rec_no, string printer, string type)
        {
            bool res = false;
            string tmp_rom_str = "";
            int tmp_rom = 0;
            int tmp_fw_type = 0, tmp_fw_update_cmd = 0;

            // Cleared first so the flag ends up set only when this run reaches the network branch
            // below with ROM 102 or later.
            global.ether_multi_list[rec_no] = false;

            if (global.type_list[rec_no] == TableData.printer_type[0])      // "SKP6100"
            {
                try
                {
                    string port = global.port_list[rec_no];

                    // A port whose first character is not a digit is treated as a local
                    // connection: its spooler status is cleared before the version query. An empty
                    // port string throws here and ends in the catch with res true.
                    if (port[0] < '0' || port[0] > '9')
                    {
                        SetPrinterInfo(printer, 0);
                    }

                    // Network ports are not queried; the version comes from the name alone, 102
                    // when it contains the checked substring and 100 otherwise.
                    if (port[0] >= '0' && port[0] <= '9')         // Ether
                    {
                        if (printer.Contains("SK5"))
                        {
                            tmp_rom = 102;
                            tmp_rom_str = "V1.02";
                        }
                        else
                        {
                            tmp_rom = 100;
                            tmp_rom_str = "V1.00";
                        }
                    }
                    else
                    {
                        //ここで、Fwバージョンをきいてくる
                        (bool fwOk, tmp_rom_str) = await PrinterRomLoad(rec_no, printer);
                        // The version text is taken in the form V2.34: the character at index 1
                        // and the two at index 3 and 4 join to "234", parsed as 234. Text that
                        // does not parse, or lands outside 100 to 999 (V0.99 gives 99), falls back
                        // to 100 and V1.00, as does a failed query.
                        if (fwOk)
                        {
                            try
                            {
                                string num_str = tmp_rom_str.Substring(1, 1) + tmp_rom_str.Substring(3, 2);
                                tmp_rom = int.Parse(num_str);
                                if (tmp_rom < 100 || tmp_rom > 999)
                                {
                                    tmp_rom = 100;
                                    tmp_rom_str = "V1.00";
                                }
                            }
                            catch
                            {
                                tmp_rom = 100;
                                tmp_rom_str = "V1.00";
                            }
                        }
                        else
                        {
                            tmp_rom = 100;
                            tmp_rom_str = "V1.00";
                        }
                    }


                    // The model is read from fixed positions in the queue name: index 7 picks the
                    // family, index 8 and index 10 the variant. A name too short for one of these
                    // reads throws IndexOutOfRangeException, which the catch turns into res true
                    // with whatever values were set before it.
                    if (printer[7] == 'K')      // SK5
                    {
                        // All three index-10 cases do the same read-modify-write: load the memory
                        // switch, OR in 0x40 so the other bits are kept, and save it back. A
                        // failed load skips the save, and MemorySwSave's result is not checked.
                        if (printer[8] == '4')  // SK534/SK5348
                        {
                            byte mem;

                            if (printer[10] == '2')
                            {
                                (bool ret, mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                            }
                            else if (printer[10] == '3')
                            {
                                (bool ret, mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                            }
                            else
                            {
                                (bool ret, mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                            }

                            // res and fw_type 1 are set in this family even when the memory switch
                            // could not be read.
                            res = true;
                            tmp_fw_type = 1;
                        }
                        else if (printer[8] == '5')  // SK513/321/411
                        {
                            // This family uses update command 1. On a network port it returns at
                            // once without touching the memory switch, marking the record for
                            // GetStatus_SK1's alternate status source when the ROM is 102 or
                            // later, which for network ports happens only with the substring
                            // tested above.
                            tmp_fw_update_cmd = 1;
                            if (port[0] >= '0' && port[0] <= '9')
                            {
                                if(tmp_rom >= 102)
                                {
                                    global.ether_multi_list[rec_no] = true;
                                }
                                res = true;
                                return (res: res, ver: tmp_rom_str, rom: tmp_rom, fw_type: tmp_fw_type, fw_update_cmd: tmp_fw_update_cmd);
                            }
                            if (printer[10] == '2')
                            {
                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }

                            }
                            else if (printer[10] == '3')
                            {
                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                            }
                            else
                            {
                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                            }
                            res = true;
                        }
                        else if (printer.Contains("211") || printer.Contains("311") || printer.Contains("411"))
                        {
                            // For names containing one of the three substrings, index-10 values
                            // '2' and '3' give fw_type 1 for ROM 200 to 299 and update command 1
                            // from 300 up; other values give fw_type 1 from 300 up and leave the
                            // command at 0. Example: ROM 250 with '2' gives fw_type 1 and command
                            // 0.
                            if (printer[10] == '2')
                            {
                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                                res = true;
                                if (tmp_rom > 199 && tmp_rom < 300)
                                {
                                    tmp_fw_type = 1;
                                }
                                if (tmp_rom > 299)
                                {
                                    tmp_fw_update_cmd = 1;
                                }

                            }
                            else if (printer[10] == '3')
                            {
                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                                res = true;
                                if (tmp_rom > 199 && tmp_rom < 300)
                                {
                                    tmp_fw_type = 1;
                                }
                                if (tmp_rom > 299)
                                {
                                    tmp_fw_update_cmd = 1;
                                }
                            }
                            else
                            {
                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                                res = true;
                                if (tmp_rom > 299)
                                {
                                    tmp_fw_type = 1;
                                }
                            }
                        }
                        else
                        {
                            // The remaining names need a minimum ROM before the switch is touched:
                            // 200 for index-10 '2' or '3', 232 otherwise. Below it the method
                            // returns res false with the version and zeros. Example: ROM 231 with
                            // index-10 '5' returns false; ROM 232 sets the switch and res.
                            if (printer[10] == '2')
                            {
                                if (tmp_rom < 200)
                                {
                                    return (res: res, ver: tmp_rom_str, rom: tmp_rom, fw_type: tmp_fw_type, fw_update_cmd: tmp_fw_update_cmd);
                                }
                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                                res = true;

                            }
                            else if (printer[10] == '3')
                            {
                                if (tmp_rom < 200)
                                {
                                    return (res: res, ver: tmp_rom_str, rom: tmp_rom, fw_type: tmp_fw_type, fw_update_cmd: tmp_fw_update_cmd);
                                }
                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                                res = true;
                            }
                            else
                            {
                                if (tmp_rom < 232)
                                {
                                    return (res: res, ver: tmp_rom_str, rom: tmp_rom, fw_type: tmp_fw_type, fw_update_cmd: tmp_fw_update_cmd);
                                }

                                (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                                if (ret)
                                {
                                    mem |= 0x40;
                                    MemorySwSave(rec_no, printer, mem);
                                }
                                res = true;
                                if (tmp_rom > 299)
                                {
                                    tmp_fw_type = 1;
                                }
                            }
                        }

                    }
                    else if (printer[7] == 'D' || printer[7] == 'M')   // SK7/T1
                    {
                        (bool ret, byte mem) = await MemorySwLoad(rec_no, printer);
                        // For index-7 'D' or 'M' the switch is set at any ROM; 'D' with ROM 200 or
                        // more selects update command 2 and 'M' selects fw_type 1. Any other
                        // index-7 character falls through with res still false.
                        if (ret)
                        {
                            mem |= 0x40;
                            MemorySwSave(rec_no, printer, mem);
                        }
                        res = true;
                        if (printer[7] == 'D')
                        {
                            if(tmp_rom > 199)
                            {
                                tmp_fw_update_cmd = 2;
                            }
                        }
                        if (printer[7] == 'M')
                        {
                            tmp_fw_type = 1;
                        }

                    }
                }
                catch
                {
                    // Every exception in the model branch, such as a failed index read or an empty
                    // port, is reported as handled rather than as a failure.
                    res = true;
                }
            }
            else // Other
            {
                // Types other than printer_type[0] are accepted without any device query, with an
                // empty version string and ROM 100.
                tmp_rom_str = "";
                tmp_rom = 100;
                res = true;
            }
            return (res: res, ver: tmp_rom_str, rom: tmp_rom, fw_type: tmp_fw_type, fw_update_cmd: tmp_fw_update_cmd);
        }

        /// <summary>
        /// Reconfigures record rec_no, then tries up to ten times, one second apart, to find the
        /// queue empty before sending the auto-response command. If jobs remain after the tenth
        /// round the command is never sent.
        /// </summary>
        public static async Task ResetLM(int rec_no, string printer, string type)
        {
            FileData.DebugOut("ResetLM ---- 1");

            (bool res, string rom_str, int rom, int fw_type, int fw_update_cmd) = await PrinterListConfig(rec_no, printer, type);

            // These per-record arrays are written even when res is false, so they always reflect
            // the latest PrinterListConfig run for the record.
            global.actfordriver_version[rec_no] = res;
            global.current_version_str[rec_no] = rom_str;
            global.current_version[rec_no] = rom;
            global.current_fw_type[rec_no] = fw_type;
            global.current_fw_update_cmd[rec_no] = fw_update_cmd;

            FileData.DebugOut("ResetLM rom_str = " + rom_str + "rom = " + rom.ToString());

            // The count uses global.printer_list[rec_no] while deletion and sending use the
            // printer argument, so both must name the same queue; a count of -1 is handled like a
            // busy queue. Example: counts 2 then 0 give one DeleteStuckPrintJobs, one one-second
            // wait, then the send; the break skips the last wait.
            for (int cnt = 0; cnt < 10; cnt++)
            {
                int jobs = GetPrinterJobs(global.printer_list[rec_no]);
                FileData.DebugOut("AutoResponse ---- 1 jobs = " + jobs.ToString());
                if (jobs == 0)
                {
                    FileData.DebugOut("AutoResponse ---- 1.5");
                    SendAutoResponse(rec_no, printer, type);
                    break;
                }
                else
                {
                    DeleteStuckPrintJobs(printer);
                }
                await Task.Delay(1000);
            }

            return;
        }

        /// <summary>
        /// Sends the auto-response command for the type through SelectData.SendBytesToPrinter:
        /// printer_type[0] gets two sequences in order, types 1 and 2 one each, and any other type
        /// nothing. Send results are ignored and every exception, including a null type failing at
        /// Equals, is swallowed.
        /// </summary>
        public static void SendAutoResponse(int rec_no, string printer, string type)
        {
            try
            {

                if (type.Equals(TableData.printer_type[0]))
                {
                    SelectData.SendBytesToPrinter(rec_no, printer, TableData.GS_a_e, TableData.GS_a_e.Length);
                    SelectData.SendBytesToPrinter(rec_no, printer, TableData.AUTORESPONSE_REPEAT, TableData.AUTORESPONSE_REPEAT.Length);
                }
                else if (type.Equals(TableData.printer_type[1]))
                {
                    SelectData.SendBytesToPrinter(rec_no, printer, TableData.GS_R_1, TableData.GS_R_1.Length);
                }
                else if (type.Equals(TableData.printer_type[2]))
                {
                    SelectData.SendBytesToPrinter(rec_no, printer, TableData.GS_a_1, TableData.GS_a_1.Length);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Counterpart of SendAutoResponse: types 0 and 2 share one stop sequence and type 1 uses
        /// its own; unmatched types send nothing and exceptions are swallowed.
        /// </summary>
        public static void SendAutoResponseCancel(int rec_no, string printer, string type)
        {
            try
            {
                if (type.Equals(TableData.printer_type[0]))
                {
                    SelectData.SendBytesToPrinter(rec_no, printer, TableData.AUTORESPONSE_STOP, TableData.AUTORESPONSE_STOP.Length);
                }
                else if (type.Equals(TableData.printer_type[1]))
                {
                    SelectData.SendBytesToPrinter(rec_no, printer, TableData.AUTORESPONSE_STOP2, TableData.AUTORESPONSE_STOP2.Length);
                }
                else if (type.Equals(TableData.printer_type[2]))
                {
                    SelectData.SendBytesToPrinter(rec_no, printer, TableData.AUTORESPONSE_STOP, TableData.AUTORESPONSE_STOP.Length);
                }

            }
            catch
            {
            }

        }


        /// <summary>
        /// Issues the purge control on the queue through SetPrinter, which removes the jobs it
        /// holds; open and set results are not checked and exceptions are swallowed.
        /// </summary>
        public static void CancelPrintJob(string printer)
        {
            DllWrapper.PRINTER_DEFAULTS DefaultValues = new DllWrapper.PRINTER_DEFAULTS();

            DefaultValues.pDatatype = (IntPtr)0;
            DefaultValues.pDevMode = (IntPtr)0;
            DefaultValues.DesiredAccess = 0xF000C;        // PRINTER_ALL_ACCESS

            try
            {
                DllWrapper.OpenPrinter(printer, out IntPtr hPrinter, ref DefaultValues);
                DllWrapper.SetPrinter(hPrinter, 0, (IntPtr)0, DllWrapper.PRINTER_CONTROL_PURGE);
                DllWrapper.ClosePrinter(hPrinter);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Asks the device for its firmware version and returns it as text without its framing
        /// bytes. The query is sent up to ten times and each send is followed by up to ten reads,
        /// at most 100 reads in all, stopping at the first 7-byte reply that begins with '_' and
        /// 'V'. A failed send returns false at once, and an exception returns false.
        /// </summary>
        public static async Task<(bool result, string res_str)> PrinterRomLoad(int rec_no, string printer)
        {
            int rom_real_size = 0;
            bool loop_flg = true;
            byte[] temp = new byte[32];
            bool ret;
            string res_str = "";

            try
            {
                string port = global.port_list[rec_no];
                int j, i;

                // The & on two bools evaluates both sides, which here has no side effects; setting
                // loop_flg together with the inner break ends both loops at once.
                for (j = 0; j < 10 & loop_flg; j++)
                {
                    ret = SelectData.SendBytesToPrinter(rec_no, printer, TableData.PRINTER_ROM_GET, TableData.PRINTER_ROM_GET.Length);
                    if (!ret)
                    {
                        return (result: false, res_str: res_str);
                    }

                    for (i = 0; i < 10 & loop_flg; i++)
                    {
                        // The loopback address marks a serial connection: serial_port_read
                        // receives the buffer capacity in rom_real_size and hands back the number
                        // of bytes read in it; other ports read through SelectData.ReadRawData.
                        if (port == "127.0.0.1")
                        {
                            rom_real_size = temp.Length;
                            ret = SerialData.serial_port_read(rec_no, temp, ref rom_real_size);
                        }
                        else
                        {
                            (ret, rom_real_size) = await SelectData.ReadRawData(rec_no, printer, temp);
                        }

                        if (ret && rom_real_size > 0)
                        {
                            if (rom_real_size == 7)
                            {
                                if (temp[0] == '_' && temp[1] == 'V')
                                {
                                    loop_flg = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                rom_real_size = 0;
            }

            // For the accepted reply the first and last bytes are dropped: seven bytes leave
            // temp[1] to temp[5], five characters decoded as Shift_JIS, such as V2.34, which
            // PrinterListConfig then parses.
            if (rom_real_size >= 2)
            {
                rom_real_size -= 2; // ST, ETX sub

                byte[] tmp = new byte[rom_real_size];

                for (int i = 0; i < rom_real_size; i++)
                {
                    tmp[i] = temp[i + 1];       // STX sub
                }

                Encoding enc = Encoding.GetEncoding("Shift_JIS");
                res_str = enc.GetString(tmp);
                ret = true;

            }
            else
            {
                ret = false;
            }

            return (result: ret, res_str: res_str);
        }

        /// <summary>
        /// Same send-and-read scheme as PrinterRomLoad with a different query; a reply is accepted
        /// when it is longer than 6 bytes and begins with '_'. Only the leading byte is removed, so
        /// a 9-byte reply yields the eight characters temp[1] to temp[8], trailing byte included.
        /// </summary>
        public static async Task<(bool result, string res_str)> PrinterTypeLoad(int rec_no, string printer)
        {
            int rom_real_size = 0;
            bool loop_flg = true;
            byte[] temp = new byte[32];
            bool ret;
            string res_str = "";

            // Unlike PrinterRomLoad, the port lookup sits outside the try, so an out-of-range
            // record number throws to the caller instead of returning false.
            string port = global.port_list[rec_no];

            try
            {
                int j, i;

                for (j = 0; j < 10 & loop_flg; j++)
                {
                    ret = SelectData.SendBytesToPrinter(rec_no, printer, TableData.PRINTER_TYPE_GET, TableData.PRINTER_TYPE_GET.Length);
                    if (!ret)
                    {
                        return (result: false, res_str: res_str);
                    }

                    for (i = 0; i < 10 & loop_flg; i++)
                    {
                        if (port == "127.0.0.1")
                        {
                            rom_real_size = temp.Length;
                            ret = SerialData.serial_port_read(rec_no, temp, ref rom_real_size);
                        }
                        else
                        {
                            (ret, rom_real_size) = await SelectData.ReadRawData(rec_no, printer, temp);
                        }

                        if (ret && rom_real_size > 0)
                        {
                            if (rom_real_size > 6 && temp[0] == '_')
                            {
                                loop_flg = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                rom_real_size = 0;
            }

            if (rom_real_size >= 2)
            {
                rom_real_size--; // ST sub

                byte[] tmp = new byte[rom_real_size];

                for (int i = 0; i < rom_real_size; i++)
                {
                    tmp[i] = temp[i + 1];   // STX sub
                }

                Encoding enc = Encoding.GetEncoding("Shift_JIS");
                res_str = enc.GetString(tmp);
                ret = true;
            }
            else
            {
                ret = false;
            }

            return (result: ret, res_str: res_str);
        }
        /// <summary>
        /// Reads the device's memory-switch byte with the same retry scheme, up to ten sends each
        /// followed by up to ten reads, accepting a 5-byte reply that begins 0x10 0x02; the switch
        /// is the byte right after those two. PrinterListConfig ORs bit 0x40 into it and writes it
        /// back with MemorySwSave.
        /// </summary>
        public static async Task<(bool result, byte mem)> MemorySwLoad(int rec_no, string printer)
        {
            int rom_real_size = 0;
            bool loop_flg = true;
            byte[] temp = new byte[32];
            byte mem = 0;
            bool ret;

            try
            {
                string port = global.port_list[rec_no];
                int j;

                for (j = 0; j < 10 & loop_flg; j++)
                {
                    ret = SelectData.SendBytesToPrinter(rec_no, printer, TableData.MEMORY_SW_GET, TableData.MEMORY_SW_GET.Length);
                    if (!ret)
                    {
                        return (result: false, mem: mem);
                    }

                    for (int i = 0; i < 10 & loop_flg; i++)
                    {
                        if (port == "127.0.0.1")
                        {
                            rom_real_size = temp.Length;
                            ret = SerialData.serial_port_read(rec_no, temp, ref rom_real_size);
                        }
                        else
                        {
                            (ret, rom_real_size) = await SelectData.ReadRawData(rec_no, printer, temp);
                        }
                        if (ret && rom_real_size > 0)
                        {
                            if (rom_real_size == 5 && temp[0] == 0x10 && temp[1] == 0x02)
                            {
                                loop_flg = false;
                                break;
                            }
                        }
                    }
                }

            }
            catch
            {
                rom_real_size = 0;
            }

            // Only the accepted reply holds the switch; a last read of 5 other bytes does not.
            if (loop_flg == false)
            {
                mem = temp[2];
                ret = true;
            }
            else
            {
                ret = false;
            }

            return (result: ret, mem: mem);
        }

        /// <summary>
        /// Builds one message of MEMORY_SW_SET followed by the switch byte and sends it in a single
        /// call, so the device receives command and value together. Example: if MEMORY_SW_SET held
        /// four bytes, data would be five long with mem at index 4. Returns the send result, false
        /// on exception.
        /// </summary>
        public static bool MemorySwSave(int rec_no, string printer, byte mem)
        {
            int i, j;
            bool ret;
            byte[] data = new byte[TableData.MEMORY_SW_SET.Length + 1];

            j = 0;

            for (i = 0; i < TableData.MEMORY_SW_SET.Length; i++)
            {
                data[j++] = TableData.MEMORY_SW_SET[i];
            }

            data[j++] = mem;
            try
            {
                ret = SelectData.SendBytesToPrinter(rec_no, printer, data, data.Length);
            }
            catch
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Converts a firmware file into text with one of three FileData parsers, encodes it as
        /// Shift_JIS and sends it as one message framed by TableData sequences. fw_type picks the
        /// parser (0 Mot, 1 Hex, any other value Bin) and whether an erase prefix is added;
        /// fw_update_cmd 0, 1 or 2 picks the closing start sequence.
        /// </summary>
        public static bool FwUpdate(int rec_no, string prn_name, int fw_type, int fw_update_cmd, string fw_name)
        {
            Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
            int i, j;
            bool ret;
            StringBuilder sb = new StringBuilder();
            string fw_str;

            try
            {
                if (fw_type == 0)
                {
                    ret = FileData.MotAnalize(fw_name, sb, out fw_str);
                }
                else if (fw_type == 1)
                {
                    ret = FileData.HexAnalize(fw_name, sb);
                }
                else
                {
                    ret = FileData.BinAnalize(fw_name, sb);
                }
            }
            catch (Exception)
            {
                ret = false;
            }

            // A parse failure or exception ends here, and an empty encoded result ends just below,
            // both before anything is sent to the printer.
            if (!ret)
            {
                sb.Clear();
                return false;
            }

            byte[] originalBytes = sjisEnc.GetBytes(sb.ToString());

            if (originalBytes.Length == 0)
            {
                return false;
            }

            try
            {
                // Type 0 sends FW_WRITE_TRANS, the data and a start sequence. buf receives the
                // first two parts once; commands 1 and 2 copy those j bytes into their own buffer
                // and append their own start sequence. Each buffer is sized to exactly prefix,
                // data and trailer, so j ends at its length.
                if (fw_type == 0)
                {
                    byte[] buf = new byte[TableData.FW_WRITE_TRANS.Length + originalBytes.Length + TableData.FW_WRITE_START.Length];
                    byte[] stm32buf = new byte[TableData.FW_WRITE_TRANS.Length + originalBytes.Length + TableData.FW_STM_WRITE_START.Length];
                    byte[] gdbuf = new byte[TableData.FW_WRITE_TRANS.Length + originalBytes.Length + TableData.FW_GD_WRITE_START.Length];

                    j = 0;

                    for (i = 0; i < TableData.FW_WRITE_TRANS.Length; i++)
                    {
                        buf[j++] = TableData.FW_WRITE_TRANS[i];
                    }

                    for (i = 0; i < originalBytes.Length; i++)
                    {
                        buf[j++] = originalBytes[i];
                    }

                    // An fw_update_cmd outside 0 to 2 sends nothing, and the method then returns
                    // the parser's true.
                    if (fw_update_cmd == 0)
                    {
                        for (i = 0; i < TableData.FW_WRITE_START.Length; i++)
                        {
                            buf[j++] = TableData.FW_WRITE_START[i];
                        }

                        ret = SelectData.SendBytesToPrinter(rec_no, prn_name, buf, buf.Length);
                    }

                    if (fw_update_cmd == 1)
                    {
                        Array.Copy(buf, stm32buf, j);
                        for (i = 0; i < TableData.FW_STM_WRITE_START.Length; i++)
                        {
                            stm32buf[j++] = TableData.FW_STM_WRITE_START[i];
                        }

                        ret = SelectData.SendBytesToPrinter(rec_no, prn_name, stm32buf, stm32buf.Length);
                    }
                    if (fw_update_cmd == 2)
                    {
                        Array.Copy(buf, gdbuf, j);
                        for (i = 0; i < TableData.FW_GD_WRITE_START.Length; i++)
                        {
                            gdbuf[j++] = TableData.FW_GD_WRITE_START[i];
                        }

                        ret = SelectData.SendBytesToPrinter(rec_no, prn_name, gdbuf, gdbuf.Length);
                    }
                }
                else
                {
                    // Other types put FW_WRITE_ERASE before the transfer prefix and build straight
                    // into the buffer of the chosen command, resetting j each time. Example: erase
                    // 3, transfer 4, data 1000 and start 2 bytes make a 1009-byte message.
                    byte[] buf = new byte[TableData.FW_WRITE_ERASE.Length + TableData.FW_WRITE_TRANS.Length + originalBytes.Length + TableData.FW_WRITE_START.Length];
                    byte[] stm32buf = new byte[TableData.FW_WRITE_ERASE.Length + TableData.FW_WRITE_TRANS.Length + originalBytes.Length + TableData.FW_STM_WRITE_START.Length];
                    byte[] gdbuf = new byte[TableData.FW_WRITE_ERASE.Length + TableData.FW_WRITE_TRANS.Length + originalBytes.Length + TableData.FW_GD_WRITE_START.Length];

                    j = 0;

                    if (fw_update_cmd == 0)
                    {
                        for (i = 0; i < TableData.FW_WRITE_ERASE.Length; i++)
                        {
                            buf[j++] = TableData.FW_WRITE_ERASE[i];
                        }
                        for (i = 0; i < TableData.FW_WRITE_TRANS.Length; i++)
                        {
                            buf[j++] = TableData.FW_WRITE_TRANS[i];
                        }
                        for (i = 0; i < originalBytes.Length; i++)
                        {
                            buf[j++] = originalBytes[i];
                        }
                        for (i = 0; i < TableData.FW_WRITE_START.Length; i++)
                        {
                            buf[j++] = TableData.FW_WRITE_START[i];
                        }

                        ret = SelectData.SendBytesToPrinter(rec_no, prn_name, buf, buf.Length);
                    }
                    if (fw_update_cmd == 1)
                    {
                        j = 0;

                        for (i = 0; i < TableData.FW_WRITE_ERASE.Length; i++)
                        {
                            stm32buf[j++] = TableData.FW_WRITE_ERASE[i];
                        }
                        for (i = 0; i < TableData.FW_WRITE_TRANS.Length; i++)
                        {
                            stm32buf[j++] = TableData.FW_WRITE_TRANS[i];
                        }
                        for (i = 0; i < originalBytes.Length; i++)
                        {
                            stm32buf[j++] = originalBytes[i];
                        }
                        for (i = 0; i < TableData.FW_STM_WRITE_START.Length; i++)
                        {
                            stm32buf[j++] = TableData.FW_STM_WRITE_START[i];
                        }

                        ret = SelectData.SendBytesToPrinter(rec_no, prn_name, stm32buf, stm32buf.Length);
                    }
                    if (fw_update_cmd == 2)
                    {
                        j = 0;

                        for (i = 0; i < TableData.FW_WRITE_ERASE.Length; i++)
                        {
                            gdbuf[j++] = TableData.FW_WRITE_ERASE[i];
                        }
                        for (i = 0; i < TableData.FW_WRITE_TRANS.Length; i++)
                        {
                            gdbuf[j++] = TableData.FW_WRITE_TRANS[i];
                        }
                        for (i = 0; i < originalBytes.Length; i++)
                        {
                            gdbuf[j++] = originalBytes[i];
                        }
                        for (i = 0; i < TableData.FW_GD_WRITE_START.Length; i++)
                        {
                            gdbuf[j++] = TableData.FW_GD_WRITE_START[i];
                        }

                        ret = SelectData.SendBytesToPrinter(rec_no, prn_name, gdbuf, gdbuf.Length);
                    }
                }
            }
            catch
            {
                ret = false;
            }

            return ret;
        }


        /// <summary>
        /// Sends two device commands in one call, the first carrying distance and the second count,
        /// each as a single byte. Only the first i = 10 bytes of the 64-byte buffer are sent. The
        /// (byte) casts keep the low eight bits, so a distance of 300 goes out as 44. Failures are
        /// ignored.
        /// </summary>
        public static void PaperExchangeSet(int rec_no, string printer, int distance, int count)
        {
            int i;
            byte[] buf = new byte[64];

            i = 0;

            buf[i++] = 0x1b; buf[i++] = 0x63; buf[i++] = 0x38; buf[i++] = 0x01;
            buf[i++] = (byte)distance;
            buf[i++] = 0x1d; buf[i++] = 0x43; buf[i++] = 0x4e; buf[i++] = 0x01;
            buf[i++] = (byte)count;

            try
            {
                SelectData.SendBytesToPrinter(rec_no, printer, buf, i);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lists the jobs of a queue the caller has already opened, as records with managed
        /// strings; the caller keeps ownership of the handle. Two EnumJobs calls size and fill a
        /// buffer, then cReturned fixed-size records are walked. An empty queue (cbNeeded 0) gives
        /// an empty list, and any exception returns what was collected so far.
        /// </summary>
        public static List<DllWrapper.JOB_INFO_1_STR> EnumPrintJobs(IntPtr hPrinter)
        {
            List<DllWrapper.JOB_INFO_1_STR> jobs = new List<DllWrapper.JOB_INFO_1_STR>();

            try
            {
                // 必要バイト数取得
                DllWrapper.EnumJobs(hPrinter, 0, 99, 1, IntPtr.Zero, 0, out uint cbNeeded, out uint cReturned);
                if (cbNeeded == 0) return jobs;

                // メモリ確保して取得
                IntPtr buffer = Marshal.AllocHGlobal((int)cbNeeded);
                try
                {
                    if (DllWrapper.EnumJobs(hPrinter, 0, 99, 1, buffer, (int)cbNeeded, out cbNeeded, out cReturned))
                    {
                        int increment = Marshal.SizeOf(typeof(DllWrapper.JOB_INFO_1_PTR));

                        for (int i = 0; i < cReturned; i++)
                        {
                            // Records lie back to back, so record i starts i *
                            // SizeOf(JOB_INFO_1_PTR) bytes into the buffer; the string fields
                            // inside each record are pointers into the same buffer block.
                            IntPtr itemPtr = IntPtr.Add(buffer, i * increment);

                            // まず IntPtr 文字列のフィールドだけを取得
                            DllWrapper.JOB_INFO_1_PTR jobPtr = Marshal.PtrToStructure<DllWrapper.JOB_INFO_1_PTR>(itemPtr);

                            // This log line prints the pointer values of the string fields, not
                            // their text.
                            FileData.DebugOut("EnumPrintJobs Job.ID = [" + jobPtr.JobId.ToString() +"] Job.pDocument = [" + jobPtr.pDocument.ToString() + "] Job.pDataType = [" + jobPtr.pDatatype.ToString() + "]");
                            // UnicodeString に変換
                            jobs.Add(new DllWrapper.JOB_INFO_1_STR
                            {
                                JobId = jobPtr.JobId,
                                pDocument = Marshal.PtrToStringUni(jobPtr.pDocument),
                                pDatatype = Marshal.PtrToStringUni(jobPtr.pDatatype),
                                pUserName = Marshal.PtrToStringUni(jobPtr.pUserName),
                                Status = jobPtr.Status
                            });
                        }
                    }
                }
                finally
                {
                    // PtrToStringUni has already copied each string into a managed string, so
                    // freeing the buffer leaves the returned list intact; a zero pointer field
                    // becomes a null string.
                    Marshal.FreeHGlobal(buffer);
                }
            }
            catch
            {
            }

            return jobs;
        }

        // ② fail時Jobを削除する処理
        public static void DeleteStuckPrintJobs(string printerName)
        {
            // Removes the jobs on a queue that match either rule below by issuing SetJob command 5
            // on each, and leaves all other jobs alone. ResetLM calls it on each round in which
            // the queue still holds jobs.
            DllWrapper.PRINTER_DEFAULTS defaults = new DllWrapper.PRINTER_DEFAULTS();
            IntPtr hPrinter = IntPtr.Zero;
            defaults.pDatatype = (IntPtr)0;
            defaults.pDevMode = (IntPtr)0;
            defaults.DesiredAccess = 0xF000C;        // PRINTER_ALL_ACCESS

            try
            {
                // If the open fails or throws, the method returns before the second try, so there
                // is no handle to close.
                if (!DllWrapper.OpenPrinter(printerName, out hPrinter, ref defaults))
                {
                    return; // 開けなければ終了
                }
            }
            catch (Exception e)
            {
                FileData.DebugOut2("DeleteStuckPrintJobs OpenPrint exception: " + e.Message);
                return;
            }

            try { 
                // ジョブ列挙
                List<DllWrapper.JOB_INFO_1_STR> jobs = PrinterData.EnumPrintJobs(hPrinter);

                foreach (DllWrapper.JOB_INFO_1_STR job in jobs)
                {
                    FileData.DebugOut("DeleteStuckPrintJobs Job.ID = [" + job.JobId.ToString() + "] Job.pDocument = [" + job.pDocument.ToString() + "] Job.pDataType = [" + job.pDatatype.ToString() + "]");

                    // Status bit 0x04 alone is enough: such a job gets the command whatever its
                    // name and is not checked further.
                    if ((job.Status & 0x04) != 0)
                    {
                        DllWrapper.SetJob(hPrinter, job.JobId, 0, IntPtr.Zero, 5);
                        continue;
                    }

                    // ② 状態が異常だが、無効なもの("                    "/"RAW")は削除
                    if (
                        ((job.Status & 0x02) != 0) &&
                        job.pDocument == "                    " &&
                        job.pDatatype == "RAW"
                        )
                    {
                        // Bit 0x02 is not enough on its own: the job must also carry the blank
                        // document name and RAW data type that SendBytesToPrinter gives its own
                        // documents, so errored jobs with other names stay queued.
                        DllWrapper.SetJob(hPrinter, job.JobId, 0, IntPtr.Zero, 5);
                    }
                }
            }
            catch (Exception e)
            {
                FileData.DebugOut2("DeleteStuckPrintJobs OpenPrint exception: " + e.Message);
            }
            finally
            {
                // The handle opened above is closed here whether enumeration succeeded, threw, or
                // found no jobs.
                DllWrapper.ClosePrinter(hPrinter);
            }

            return;
        }
    }
}
