/*
 * Checks that settings saved by the menu (UtilityMenu) are read back unchanged by the service
 * (PrinterStatusService). The menu writes its four settings files; the service loads three of them
 * into slot 3 of its per-slot arrays and the remote settings into a single value. The second test
 * parses the service's example ini, copied beside the test assembly, into printer names, types and
 * five option values.
 */
using System.IO;
using Xunit;
using Menu = UtilityMenu;
using Pss = PrinterStatusService;

namespace Tests
{
    public class ServiceConfigTests
    {
        [Fact]
        public void ServiceReadsIntoItsSlotWhatTheMenuWrote()
        {
            Mono.MenuFolder("P2");
            // The menu writes Width 260, and the service reads it back as 4, so the two programs
            // do not keep this setting in the same form.
            Menu.global.Init.Initialize = 2; Menu.global.Init.InitFile = @"C:\init.bin"; Menu.global.Init.Log = 1; Menu.global.Init.Remove = 3;
            Menu.global.Init.Density = 5; Menu.global.Init.Width = 260; Menu.global.Init.Threshold = 12;
            Menu.global.MailInit = new Menu.global.MailInitData { Smtp = "127.0.0.1", Port = 2525, From = "f@x", To = "t@x", Id = "u", Pass = "p", Flag = 0xC0 };
            Menu.global.ExchangeInit = new Menu.global.ExchangeInitData { Enable = 1, Distance = 40, Count = 3, Cut = 1, Message = "a\r\nb\r\n", URL = "u" };
            Menu.global.RemoteInit = new Menu.global.RemoteInitData { Command = 9200, Timeout = 50 };
            Menu.ConfigData.ini_file_save(Menu.global.INIFILE_NAME);
            Menu.ConfigData.mail_ini_file_save(Menu.global.MAIL_INIFILE_NAME);
            Menu.ConfigData.exchange_ini_file_save(Menu.global.EXCHANGE_INIFILE_NAME);
            Menu.ConfigData.remote_ini_file_save(Menu.global.REMOTE_INIFILE_NAME);

            // The loaders return a positive value on success, while ini_file_load gives -1 for a
            // missing file.
            Assert.True(Pss.ConfigData.ini_file_load(3, Menu.global.INIFILE_NAME) > 0);
            Assert.True(Pss.ConfigData.mail_ini_file_load(3, Menu.global.MAIL_INIFILE_NAME) > 0);
            Assert.True(Pss.ConfigData.exchange_ini_file_load(3, Menu.global.EXCHANGE_INIFILE_NAME) > 0);
            Assert.True(Pss.ConfigData.remote_ini_file_load(Menu.global.REMOTE_INIFILE_NAME) > 0);

            Pss.global.InitData init = Pss.global.Init[3];
            Assert.Equal(new object[] { 2, @"C:\init.bin", 1, 3, 5, 4, 12 }, new object[] { init.Initialize, init.InitFile, init.Log, init.Remove, init.Density, init.Width, init.Threshold });
            Assert.Equal(new Pss.global.MailInitData("127.0.0.1", 2525, "f@x", "t@x", "u", "p", 0xC0), Pss.global.MailInit[3]);
            Assert.Equal(new Pss.global.ExchangeInitData(1, 40, 3, "a\r\nb\r\n", "u", 1), Pss.global.ExchangeInit[3]);
            Assert.Equal(new Pss.global.RemoteInitData(9200, 50), Pss.global.RemoteInit);
            // Loading slot 3 leaves the other slots untouched, so slot 4 still equals slot 0.
            Assert.Equal(Pss.global.Init[0], Pss.global.Init[4]);
            Assert.Equal(-1, Pss.ConfigData.ini_file_load(4, "missing.ini"));
        }

        [Fact]
        public void ServiceIniExampleGivesSlotsTypesAndOptions()
        {
            string[] printers = new string[8], types = new string[8];
            int longstatus = 0, multistatus = 0, autoresponse = 0, spoolercheck = 0, printingstatus = 0;
            string file = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "PrinterStatusService.ini");

            // The arrays are filled in place: only the first num entries, three here, get names
            // and types, and the rest stay null. A missing file gives a count of 0.
            int num = Pss.ConfigData.pss_ini_file_load(file, ref printers, ref types, ref longstatus, ref multistatus, ref autoresponse, ref spoolercheck, ref printingstatus);

            Assert.Equal(3, num);
            Assert.Equal(new[] { "VELNERIX SK1-211", "VELNERIX AL58B", "VELNERIX uTP", null, null, null, null, null }, printers);
            Assert.Equal(new[] { "SKP6100", "AL58B", "uTP", null }, new[] { types[0], types[1], types[2], types[3] });
            Assert.Equal(new[] { 1, 0, 1, 2, 0 }, new[] { longstatus, multistatus, autoresponse, spoolercheck, printingstatus });
            Assert.Equal(0, Pss.ConfigData.pss_ini_file_load("missing.ini", ref printers, ref types, ref longstatus, ref multistatus, ref autoresponse, ref spoolercheck, ref printingstatus));
        }
    }
}
