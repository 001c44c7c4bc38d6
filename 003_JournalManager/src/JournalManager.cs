namespace JournalManager
{
    class JournalManager
    {
        // Bytes in one printed line: the 832 dots of the journal bitmap that JournalImage draws.
        public static int prn_width = 104;
    }
}
