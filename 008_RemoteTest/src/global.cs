/*
 * Holds process-wide shared state for the program: a fixed-size printer name table with a counter,
 * two command byte sequences, a file-dialog filter and status message texts, all as public static
 * fields any code can read or overwrite.
 */
namespace RemoteTest
{
    public static class global
    {
        /// <summary>
        /// Four slots, each null until assigned.
        /// </summary>
        public static string[] printer_list = new string[4];        
        /// <summary>
        /// Starts at zero.
        /// </summary>
        public static int regist_max = 0;
        /// <summary>
        /// Eight-byte sequence, kept as a mutable array.
        /// </summary>
        public static byte[] FwUpdateCmd = new byte[]{0x46,0x57,0x55,0x50,0x44,0x41,0x54,0x45};
        public static byte[] GetPrinterNameCmd = new byte[]{0x50,0x52,0x4e,0x4c,0x49,0x53,0x54};

        /// <summary>
        /// Uses the file dialog filter format of description and pattern pairs split by '|'; the
        /// first pair matches .mot, .hex and .bin files.
        /// </summary>
        public static string FilterMotFileString = "FWファイル(*.mot;*.hex;*.bin)|*.mot;*.hex;*.bin|All files(*.*)|*.*||";
        /// <summary>
        /// Plain static fields, not constants, so they can be reassigned at runtime.
        /// </summary>
        public static string MessageTransOK = "File trans complete.";
        public static string MessageTransNG = "File trans failure.";
        public static string MessageUpdateOK = "FW update complete.";
        public static string MessageUpdateNG = "FW update failure.";
        public static string MessageConnectNG = "Connect failure.";
        public static string MessagePrinterNG = "Printer not selected.";
        public static string MessagePrinterOK = "Get printer complete.";
        public static string MessageStatusOK = "Get status complete.";
        public static string MessageFileNG = "File not selected.";
        public static string MessageVersionOK = "Get FW version complete.";
        public static string MessageOnlineOK = "Get online infomation complete.";
        public static string MessageRestartOK = "Restart complete.";
        public static string MessageRestartNG = "Restart failure.";
    }
}
