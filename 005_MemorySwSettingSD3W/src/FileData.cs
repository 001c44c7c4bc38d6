/*
 * Reads a file's leading bytes into a caller's buffer, capped at a count, or writes the start of a
 * buffer to a file. Each reader does one Read and returns the byte count, or -1 if that Read came
 * back short.
 */
namespace MemorySwSettingSD3W
{
    internal class FileData
    {
	    public static int ReadData(string file, byte[] buff)
        {
            System.IO.FileStream fs = new System.IO.FileStream(
                      file,
                      System.IO.FileMode.Open,
                      System.IO.FileAccess.Read);

            int len = (int)fs.Length;
            // A 300-byte file reads only 256 bytes, so buff needs at least 256 elements.
            if (len > 256)
            {
                len = 256;
            }

            int rcount = fs.Read(buff, 0, len);
            int ret;
            // A short single Read is reported as -1 and is not retried.
            if (len != rcount)
            {
                ret = -1;
            }
            else
            {
                ret = len;
            }

            fs.Dispose();

            return ret;
        }

        public static int SettingReadData(string file, byte[] buff, int size)
        {
            System.IO.FileStream fs = new System.IO.FileStream(
                      file,
                      System.IO.FileMode.Open,
                      System.IO.FileAccess.Read);

            int len = (int)fs.Length;
            // Here the cap comes from size, so size 64 and a 10-byte file return 10.
            if (len > size)
            {
                len = size;
            }

            int rcount = fs.Read(buff, 0, len);
            int ret;
            if (len != rcount)
            {
                ret = -1;
            }
            else
            {
                ret = len;
            }

            fs.Dispose();

            return ret;
        }


        public static void SettingWriteData(string file, byte[] buff, int size)
        {
            // FileMode.Create truncates any existing file, so it ends up holding exactly size
            // bytes.
            System.IO.FileStream fs = new System.IO.FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(buff, 0, size);
            fs.Dispose();
        }
    }
}
