using System.Threading.Tasks;

namespace PrinterStatusService
{
    /// <summary>
    ///     Blocks up a thread by the amount of time passed as it's count param.
    /// </summary>
    public static class DelayData
    {
        /// <summary>
        /// Blocks up a thread by the amount of time passed as it's count param.
        /// </summary>
        public static void Delay(int count)
        {
            // Wait blocks the calling thread until the timer fires; a count of -1 waits forever,
            // and lower values throw.
            Task.Delay(count).ContinueWith(_ =>
            {
                return 0;
            }).Wait();
        }
    }
}
