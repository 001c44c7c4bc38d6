using System.IO;
using UtilityMenu;

namespace JournalManager
{
    public static partial class ImageData
    {
        // Logo registration: for each slot whose file exists, 0x12 'G', the slot number 1 to 8 and
        // the slot file as WriteImageToFile wrote it, all in one document.
        public static void RegistImageToPrinter(string printer)
        {
            string[] files = { global.IMAGE_01_NAME, global.IMAGE_02_NAME, global.IMAGE_03_NAME, global.IMAGE_04_NAME,
                               global.IMAGE_05_NAME, global.IMAGE_06_NAME, global.IMAGE_07_NAME, global.IMAGE_08_NAME };
            MemoryStream ms = new MemoryStream();
            for (int i = 0; i < files.Length; i++)
            {
                if (!File.Exists(files[i])) continue;
                byte[] data = File.ReadAllBytes(files[i]);
                ms.Write(new byte[] { 0x12, 0x47, (byte)(i + 1) }, 0, 3);
                ms.Write(data, 0, data.Length);
            }
            if (ms.Length > 0)
            {
                SelectData.SendBytesToPrinter(printer, ms.ToArray(), (int)ms.Length);
            }
        }
    }
}
