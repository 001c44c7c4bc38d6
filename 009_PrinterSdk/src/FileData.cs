using System;
using System.IO;

namespace PrinterSdk
{
    static class FileData
    {
        /// <summary>Appends one line to the debug log that DebugStart names.</summary>
        public static void LogFileWrite(string file, string msg)
        {
            try
            {
                File.AppendAllText(file, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff ") + msg + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}
