using System;
using System.Drawing;
using System.IO;
using System.ServiceProcess;
using System.Text;
using System.Threading.Tasks;

namespace PrinterSdk
{
    /// <summary>
    /// The SDK's printer calls in the forms PrinterApi calls them. The queries and sends are the
    /// menu's (UtilityMenu.PrintData and SelectData); its asynchronous queries are waited for here.
    /// </summary>
    static class PrintData
    {
        public static bool SendBytesToPrinter(string printer, byte[] bytes, int count)
        {
            return UtilityMenu.PrintData.SendBytesToPrinter(printer, bytes, count);
        }

        public static string GetPortName(string printer)
        {
            return UtilityMenu.PrintData.GetPortName(printer);
        }

        public static bool CheckPrinterOnline(string printer)
        {
            return SelectData.CheckPrinterOnline(printer);
        }

        /// <summary>
        /// Whether the status service runs, so that the queue status is its: asked of the service
        /// manager; where there is none, whether the service's command port (the remote settings
        /// last read) takes a connection.
        /// </summary>
        public static bool ChkPss()
        {
            try
            {
                return new ServiceController("PrinterStatusService").Status == ServiceControllerStatus.Running;
            }
            catch (NotImplementedException)
            {
            }
            catch
            {
                return false;
            }
            try
            {
                new TcpClient2("127.0.0.1", global.RemoteInit.Command).Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool LabelParameterLoad(string printer, out int n1, out int n2, out int n3, out int n4)
        {
            bool ret;
            (ret, n1, n2, n3, n4) = Task.Run(() => UtilityMenu.PrintData.LabelParameterLoad(printer)).Result;
            return ret;
        }

        public static bool MaintenanceDataLoad(string printer, out string feed, out string cut, out string temp, out string volt, out string serial)
        {
            bool ret;
            (ret, feed, cut, temp, volt, serial) = Task.Run(() => UtilityMenu.PrintData.MaintenanceDataLoad(printer)).Result;
            return ret;
        }

        public static bool IDNumberLoad(string printer, out string name)
        {
            bool ret;
            (ret, name) = Task.Run(() => UtilityMenu.PrintData.IDNumberLoad(printer)).Result;
            return ret;
        }

        /// <summary>
        /// Writes the unique registered name as the menu's unique-name button does: a 16-byte frame
        /// of ID_NUMBER_SET, the ASCII name and a 0. A name that does not fit gives false.
        /// </summary>
        public static bool IDNumberSave(string printer, string name)
        {
            byte[] buffer = new byte[16];
            byte[] name_bytes = Encoding.ASCII.GetBytes(name);
            if (global.ID_NUMBER_SET.Length + name_bytes.Length + 1 > buffer.Length)
            {
                return false;
            }
            global.ID_NUMBER_SET.CopyTo(buffer, 0);
            name_bytes.CopyTo(buffer, global.ID_NUMBER_SET.Length);
            return SelectData.SendBytesToPrinter(printer, buffer, buffer.Length);
        }

        /// <summary>Prints the bitmap cut to the paper width pw (dots).</summary>
        public static bool BitImagePrint(string printer, Bitmap bitmap, int pw)
        {
            return BitImagePrintOffset(printer, bitmap, pw, 0);
        }

        /// <summary>Prints the bitmap off dots from the left edge, cut to the paper width pw.</summary>
        public static bool BitImagePrintOffset(string printer, Bitmap bitmap, int pw, int off)
        {
            using (Bitmap page = new Bitmap(Math.Max(1, Math.Min(off + bitmap.Width, pw)), bitmap.Height))
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                g.DrawImage(bitmap, off, 0, bitmap.Width, bitmap.Height);
                return UtilityMenu.PrintData.SendImageToPrinter(printer, page);
            }
        }

        /// <summary>Prints a logo slot's rows: width bytes of eight dots, 1 = dot printed.</summary>
        public static bool LogoPrint(string printer, int width, int height, byte[] data, int pw)
        {
            using (Bitmap logo = new Bitmap(Math.Max(1, width * 8), Math.Max(1, height)))
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width * 8; x++)
                    {
                        bool dot = (data[y * width + x / 8] & (0x80 >> (x % 8))) != 0;
                        logo.SetPixel(x, y, dot ? Color.Black : Color.White);
                    }
                }
                return BitImagePrint(printer, logo, pw);
            }
        }

        /// <summary>Sets the install folder and the printer's settings file; false when it has none.</summary>
        public static bool GetDriverFolder(string printer)
        {
            global.SetPaths(printer);
            return File.Exists(global.INIFILE_NAME);
        }

        /// <summary>Sets the printer's remote settings file; false when it has none.</summary>
        public static bool GetRemoteFolder(string printer)
        {
            global.SetPaths(printer);
            return File.Exists(global.REMOTE_INIFILE_NAME);
        }
    }
}
