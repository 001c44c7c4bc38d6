namespace PrinterStatusService
{
    /// <summary>
    /// Printer types of the service's ini and the commands the service sends. A command that the
    /// menu also names (UtilityMenu.global) has the same bytes there.
    /// </summary>
    public static class TableData
    {
        // [0] the SK1 family, [1] AL58B, [2] uTP.
        public static string[] printer_type = { "SKP6100", "AL58B", "uTP" };

        public static byte[] PRINTER_TYPE_GET = { 0x1D, 0x49, 0x43 };
        public static byte[] PRINTER_ROM_GET = { 0x1D, 0x49, 0x41 };

        // Automatic status back: GS a n (SK1, uTP), GS R n (AL58B).
        public static byte[] GS_a_e = { 0x1D, 0x61, 0x0E };
        public static byte[] GS_a_1 = { 0x1D, 0x61, 0x01 };
        public static byte[] GS_R_1 = { 0x1D, 0x52, 0x01 };
        public static byte[] AUTORESPONSE_REPEAT = { 0x12, 0x61, 0x01 };
        public static byte[] AUTORESPONSE_STOP = { 0x1D, 0x61, 0x00 };
        public static byte[] AUTORESPONSE_STOP2 = { 0x1D, 0x52, 0x00 };

        // Memory switch read (reply 10 02 value ..) and write (prefix + value).
        public static byte[] MEMORY_SW_GET = { 0x12, 0x6D };
        public static byte[] MEMORY_SW_SET = { 0x12, 0x77 };

        // Firmware: erase, transfer (followed by the hex text), start per updater.
        public static byte[] FW_WRITE_ERASE = { 0x12, 0x46, 0x45 };
        public static byte[] FW_WRITE_TRANS = { 0x12, 0x46, 0x54 };
        public static byte[] FW_WRITE_START = { 0x12, 0x46, 0x53 };
        public static byte[] FW_STM_WRITE_START = { 0x12, 0x46, 0x73 };
        public static byte[] FW_GD_WRITE_START = { 0x12, 0x46, 0x67 };
    }
}
