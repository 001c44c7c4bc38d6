/*
 * Checks the PrinterApi calls against a printer queue that Mono.Printer makes under a fresh
 * working folder. Most tests first call Printer, which makes that folder current, sets up the
 * menu's settings for printer S1 and gives the queue a reply table. Each call is then judged by
 * the bytes the queue took, or by the values read back from those replies. Mono.Received grows
 * across a test until received.bin is deleted. The name "Nowhere" has no queue and checks the
 * failure results.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using PrinterSdk;
using Xunit;
using Pss = PrinterStatusService;

namespace Tests
{
    public class SdkTests
    {
        /// <summary>
        /// Gives the ASCII bytes of text as hex digits with no separators. For example, "AB"
        /// becomes "4142", because BitConverter gives "41-42" and the dashes are removed.
        /// </summary>
        private static string Hex(string text) => BitConverter.ToString(Encoding.ASCII.GetBytes(text)).Replace("-", "");

        // A printer S1 on USB010 that answers the label, maintenance and unique-name queries.
        private static string Printer()
        {
            // MenuFolder must run first: it makes the new folder current, and Mono.Printer puts
            // the queue under the current folder.
            string dir = Mono.MenuFolder("S1");
            Mono.Printer("S1", "USB010",
                "126C 1002320A03051003",
                "124D 1002E80300001400000025F505" + Hex("ABCDE") + "000000000000000000000000",
                "1249 FF06" + Hex("SHOP01"));
            // Saves the menu's just-initialised settings to its settings file. GetDriverFormat
            // later reads back the same Density that the menu holds in memory.
            UtilityMenu.ConfigData.ini_file_save(UtilityMenu.global.INIFILE_NAME);
            return dir;
        }

        [Fact]
        public void VersionRawSendAndDebugLog()
        {
            string dir = Printer();
            string log = Path.Combine(dir, "sdk.log");
            // Only calls between DebugStart and DebugEnd are logged. The GetApiVersion after
            // DebugEnd must add no line, which the single matching line below proves.
            PrinterApi.DebugStart(log);
            Assert.Equal(211, PrinterApi.GetApiVersion());
            Assert.True(PrinterApi.WriteRawData("S1", new byte[] { 0x41, 0x0A }, 2));
            PrinterApi.DebugEnd();
            PrinterApi.GetApiVersion();

            Assert.Equal(new byte[] { 0x41, 0x0A }, Mono.Received("S1"));
            Assert.Equal("USB010", PrinterApi.GetPrinterPort("S1"));
            Assert.Null(PrinterApi.GetPrinterPort("Nowhere"));
            Assert.Single(File.ReadAllLines(log), l => l.EndsWith("API : GetApiVersion"));
            Assert.False(PrinterApi.WriteRawData("Nowhere", new byte[] { 0x41 }, 1));
        }

        [Fact]
        public void ServiceMonitoringAndPrinterStatus()
        {
            string dir = Printer();
            int port = Mono.FreePort();
            // Puts the service's command port and a timeout into the printer's remote settings
            // file. The server is started on that same port.
            File.WriteAllText("C:/VelnerixDriver/S1/remote_setting.ini", "command=" + port + "\ntimeout=1000\n");
            for (int i = 0; i < 8; i++) Pss.global.printer_list[i] = null;
            new Pss.ServerData().Start(0, port);
            Mono.WaitForPort(port);

            Pss.global.process_flg = true;
            Assert.True(PrinterApi.DisableLM("S1"));
            Assert.False(Pss.global.process_flg);
            Assert.True(PrinterApi.EnableLM("S1"));
            Assert.True(Pss.global.process_flg);

            // The service writes its status codes to the queue; the SDK maps them to its own.
            int status = 0;
            // Worked example: a status file holding hex 0x400010 is returned as 0x01 | 0x02, that
            // is 3. Once the attributes file holds 0x400, the result is 0x8000 alone, and S1 no
            // longer counts as online.
            File.WriteAllText(Path.Combine(dir, "printers/S1/status"), "0x400010");
            Assert.True(PrinterApi.GetPrinterStatus("S1", ref status));
            Assert.Equal(0x01 | 0x02, status);
            File.WriteAllText(Path.Combine(dir, "printers/S1/attributes"), "0x400");
            Assert.True(PrinterApi.GetPrinterStatus("S1", ref status));
            Assert.Equal(0x8000, status);
            Assert.False(PrinterApi.CheckOnline("S1"));
            Assert.False(PrinterApi.CheckOnline("Nowhere"));
            Assert.False(PrinterApi.GetPrinterStatus("Nowhere", ref status));
            Assert.False(PrinterApi.EnableLM("Nowhere"));
        }

        [Fact]
        public void LabelMaintenanceAndUniqueName()
        {
            Printer();
            // SetLabelParameter halves its first value: 100 goes out as 50 after 0x12 0x4C, while
            // 10, 3 and 5 are sent as given. GetLabelParameter returns the values of the 126C
            // reply line as they stand.
            Assert.True(PrinterApi.SetLabelParameter("S1", 100, 10, 3, 5));
            Assert.Equal(new byte[] { 0x12, 0x4C, 50, 10, 3, 5 }, Mono.Received("S1"));
            Assert.True(PrinterApi.GetLabelParameter("S1", out int n1, out int n2, out int n3, out int n4));
            Assert.Equal((0x32, 0x0A, 3, 5), (n1, n2, n3, n4));

            Assert.True(PrinterApi.GetMaintenanceData("S1", out string feed, out string cut, out string temp, out string volt));
            Assert.Equal(("1000", "20", "37", "24.5"), (feed, cut, temp, volt));
            Assert.Equal("ABCDE", UtilityMenu.PrintData.MaintenanceDataLoad("S1").Result.Item6);
            // A printer the spooler does not know gives the failure result.
            Assert.False(PrinterApi.GetLabelParameter("Nowhere", out n1, out n2, out n3, out n4));
            Assert.False(PrinterApi.GetMaintenanceData("Nowhere", out feed, out cut, out temp, out volt));
            Assert.Equal((false, 0), UtilityMenu.SelectData.ReadRawData("Nowhere", new byte[4]).Result);

            Assert.True(PrinterApi.SetUniqueRegisteredName("S1", "SHOP01"));
            // received.bin still holds this test's earlier commands, so only its end is compared.
            // That end is 12 69, the six ASCII bytes of the name, then eight zero bytes.
            Assert.EndsWith("1269" + Hex("SHOP01") + "0000000000000000", BitConverter.ToString(Mono.Received("S1")).Replace("-", ""));
            Assert.True(PrinterApi.GetUniqueRegisteredName("S1", out string name));
            Assert.Equal("SHOP01", name);
            Assert.False(PrinterApi.SetUniqueRegisteredName("Nowhere", "SHOP01"));
        }

        [Fact]
        public void BitmapsAndLogosArePrinted()
        {
            Printer();
            // Worked example: a 16 by 2 black image cut to 8 dots gives two rows of one 0xFF byte
            // each. The two bytes after 0x1B 0x62 read 1 and 2 here, and 2 and 1 for the one-row,
            // 16-dot image below.
            using (var black = new Bitmap(16, 2))
            {
                using (Graphics g = Graphics.FromImage(black)) g.Clear(Color.Black);
                // Cut to 8 dots of paper: one byte a row.
                Assert.True(PrinterApi.PrintBimap("S1", black, 8));
                Assert.Equal(new byte[] { 0x1C, 0x51, 0x02, 0x1B, 0x62, 1, 2, 0, 0xFF, 0xFF, 0x1C, 0x52, 0x02 }, Mono.Received("S1"));
            }
            File.Delete(Path.Combine(Environment.CurrentDirectory, "printers/S1/received.bin"));
            using (var black = new Bitmap(8, 1))
            {
                using (Graphics g = Graphics.FromImage(black)) g.Clear(Color.Black);
                // An 8-dot image at offset 8 on 16 dots of paper gives the row 0x00 0xFF, because
                // the first byte stays blank for the offset.
                Assert.True(PrinterApi.PrintBimapOffset("S1", black, 16, 8));
                Assert.Equal(new byte[] { 0x1C, 0x51, 0x02, 0x1B, 0x62, 2, 1, 0, 0x00, 0xFF, 0x1C, 0x52, 0x02 }, Mono.Received("S1"));

                // A logo registered by the menu in slot 1 is printed from its slot file.
                File.Delete(Path.Combine(Environment.CurrentDirectory, "printers/S1/received.bin"));
                // The image folder is made first so WriteImageToFile has a place for slot 1's
                // file. Slot 2 has no file, so printing its logo fails.
                Directory.CreateDirectory("C:/VelnerixDriver/S1/image");
                JournalManager.ImageData.WriteImageToFile(UtilityMenu.global.IMAGE_01_NAME, black, true, 0, 2);
                Assert.True(PrinterApi.PrintLogoData("S1", 1, 384));
                Assert.Equal(new byte[] { 0x1C, 0x51, 0x02, 0x1B, 0x62, 1, 1, 0, 0xFF, 0x1C, 0x52, 0x02 }, Mono.Received("S1"));
                Assert.False(PrinterApi.PrintLogoData("S1", 2, 384));
            }
        }

        [Fact]
        public void JournalPreviewIsDecodedFromPrintData()
        {
            // Eight raster rows of one black byte, then a feed.
            byte[] data = { 0x1B, 0x62, 0x01, 0x08, 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x1B, 0x4A, 0x08 };
            // The preview is 416 wide, half the 832 dots given, and as tall as the data's raster
            // rows, 8 here. A dot inside the black byte reads dark, while the one at x 100 stays
            // light.
            Bitmap preview = PrinterApi.GetPreviewImage(832, 3200, data, data.Length);
            Assert.Equal(new Size(416, 8), preview.Size);
            Assert.True(preview.GetPixel(1, 1).GetBrightness() < 0.5);
            Assert.True(preview.GetPixel(100, 1).GetBrightness() > 0.5);
            // One raster row gives a preview one row high; data that ends inside a command, none.
            Assert.Equal(new Size(416, 1), PrinterApi.GetPreviewImage(832, 3200, new byte[] { 0x1B, 0x62, 0x01, 0x01, 0x00, 0xFF }, 6).Size);
            Assert.Null(PrinterApi.GetPreviewImage(832, 3200, new byte[] { 0x1B }, 1));
        }

        [Fact]
        public void DriverSettingsAndMacrosInCurrentSettingIni()
        {
            Printer();
            var df = new UpdDriverFormat();
            Assert.True(PrinterApi.GetDriverFormat("S1", ref df));
            Assert.Equal(UtilityMenu.global.Init.Density, df.Density);
            df.Density = 7; df.PaperWidth = 3; df.InitFile = "logo.bin"; df.Threshold = 11;
            Assert.True(PrinterApi.SetDriverFormat("S1", ref df));
            // Macro 2 gets three values, and 0xFF0C must keep both of its bytes. GetMacroData puts
            // them in the first elements of the caller's 16-element array and reports a count of
            // 3.
            Assert.True(PrinterApi.SetMacroData("S1", 2, 3, new[] { 0x0102, 5, 0xFF0C }));

            var back = new UpdDriverFormat();
            Assert.True(PrinterApi.GetDriverFormat("S1", ref back));
            Assert.Equal(df, back);
            int num = 0;
            int[] macro = new int[16];
            Assert.True(PrinterApi.GetMacroData("S1", 2, ref num, ref macro));
            Assert.Equal(new[] { 0x0102, 5, 0xFF0C }, new[] { macro[0], macro[1], macro[2] });
            Assert.Equal(3, num);

            // A macro longer than the caller's array, an unknown macro and an unknown printer fail.
            int[] small = new int[2];
            Assert.False(PrinterApi.GetMacroData("S1", 2, ref num, ref small));
            Assert.False(PrinterApi.GetMacroData("S1", 4, ref num, ref macro));
            Assert.False(PrinterApi.GetDriverFormat("Nowhere", ref back));
        }
    }
}
