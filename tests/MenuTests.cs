using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UtilityMenu;
using Xunit;

namespace Tests
{
    public class MenuTests : IClassFixture<MenuFixture>
    {
        private readonly MenuFixture m;

        public MenuTests(MenuFixture m)
        {
            this.m = m;
            // xUnit builds a new test class for each test while the fixture is shared, so each
            // test first restores the working folder, printer name and paths that other tests
            // change.
            m.Enter();
        }

        [Fact]
        public void TopTabShowsWhatThePrinterReportsAtLoad()
        {
            Assert.Equal(10, global.PrinterType);
            Assert.Equal("M1", m.Text("label_printer_name"));
            Assert.Equal("V1.02", m.Text("label_version"));
            Assert.Equal(new[] { "1000", "20", "37", "24.5", "5", "7", "3" },
                new[] { "textBox_total_feed", "textBox_total_cut", "textBox_temp", "textBox_volt", "textBox_power", "textBox_ticketing", "textBox_retract" }.Select(m.Text));
            Assert.Equal("SHOP01", m.Text("textBox_unique"));
            Assert.Equal("B0012", m.Text("textBox_board"));
            Assert.Equal("MYBLE", m.Text("textBox_ble_name"));
        }

        [Fact]
        public void StatusTabShowsInformationAndLiveStatus()
        {
            // The mark is taken before the tab opens, so the bytes sent on entering it are
            // included.
            int mark = m.Mark();
            m.Select(1);
            Assert.Equal("USB001", m.Text("textBox_port_name"));
            Assert.Equal("V1.02", m.Text("textBox_rom_version"));
            Assert.Equal("2.0123", m.Text("textBox_driver_version"));
            // The printer reports a head temperature error to the real-time status query.
            Mono.WaitFor(() => m.Text("label_status") == "STATUS : TEMPERATURE ERROR");
            Assert.Equal("STATUS : TEMPERATURE ERROR", m.Text("label_status"));
            m.Select(0);
            string sent = m.Since(mark);
            // Real-time status is switched on with the tab, read, and switched off on leaving it.
            Assert.StartsWith("1D61FF", sent);
            // The status query must come before the last 1D6100 sent, so the switch-off on leaving
            // follows the polling.
            Assert.True(sent.IndexOf("100414") < sent.LastIndexOf("1D6100"));
        }

        [Fact]
        public void SettingTabsLoadSaveRestartRetractAndFactory()
        {
            m.Select(2);
            // Index 3 comes from the Density = 3 that the fixture saved.
            Assert.Equal(3, m.Ui(() => m.Get<ComboBox>("comboBox_density").SelectedIndex));
            m.Ui(() => m.Get<ComboBox>("comboBox_density").SelectedIndex = 5);
            string started = m.Started();
            // Applying writes the new index to current_setting.ini and starts PssRestart, whose
            // script appends to started.log asynchronously; hence the wait.
            m.Click("button_setting_apply_Click");
            Assert.Contains("density=5\n", m.Setting("current_setting.ini"));
            Mono.WaitFor(() => m.Started().Length > started.Length);
            // PssRestart is started without arguments, so the script's empty $@ leaves a trailing
            // space.
            Assert.EndsWith("PssRestart \n", m.Started());

            m.Select(3);
            m.Ui(() => m.Get<TextBox>("textBox_timeout").Text = "");
            // This is posted rather than clicked because the handler blocks in the message box
            // that Message reads and closes; an empty timeout is refused with the limit message.
            m.Post("button_setting_apply_Click");
            Assert.Equal("Error: " + global.MESSAGE_LIMIT_STRING, m.Message());
            m.Ui(() => { m.Get<TextBox>("textBox_timeout").Text = "30"; m.Get<ComboBox>("comboBox_mode").SelectedIndex = 1; });
            m.Click("button_setting_apply_Click");
            Assert.Contains("timeout=30\n", m.Setting("current_setting.ini"));
            int mark = m.Mark();
            m.Click("button_retract_Click");
            Assert.Equal("1252", m.Since(mark));

            // Factory reset copies the initialize file's values into current_setting.ini, and
            // reopening tab 2 shows density 6 from it.
            File.WriteAllText(global.INITIALIZE_INIFILE_NAME, "initialize=0\npaper=1\ndensity=6\n");
            m.Click("button_factory_Click");
            Assert.Contains("paper=1\n", m.Setting("current_setting.ini"));
            Assert.Contains("density=6\n", m.Setting("current_setting.ini"));
            m.Select(2);
            Assert.Equal(6, m.Ui(() => m.Get<ComboBox>("comboBox_density").SelectedIndex));
        }

        [Fact]
        public void NetworkTabLoadsAndSavesRemoteAndMail()
        {
            // The file is written before the tab opens, so the tab loads command 9100 from it.
            File.WriteAllText(global.REMOTE_INIFILE_NAME, "command=9100\ntimeout=500\n");
            m.Select(4);
            Assert.Equal("9100", m.Text("textBox_remote_command"));
            m.Ui(() =>
            {
                m.Get<TextBox>("textBox_remote_command").Text = "9200";
                m.Get<TextBox>("textBox_mail_smtp").Text = "mail.example.test";
                m.Get<CheckBox>("checkBox_paper_out").Checked = true;
            });
            m.Click("button_remote_apply_Click");
            m.Click("button_mail_apply_Click");
            Assert.Contains("command=9200\n", m.Setting("remote_setting.ini"));
            Assert.Contains("smtp=mail.example.test\n", m.Setting("mail_setting.ini"));
            // The paper-out box turns on the mail flag, which is saved as flag=1.
            Assert.Contains("flag=1\n", m.Setting("mail_setting.ini"));
        }

        [Fact]
        public void MacroTabEditsAndSavesTheMacro()
        {
            m.Select(5);
            ListBox left = m.Get<ListBox>("MacroLeft"), right = m.Get<ListBox>("MacroRight");
            // The right list offers every command in CmdList. As the list asserted below shows,
            // index 2 adds FEED, 0 adds CUT and 12 adds SEARCH with a hex parameter.
            Assert.Equal(global.CmdList.Length, m.Ui(() => right.Items.Count));
            m.Ui(() => { right.SelectedIndex = 2; m.Get<TextBox>("textBox_macro_param").Text = "3"; });
            m.Click("button_macro_add_Click");
            m.Ui(() => right.SelectedIndex = 0);
            m.Click("button_macro_add_Click");
            m.Ui(() => right.SelectedIndex = 12);
            // Selecting SEARCH resets the parameter box to 0.
            Assert.Equal("0", m.Text("textBox_macro_param"));
            m.Ui(() => m.Get<TextBox>("textBox_macro_param").Text = "FF");
            m.Click("button_macro_add_Click");
            Assert.Equal(new[] { "FEED,3", "CUT", "SEARCH(FF)" }, m.Ui(() => left.Items.Cast<string>().ToArray()));
            // An eleven-digit parameter is over the limit and is refused with a message, adding
            // nothing to the list.
            m.Ui(() => { right.SelectedIndex = 2; m.Get<TextBox>("textBox_macro_param").Text = "99999999999"; });
            m.Post("button_macro_add_Click");
            Assert.Equal("Error: " + global.MESSAGE_LIMIT_STRING, m.Message());

            // Change a parameter; a command without one is left as it is.
            m.Ui(() => { left.SelectedIndex = 0; m.Get<TextBox>("textBox_macro_param").Text = "4"; });
            // Trace: changing row 0 gives FEED,4; changing CUT does nothing; up moves CUT to the
            // top; deleting row 2 drops SEARCH(FF); down on row 0 gives FEED,4 then CUT.
            m.Click("button_macro_chg_Click");
            m.Ui(() => left.SelectedIndex = 1);
            m.Click("button_macro_chg_Click");
            m.Click("button_macro_up_Click");
            m.Ui(() => left.SelectedIndex = 2);
            m.Click("button_macro_del_Click");
            m.Ui(() => left.SelectedIndex = 0);
            m.Click("button_macro_down_Click");
            Assert.Equal(new[] { "FEED,4", "CUT" }, m.Ui(() => left.Items.Cast<string>().ToArray()));

            m.Click("button_macro_apply_Click");
            // The saved macro begins with its entry count, 2, followed by one value per entry.
            Assert.Contains("docstartmacro=2,1026,0\n", m.Setting("current_setting.ini"));
        }

        [Fact]
        public void LabelTabReadsLoadsSavesAndApplies()
        {
            m.Select(6);
            // These are the values the tab shows on opening.
            Assert.Equal(new[] { "100", "10", "3", "5" }, new[] { "textBox_n1", "textBox_n2", "textBox_n3", "textBox_n4" }.Select(m.Text));

            string saved = Path.Combine(m.Dir, "saved.lbl");
            m.Post("button_setting_write_Click");
            m.ChooseFile(saved);
            // The file holds the first value halved: 100 shown is saved as 50, while the others
            // are saved as shown.
            Assert.Equal(new byte[] { 50, 10, 3, 5 }, File.ReadAllBytes(saved));

            string other = Path.Combine(m.Dir, "other.lbl");
            File.WriteAllBytes(other, new byte[] { 60, 2, 1, 0 });
            m.Post("button_setting_read_Click");
            m.ChooseFile(other);
            // Loading 60 from a file shows 120, by the same halving in reverse.
            Assert.Equal("120", m.Text("textBox_n1"));

            int mark = m.Mark();
            m.Click("button_label_apply_Click");
            // Apply sends the loaded bytes 3C 02 01 00, that is 60, 2, 1 and 0, between 124C and
            // 1B40.
            Assert.Equal("124C" + "3C020100" + "1B40", m.Since(mark));

            // A gap over its limit, or an empty length, gives its message and sends nothing.
            m.Ui(() => m.Get<TextBox>("textBox_n2").Text = "30");
            // The mark is taken once, so the final check covers both refused applies.
            mark = m.Mark();
            m.Post("button_label_apply_Click");
            Assert.Equal("Error: " + global.MESSAGE_GAPERR_STRING, m.Message());
            m.Ui(() => m.Get<TextBox>("textBox_n1").Text = "");
            m.Post("button_label_apply_Click");
            Assert.Equal("Error: " + global.MESSAGE_LABELERR_STRING, m.Message());
            Assert.Equal("", m.Since(mark));
        }

        [Fact]
        public void ImageTabRegistersAndDeletesSlots()
        {
            string png = Path.Combine(m.Dir, "logo.png");
            using (var logo = new Bitmap(16, 4))
            {
                // The result is a 16 by 4 image whose left half is black and right half white.
                using (Graphics g = Graphics.FromImage(logo)) { g.Clear(Color.White); g.FillRectangle(Brushes.Black, 0, 0, 8, 4); }
                logo.Save(png);
            }
            m.Select(7);
            // Clicking the slot 2 picture selects the slot that update and delete act on.
            m.Click("pictureBox_image2_Click");
            m.Post("button_image_referring_Click");
            m.ChooseFile(png);
            Assert.Equal(png, m.Text("textBox_image_name"));
            int mark = m.Mark();
            m.Click("button_image_update_Click");

            Assert.True(File.Exists(global.THUMBNAIL_02_NAME));
            int w = 0, h = 0, type = 0, pattern = 0;
            Assert.True(JournalManager.ImageData.ReadImageInfo(global.IMAGE_02_NAME, ref w, ref h, ref type, ref pattern));
            // The 16-pixel-wide image is recorded with width 2 and height 4.
            Assert.Equal((2, 4), (w, h));
            // After slot 02, the sent bytes carry that width and height as two-byte little-endian
            // values.
            Assert.StartsWith("124702" + "02000400", m.Since(mark));

            // The slot is shown again when the tab is opened.
            m.Select(0);
            m.Select(7);
            // Reopening the tab reloads the slot picture from its thumbnail file.
            Assert.Equal(global.THUMBNAIL_02_NAME, m.Ui(() => m.Get<PictureBox>("pictureBox_image2").ImageLocation));
            m.Click("pictureBox_image2_Click");
            m.Click("button_image_del_Click");
            Assert.False(File.Exists(global.IMAGE_02_NAME));
            Assert.False(File.Exists(global.THUMBNAIL_02_NAME));

            // A palette image of a few colours is halftoned into the slot.
            string gif = Path.Combine(m.Dir, "logo.gif");
            using (var logo = new Bitmap(16, 4))
            {
                using (Graphics g = Graphics.FromImage(logo)) { g.Clear(Color.White); g.FillRectangle(Brushes.Red, 0, 0, 8, 4); g.FillRectangle(Brushes.Black, 8, 0, 4, 4); }
                logo.Save(gif, System.Drawing.Imaging.ImageFormat.Gif);
            }
            m.Click("pictureBox_image3_Click");
            // The path is typed straight into the box instead of through the file dialog.
            m.Ui(() => m.Get<TextBox>("textBox_image_name").Text = gif);
            m.Click("button_image_update_Click");
            Assert.True(File.Exists(global.IMAGE_03_NAME));
            m.Click("button_image_del_Click");
        }

        [Fact]
        public void ExchangeTabLoadsSavesAndSendsTheNotice()
        {
            m.Select(8);
            m.Ui(() =>
            {
                m.Get<ComboBox>("comboBox_exchange_enable").SelectedIndex = 1;
                m.Get<TextBox>("textBox_exchange_distance").Text = "40";
                m.Get<TextBox>("textBox_exchange_count").Text = "3";
                m.Get<TextBox>("textBox_exchange_message").Text = "Paper low\r\nBuy here\r\n";
            });
            int mark = m.Mark();
            m.Click("button_exchange_write_Click");
            // Distance 40 appears as 28 hex and count 3 as 03 in what is sent.
            Assert.Equal("1B633801" + "28" + "1D434E01" + "03", m.Since(mark));
            string saved = m.Setting("exchange_setting.ini");
            // Each CRLF-ended line of the message is saved as its own message= key.
            Assert.Contains("enable=1\ndistance=40\ncount=3\nmessage=Paper low\nmessage=Buy here\nurl=", saved);

            // Loading and saving again keeps the message as it is.
            m.Select(0);
            m.Select(8);
            m.Click("button_exchange_write_Click");
            // The whole file is compared, so any key that changes on reload fails the test.
            Assert.Equal(saved, m.Setting("exchange_setting.ini"));

            // An empty distance is out of range and is not saved.
            m.Ui(() => m.Get<TextBox>("textBox_exchange_distance").Text = "");
            m.Post("button_exchange_write_Click");
            Assert.Equal("Error: " + global.MESSAGE_LIMIT_STRING, m.Message());
            Assert.Equal(saved, m.Setting("exchange_setting.ini"));
        }

        [Fact]
        public void InputBoxesTakeOnlyTheirCharacters()
        {
            // Calls a key-press handler directly with a fresh event and reports Handled, which the
            // handler sets to refuse the character.
            bool Refused(string handler, string box, char c) => m.Ui(() =>
            {
                var e = new KeyPressEventArgs(c);
                typeof(Form1).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m.Form, new object[] { m.Get<TextBox>(box), e });
                return e.Handled;
            });
            Assert.False(Refused("textBox_KeyPress", "textBox_n1", '7'));
            // Backspace passes so that digits can be erased.
            Assert.False(Refused("textBox_KeyPress", "textBox_n1", '\b'));
            Assert.True(Refused("textBox_KeyPress", "textBox_n1", 'A'));
            m.Select(5);
            m.Ui(() => m.Get<ListBox>("MacroRight").SelectedIndex = 2);
            // With FEED selected the parameter box takes digits only; with SEARCH at index 12 it
            // also takes hex letters.
            Assert.True(Refused("textBox_KeyPress", "textBox_macro_param", 'F'));
            m.Ui(() => m.Get<ListBox>("MacroRight").SelectedIndex = 12);
            Assert.False(Refused("textBox_KeyPress", "textBox_macro_param", 'F'));
            Assert.False(Refused("textBox_KeyPress_alphanum", "textBox_unique_name", 'Z'));
            // The alphanumeric handler refuses punctuation such as a hyphen.
            Assert.True(Refused("textBox_KeyPress_alphanum", "textBox_unique_name", '-'));
        }

        [Fact]
        public void ToolsTabPrintsSendsSavesNamesAndStartsPrograms()
        {
            m.Select(9);
            // Reprint sends this temporary file as it is.
            File.WriteAllBytes(global.PRINT_TEMP_NAME, new byte[] { 0x52, 0x0A });
            string file = Path.Combine(m.Dir, "job.prn");
            File.WriteAllBytes(file, new byte[] { 0x46, 0x0A });
            int mark = m.Mark();
            m.Click("button_reprint_Click");
            m.Post("button_file_referring_Click");
            m.ChooseFile(file);
            m.Click("button_file_send_Click");
            m.Click("button_reset_Click");
            m.Click("button_memsw_print_Click");
            // Trace in click order: 520A comes from the temporary file, 460A from the chosen file,
            // 11 from reset and 1D2842 from the memory switch print.
            Assert.Equal("520A" + "460A" + "11" + "1D2842", m.Since(mark));
            mark = m.Mark();
            m.Click("button_test_print_Click");
            Assert.StartsWith("202122", m.Since(mark));
            Assert.EndsWith("0A0A1B69", m.Since(mark));

            m.Ui(() => { m.Get<TextBox>("textBox_unique_name").Text = "NEW01"; m.Get<TextBox>("textBox_ble_name").Text = "BLE2"; });
            mark = m.Mark();
            // Writing the unique name makes the menu query it again with 1249, which is awaited
            // before the BLE save so that both land in one capture.
            m.Click("button2_Click");
            Mono.WaitFor(() => m.Since(mark).Contains("1249"));
            m.Click("button_ble_save_Click");
            string sent = m.Since(mark);
            // The new name's five bytes are padded with zeros to a fixed field.
            Assert.StartsWith("1269" + "4E45573031" + "000000000000000000", sent);
            // The BLE save sends back the value read at load, 31323334, and the new name, each
            // ending in a zero byte.
            Assert.Contains("1274" + "0130" + "02" + "3132333400" + "03" + "424C453200", sent);
            Assert.Equal("SHOP01", m.Text("textBox_unique"));
            // A name longer than the command holds is out of range.
            m.Ui(() => m.Get<TextBox>("textBox_unique_name").Text = "ABCDEFGHIJKLMN");
            m.Post("button2_Click");
            Assert.Equal("Error: " + global.MESSAGE_LIMIT_STRING, m.Message());

            foreach (string button in new[] { "button_memory_sw_Click", "button_journal_Click", "button_fonteditor_Click", "button_service_Click", "button_wifi_Click", "button_ether_Click" })
            {
                // Each button starts its tool script, which appends the tool's name and arguments
                // to started.log.
                m.Click(button);
            }
            Mono.WaitFor(() => m.Started().Contains("LanSetting"));
            string started = m.Started();
            // Every tool gets the printer name except PrinterStatusMenu, which is started with
            // none.
            foreach (string program in new[] { "MemorySwSettingSK5 M1", "JournalManager M1", "FontEditor M1", "PrinterStatusMenu \n", "WlanSetting M1", "LanSetting M1" })
            {
                Assert.Contains(program, started);
            }

            // Sending with no file chosen gives its message.
            m.Ui(() => m.Get<TextBox>("textBox_file_name").Text = "");
            m.Post("button_file_send_Click");
            Assert.Equal("Error: " + global.MESSAGE_NONSELECT_FILE_STRING, m.Message());
        }
    }
}

namespace Tests
{
    /// <summary>
    /// Runs the menu against an offline printer and a status service on a free local port. It
    /// checks that opening the menu clears the service's monitoring flag and closing it sets the
    /// flag again.
    /// </summary>
    public class MenuOpenCloseTests
    {
        [Fact]
        public void MenuSwitchesMonitoringOffWhileOpenAndOnAtClose()
        {
            // An offline printer: the menu reads nothing from it at load.
            Mono.MenuFolder("M2");
            File.WriteAllText(Path.Combine(Mono.Printer("M2", "USB002"), "attributes"), "0x400");
            // Listening on port 0 takes a free port, which is released again for the service to
            // use.
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            global.RemoteInit = new global.RemoteInitData { Command = port, Timeout = 1000 };
            ConfigData.remote_ini_file_save(global.REMOTE_INIFILE_NAME);
            // The global is zeroed so the port can reach the menu only through the saved file.
            global.RemoteInit.Command = 0;
            // The service's eight printer entries are cleared so that it starts with no printers
            // from earlier tests.
            for (int i = 0; i < 8; i++) PrinterStatusService.global.printer_list[i] = null;
            new PrinterStatusService.ServerData().Start(0, port);
            Mono.WaitForPort(port);
            // The flag is set by hand so the wait below can see the menu clear it.
            PrinterStatusService.global.process_flg = true;

            Form1 form = null;
            var ui = new Thread(() => { form = new Form1(); Application.Run(form); });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Mono.WaitFor(() => !PrinterStatusService.global.process_flg);
            Assert.False(PrinterStatusService.global.process_flg);

            Mono.WaitFor(() => form != null && form.IsHandleCreated);
            // The form is closed through Invoke because it lives on its own UI thread.
            form.Invoke((System.Action)form.Close);
            Mono.WaitFor(() => PrinterStatusService.global.process_flg);
            Assert.True(PrinterStatusService.global.process_flg);
            ui.Join(10000);
        }
    }
}
