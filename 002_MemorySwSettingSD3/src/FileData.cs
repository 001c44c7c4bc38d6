/*
 * Reads a binary file into a caller-supplied buffer, up to 0x100 bytes or a given size, and writes
 * the first bytes of a buffer to a file, replacing its old content.
 */
using System;
using System.IO;

namespace MemorySwSettingSD3
{
    class FileData
    {
        public static int ReadData(String file,byte[] buff )
        {
            FileStream rfs = new FileStream(file,FileMode.Open,FileAccess.Read);
            int binsize = (int)rfs.Length;
            // Caps the read at 0x100 bytes, so a 0x300-byte file fills only 0x100 bytes of buff.
            if(binsize>0x100) binsize = 0x100;

            int readsize = rfs.Read( buff, 0, binsize );
            int ret;
            // A single Read may return fewer bytes than requested; that short read is returned as
            // -1 and not retried.
            if(binsize!=readsize){
                ret = -1;
            }else{
                ret = binsize;
            }
            rfs.Dispose();
            return ret;
        }
        public static int SettingReadData( string file, byte[] buff, int size )
        {
            FileStream rfs = new FileStream(file, FileMode.Open, FileAccess.Read);
            int binsize = (int)rfs.Length;
            if( binsize > size ) binsize = size;

            int readsize = rfs.Read(buff, 0, binsize);
            int ret;
            if (binsize != readsize) {
                ret = -1;
            } else {
                ret = binsize;
            }
            rfs.Dispose();
            return ret;
        }

        public static void SettingWriteData( string file, byte[] buff, int size )
        {
            // FileMode.Create empties an existing file first, so only the first size bytes of buff
            // remain in it.
            FileStream wfs = new FileStream( file, FileMode.Create, FileAccess.Write );
            wfs.Write( buff, 0, size );
            wfs.Dispose();
        }

    }
}
