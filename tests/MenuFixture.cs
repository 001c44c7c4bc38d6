using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using UtilityMenu;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The menu as Program.Main runs it, UtilityMenu "M1", on its own UI thread under Xvfb, with a
    /// stand-in printer M1 and settings files made here. The programs the menu starts are scripts
    /// that write their name and arguments to started.log.
    /// </summary>
    public sealed class MenuFixture : IDisposable
    {
        public readonly string Dir;
        public Form1 Form;
        private readonly Thread ui;

        private static string Hex(string text) => BitConverter.ToString(Encoding.ASCII.GetBytes(text)).Replace("-", "");

        public MenuFixture()
        {
            Dir = Mono.MenuFolder("M1");
            Directory.CreateDirectory(Path.Combine(Dir, "C:/VelnerixDriver/M1/image"));
            Mono.Printer("M1", "USB001",
                "1D4943 5F" + Hex("VLX-SK5-21") + "00",
                "1D4941 5F56312E303200",
                "124E 1002E80300001400000025F50700000005000000030000000000",
                "1249 FF06" + Hex("SHOP01"),
                "1242 " + Hex("B0012"),
                "1254 0130" + "02" + Hex("1234") + "03" + Hex("MYBLE") + "00",
                "126C 1002320A03051003",
                "100414 100F00000100");
            foreach (string tool in new[] { "PssRestart", "MemorySwSettingSK5", "JournalManager", "FontEditor", "PrinterStatusMenu", "WlanSetting", "LanSetting" })
            {
                string file = Path.Combine(Dir, "C:/VelnerixDriver/" + tool + ".exe");
                File.WriteAllText(file, "#!/bin/sh\necho \"" + tool + " $@\" >> \"" + Dir + "/started.log\"\n");
                Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
            }
            global.Init = new global.InitData { Density = 3, Width = 2, Autores = 1, Reduction = 100, InitFile = "", PresenterTimeout = 4, Threshold = 4 };
            global.DocStart.num = global.DocEnd.num = global.JobStart.num = global.JobEnd.num = 0;
            global.RemoteInit = new global.RemoteInitData { Command = 0, Timeout = 10 };
            global.MailInit = new global.MailInitData { Smtp = "", Port = 25, From = "", To = "", Id = "", Pass = "" };
            ConfigData.ini_file_save(global.INIFILE_NAME);
            ConfigData.remote_ini_file_save(global.REMOTE_INIFILE_NAME);
            ConfigData.mail_ini_file_save(global.MAIL_INIFILE_NAME);
            ConfigData.exchange_ini_file_save(global.EXCHANGE_INIFILE_NAME);

            var loaded = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                Form = new Form1();
                Form.Shown += (s, e) => loaded.Set();
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            loaded.WaitOne(60000);
            Mono.WaitFor(() => Get<TextBox>("textBox_ble_name").Text != "", 60000);
        }

        /// <summary>Back to the menu's working folder and paths, which other tests change.</summary>
        public void Enter()
        {
            Environment.CurrentDirectory = Dir;
            Form1.prn_name = "M1";
            global.Initialize();
        }

        public T Get<T>(string field) => (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        public TResult Ui<TResult>(Func<TResult> f) => (TResult)Form.Invoke(f);

        public void Ui(Action a) => Form.Invoke(a);

        public string Text(string field) => Ui(() => Get<Control>(field).Text);

        public void Select(int tab) => Ui(() => Get<TabControl>("tabControl1").SelectedIndex = tab);

        private object[] Args => new object[] { Form, EventArgs.Empty };

        private MethodInfo Handler(string name) => typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>Runs a control's handler on the UI thread and waits for it.</summary>
        public void Click(string handler) => Ui(() => Handler(handler).Invoke(Form, Args));

        /// <summary>Starts a handler that opens a dialog or a message, without waiting for it.</summary>
        public void Post(string handler) => Form.BeginInvoke((Action)(() => Handler(handler).Invoke(Form, Args)));

        private Form Open(string type)
        {
            Form found = null;
            Mono.WaitFor(() => (found = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == type))) != null);
            return found;
        }

        /// <summary>The message box the menu shows: its caption and text; it is closed.</summary>
        public string Message()
        {
            Form box = Open("MessageBoxForm");
            Assert.NotNull(box);
            string text = Ui(() => box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
            Ui(() => box.Close());
            return text;
        }

        /// <summary>Answers the file dialog the menu shows with a file, as a person types it.</summary>
        public void ChooseFile(string file)
        {
            Assert.NotNull(Open("DialogForm"));
            Thread.Sleep(500);
            Process.Start("xdotool", "type --delay 10 \"" + file + "\"").WaitForExit();
            Process.Start("xdotool", "key Return").WaitForExit();
            Mono.WaitFor(() => Ui(() => Application.OpenForms.Count == 1));
        }

        public int Mark() => Mono.Received("M1").Length;

        /// <summary>What the printer took since the mark, as hex.</summary>
        public string Since(int mark) => BitConverter.ToString(Mono.Received("M1").Skip(mark).ToArray()).Replace("-", "");

        public string Started()
        {
            string log = Path.Combine(Dir, "started.log");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        public string Setting(string file) => File.ReadAllText(Path.Combine(Dir, "C:/VelnerixDriver/M1", file));

        public void Dispose()
        {
            try
            {
                Ui(() => Form.Close());
            }
            catch
            {
            }
            ui.Join(10000);
        }
    }
}
