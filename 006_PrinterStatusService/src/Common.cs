namespace PrinterStatusService
{
    public static class Common
    {
        /// <summary>Command codes of the command server (byte 1 of a request).</summary>
        public enum Proc
        {
            Update, PrnList, Sts, FileSnd, VersionGet, OnlineGet, Restart, Enable, Disable
        }
    }
}
