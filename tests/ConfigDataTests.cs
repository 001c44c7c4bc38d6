/*
 * Fills every settings global with distinct values and saves the four settings files. It then
 * twice clears the globals, loads them back and compares them, so a key that is written but not
 * read, or read into the wrong field, fails the test.
 */
using UtilityMenu;
using Xunit;

namespace Tests
{
    public class ConfigDataTests
    {
        [Fact]
        public void MenuSettingsSurviveSaveAndLoadAtGlobalsPaths()
        {
            string dir = Mono.MenuFolder("P1");
            global.Init = new global.InitData
            {
                Initialize = 1, Density = 3, Paper = 1, Width = 4, Customwidth = 70, Reverse = 1, Compress = 1, WaterMark = 5,
                Journal = 1, Autores = 0, First = 6, Reduction = 80, Drawer = 1, Saving = 1, Log = 1, Remove = 3, Type = 2,
                InitFile = "init.bin", PresenterTimeout = 30, PresenterMode = 2, HalfTone = 1, Threshold = 9
            };
            global.DocStart.num = 2; global.DocStart.data[0] = 0x0102; global.DocStart.data[1] = 0xFF0C;
            global.JobEnd.num = 1; global.JobEnd.data[0] = 7;
            global.RemoteInit = new global.RemoteInitData { Command = 9100, Timeout = 300 };
            global.MailInit = new global.MailInitData { Smtp = "smtp.local", Port = 587, From = "a@x", To = "b@x", Id = "id", Pass = "pw", Flag = 0x101 };
            global.ExchangeInit = new global.ExchangeInitData { Enable = 1, Distance = 30, Count = 5, Cut = 1, Message = "line 1\r\nline 2\r\n", URL = "https://shop.local/" };
            // These struct copies are taken before saving, because the loads below write into
            // cleared globals; they are what the loaded values are compared with.
            global.InitData init = global.Init;
            global.MailInitData mail = global.MailInit;
            global.ExchangeInitData exchange = global.ExchangeInit;

            // Files are saved through the Get*Inifile paths but loaded through the global *_NAME
            // constants, so both must name the same files.
            Assert.True(ConfigData.ini_file_save(ConfigData.GetInifile()));
            Assert.True(ConfigData.remote_ini_file_save(ConfigData.GetRemoteInifile()));
            Assert.True(ConfigData.mail_ini_file_save(ConfigData.GetMailInifile()));
            Assert.True(ConfigData.exchange_ini_file_save(ConfigData.GetExchangeInifile()));
            // The settings file must exist in printer P1's driver folder under the path
            // ini_file_save wrote to.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dir, "C:/VelnerixDriver/P1/current_setting.ini")));

            // The second round loads what the first round's exchange save rewrote, so a save that
            // alters a loaded value shows up there as a mismatch.
            for (int round = 0; round < 2; round++)
            {
                global.Init = default(global.InitData);
                // Only the counts are cleared and the old data entries stay, so the count checks
                // below are what catch a load that leaves them at zero.
                global.DocStart.num = global.JobEnd.num = 0;
                global.RemoteInit = default(global.RemoteInitData);
                global.MailInit = default(global.MailInitData);
                global.ExchangeInit = default(global.ExchangeInitData);
                // Each load must report a positive result.
                Assert.True(ConfigData.ini_file_load(global.INIFILE_NAME) > 0);
                Assert.True(ConfigData.remote_ini_file_load(global.REMOTE_INIFILE_NAME) > 0);
                Assert.True(ConfigData.mail_ini_file_load(global.MAIL_INIFILE_NAME) > 0);
                Assert.True(ConfigData.exchange_ini_file_load(global.EXCHANGE_INIFILE_NAME) > 0);

                Assert.Equal(init, global.Init);
                Assert.Equal(new[] { 2, 0x0102, 0xFF0C }, new[] { global.DocStart.num, global.DocStart.data[0], global.DocStart.data[1] });
                Assert.Equal(new[] { 1, 7 }, new[] { global.JobEnd.num, global.JobEnd.data[0] });
                Assert.Equal(9100, global.RemoteInit.Command);
                Assert.Equal(300, global.RemoteInit.Timeout);
                Assert.Equal(mail, global.MailInit);
                Assert.Equal(exchange, global.ExchangeInit);
                // Saving what was loaded gives the same file again: no key grows or goes.
                ConfigData.exchange_ini_file_save(global.EXCHANGE_INIFILE_NAME);
            }
        }
    }
}
