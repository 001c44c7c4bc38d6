/*
 * Runs parts of the printer status service (PrinterStatusService) inside the test process. It
 * covers the command server as the menu uses it, turning firmware files into hex text, per-day
 * logs and their pruning, network and serial reads, the memory switch load, and the status poll
 * that updates the queue and sends mail. The service keeps static per-slot arrays, which Slot
 * fills for one index that the service calls then use. xUnit builds one SmtpServer for the class
 * and passes it to the constructor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using Pss = PrinterStatusService;

namespace Tests
{
    /// <summary>
    /// An SMTP server with STARTTLS on a free port of 127.0.0.1 (smtp_server.py), printing what it
    /// receives. While it runs, its self-signed certificate is in Mono's trusted roots of the
    /// tests' user (the folder that Mono's TLS reads, named by the certificate's hash).
    /// </summary>
    public sealed class SmtpServer : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Output lines arrive on another thread, so both the handler and Received take this lock.
        /// </summary>
        private readonly StringBuilder output = new StringBuilder();
        private readonly string trusted;
        public readonly int Port = Mono.FreePort();

        /// <summary>
        /// Runs openssl and returns its trimmed standard output. The output is read to the end
        /// before waiting, so a full pipe cannot stall the child.
        /// </summary>
        private static string OpenSsl(string args)
        {
            var p = Process.Start(new ProcessStartInfo("openssl", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text.Trim();
        }

        public SmtpServer()
        {
            string dir = Mono.Folder(), crt = Path.Combine(dir, "cert.pem"), key = Path.Combine(dir, "key.pem");
            // A subject of its own gives the certificate a hash, and so a file name, that no other trusted
            // certificate has.
            OpenSsl("req -x509 -newkey rsa:2048 -nodes -days 1 -subj /O=" + Path.GetFileName(dir) + "/CN=127.0.0.1 -addext subjectAltName=IP:127.0.0.1 -keyout " + key + " -out " + crt);
            string roots = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono/new-certs/Trust");
            Directory.CreateDirectory(roots);
            trusted = Path.Combine(roots, OpenSsl("x509 -hash -noout -in " + crt) + ".0");
            // File.Copy throws if a file of that name already exists, which the subject of its own
            // avoids.
            File.Copy(crt, trusted);

            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "smtp_server.py");
            // With -u, python3 leaves its output unbuffered, so each printed line reaches
            // OutputDataReceived at once. The script takes the port, the certificate and the key.
            var info = new ProcessStartInfo("python3", "-u -W ignore \"" + script + "\" " + Port + " " + crt + " " + key)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            // The constructor returns once the port accepts a connection, or after WaitFor's 10
            // seconds.
            Mono.WaitForPort(Port);
        }

        public string Received { get { lock (output) return output.ToString(); } }

        public void Dispose()
        {
            process.Kill();
            File.Delete(trusted);
        }
    }

    public class ServiceJobTests : IClassFixture<SmtpServer>
    {
        private readonly SmtpServer smtp;

        public ServiceJobTests(SmtpServer smtp)
        {
            this.smtp = smtp;
        }

        /// <summary>
        /// Sets the install folder before Initialize. It then fills slot i with the printer name,
        /// the first known type, the port and the work file that the firmware upload writes.
        /// </summary>
        private static void Slot(int i, string printer, string port)
        {
            Pss.global.InstallDir = @"C:\VelnerixDriver\";
            Pss.global.Initialize();
            Pss.global.printer_list[i] = printer;
            Pss.global.type_list[i] = Pss.TableData.printer_type[0];
            Pss.global.port_list[i] = port;
            Pss.global.WORK_FILE_NAME[i] = Pss.global.InstallDir + printer + @"\work_file.bin";
        }

        /// <summary>
        /// Writes one packet, waits 300 ms, and takes what a single read returns, at most 256
        /// bytes, trimmed to that length.
        /// </summary>
        private static byte[] Ask(NetworkStream ns, params byte[] packet)
        {
            ns.Write(packet, 0, packet.Length);
            byte[] buff = new byte[256];
            Thread.Sleep(300);
            int n = ns.Read(buff, 0, buff.Length);
            Array.Resize(ref buff, n);
            return buff;
        }

        /// <summary>
        /// Builds the server's text answer: each item is UTF-16 little-endian, preceded by one byte
        /// giving its length in bytes. For example, "TRUE" gives 8 followed by eight bytes.
        /// </summary>
        private static byte[] Text(params string[] items)
        {
            var ms = new MemoryStream();
            foreach (string s in items)
            {
                byte[] b = Encoding.Unicode.GetBytes(s);
                ms.WriteByte((byte)b.Length);
                ms.Write(b, 0, b.Length);
            }
            return ms.ToArray();
        }

        [Fact]
        public void CommandServerAnswersTheMenuAndTakesFirmware()
        {
            // The slots of the shipped service example; the first is a stand-in printer.
            const string sk1 = "VELNERIX SK1-211";
            Mono.MenuFolder(sk1);
            Mono.Printer(sk1, "USB001", "1D4941 5F56312E303200");
            Slot(0, sk1, "USB001");
            int option = 0;
            // The shipped example sets regist_num to 3 and the names and types of the first three
            // slots. Slot 0 still holds sk1, which the example also names first. All five option
            // values go into one unused variable.
            Pss.global.regist_num = Pss.ConfigData.pss_ini_file_load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrinterStatusService.ini"),
                ref Pss.global.printer_list, ref Pss.global.type_list, ref option, ref option, ref option, ref option, ref option);
            Pss.global.current_status[0] = null;
            Pss.global.current_status[1] = Pss.global.STATUS_STR_PAPER_END;
            Pss.global.online_list[0] = true;
            int port = Mono.FreePort();
            // The command port goes through the menu's remote settings file and the service's
            // loader, so the server and the menu use the same port.
            UtilityMenu.global.RemoteInit = new UtilityMenu.global.RemoteInitData { Command = port, Timeout = 1000 };
            UtilityMenu.ConfigData.remote_ini_file_save(UtilityMenu.global.REMOTE_INIFILE_NAME);
            Pss.ConfigData.remote_ini_file_load(UtilityMenu.global.REMOTE_INIFILE_NAME);
            new Pss.ServerData().Start(0, Pss.global.RemoteInit.Command);
            Pss.global.process_flg = true;

            // The menu switches monitoring off while it is open and on again at close.
            var menu = (UtilityMenu.Form1)FormatterServices.GetUninitializedObject(typeof(UtilityMenu.Form1));
            Mono.WaitForPort(port);
            UtilityMenu.global.debug_code = 0;
            menu.PssDisable();
            Mono.WaitFor(() => !Pss.global.process_flg);
            Assert.False(Pss.global.process_flg);
            menu.PssEnable();
            Mono.WaitFor(() => Pss.global.process_flg);
            Assert.True(Pss.global.process_flg);
            Assert.Equal(0, UtilityMenu.global.debug_code);
            // Enable also reads each printer's ROM version again.
            Mono.WaitFor(() => Pss.global.current_version_str[0] == "V1.02");
            Thread.Sleep(500);
            Pss.global.current_fw_type[0] = 2;
            Pss.global.current_fw_update_cmd[0] = 0;

            // The commands are taken from this computer only.
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.2", port));
            using (var client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream ns = client.GetStream();
                // The packet 4, 8, 0xFF, 0 is answered with "OK" and a zero byte, and it clears
                // process_flg just as PssDisable does.
                Assert.Equal(new byte[] { 0x4F, 0x4B, 0 }, Ask(ns, 4, 8, 0xFF, 0));
                Assert.False(Pss.global.process_flg);
                // The name list is the three registered names in slot order, followed by one zero
                // byte. The last byte of the following packets picks the slot whose status,
                // version or online flag comes back.
                Assert.Equal(Text(sk1, "VELNERIX AL58B", "VELNERIX uTP").Concat0(), Ask(ns, 3, 1, 0));
                Assert.Equal(Text("No paper"), Ask(ns, 3, 2, 1));
                Assert.Equal(Text("Normal"), Ask(ns, 3, 2, 0));
                Assert.Equal(Text("V1.02"), Ask(ns, 3, 4, 0));
                Assert.Equal(Text("TRUE"), Ask(ns, 3, 5, 0));
                Assert.Equal(Text("FALSE"), Ask(ns, 3, 5, 1));

                byte[] firmware = { 0x01, 0xAB, 0x7F };
                Assert.Equal(new byte[] { 0x4F, 0x4B, 0 }, Ask(ns, 8, 3, 0, 0, 0, 0, 0, 3, 0x01, 0xAB, 0x7F));
                // The three firmware bytes at the end of the packet are stored unchanged in slot
                // 0's work file.
                Assert.Equal(firmware, File.ReadAllBytes("C:/VelnerixDriver/" + sk1 + "/work_file.bin"));
                Assert.Equal(new byte[] { 0x4F, 0x4B, 0 }, Ask(ns, 3, 0, 0));
            }
            // The queue must have taken the erase and transfer commands, then the firmware as
            // upper-case hex text ending in "i", then the start command. Comparing dashed hex text
            // lets other bytes surround this sequence.
            byte[] expect = new byte[0].Concat(Pss.TableData.FW_WRITE_ERASE, Pss.TableData.FW_WRITE_TRANS, Encoding.ASCII.GetBytes("01AB7Fi"), Pss.TableData.FW_WRITE_START);
            Assert.Contains(BitConverter.ToString(expect), BitConverter.ToString(Mono.Received(sk1)));
        }

        [Fact]
        public void FirmwareFilesBecomeTheHexTextTheUpdateSends()
        {
            Mono.MenuFolder("P1");
            var sb = new StringBuilder();
            // Worked example: the first data record puts four bytes at 0x1000, ending at 0x1004,
            // and the next starts at 0x1008. The gap is therefore filled with four FF bytes before
            // EEFF. The S0 record's data gives the comment.
            File.WriteAllText("fw.mot", "S00600004844521B\nS30900001000AABBCCDD00\nS30700001008EEFF00\nS70500000000FA\n");
            Assert.True(Pss.FileData.MotAnalize("fw.mot", sb, out string comment));
            Assert.Equal("AABBCCDDFFFFFFFFEEFFi", sb.ToString());
            Assert.Equal("HDR", comment);

            File.WriteAllText("fw.hex", ":0400000001020304F2\n:020000040000FA\n:02000400A0B0AA\n:00000001FF\n");
            // Only the new text is asserted on the reused StringBuilder, so each analyser starts
            // from an empty one. The A0B0 record at 0x0004 follows the four bytes at 0 directly,
            // so no fill appears.
            Assert.True(Pss.FileData.HexAnalize("fw.hex", sb));
            Assert.Equal("01020304A0B0i", sb.ToString());

            File.WriteAllBytes("fw.bin", new byte[] { 0x00, 0x0A, 0xFF });
            Assert.True(Pss.FileData.BinAnalize("fw.bin", sb));
            Assert.Equal("000AFFi", sb.ToString());

            // Files that end early, or hold something else, give the failure result.
            File.WriteAllText("bad.mot", "S30900001000AABBCCDD00\n");
            // The S-record file has no end record, and the Intel HEX line is shorter than its
            // stated four bytes plus checksum. FwUpdate also returns false for the bad file.
            Assert.False(Pss.FileData.MotAnalize("bad.mot", sb, out comment));
            File.WriteAllText("bad.hex", ":04000000010203\n");
            Assert.False(Pss.FileData.HexAnalize("bad.hex", sb));
            Assert.False(Pss.PrinterData.FwUpdate(0, "P1", 1, 0, "bad.hex"));
        }

        [Fact]
        public void LogsAreWrittenPerDayAndPrunedByTheRemoveSetting()
        {
            // Mono maps the backslashes of file names, not of folder listings: the install folder
            // is given as a Linux path here, and the Log folder made beforehand.
            string dir = Mono.MenuFolder("P1");
            Slot(0, "P1", "USB001");
            // Slot sets the install folder in Windows form, so it is replaced here. Logs go to
            // Log/P1_<yyyyMMdd>.log, and journals go to one folder per day under P1/journal.
            Pss.global.InstallDir = dir + "/";
            string log = Path.Combine(dir, "Log") + "/P1_";
            string journal = Path.Combine(dir, "P1", "journal") + "/";
            Directory.CreateDirectory(Path.Combine(dir, "Log"));
            string old = DateTime.Now.AddDays(-10).ToString("yyyyMMdd");
            string recent = DateTime.Now.AddDays(-2).ToString("yyyyMMdd");
            string today = DateTime.Now.ToString("yyyyMMdd");

            Assert.True(Pss.FileData.LogOut("P1", "No paper"));
            Assert.EndsWith(" : No paper", File.ReadAllText(log + today + ".log", Encoding.GetEncoding("Shift_JIS")).TrimEnd());
            File.WriteAllText(log + old + ".log", "");
            File.WriteAllText(log + recent + ".log", "");
            Directory.CreateDirectory(journal + old);
            Directory.CreateDirectory(journal + recent);

            // With a Remove setting of 0, nothing is pruned, not even the 10-day-old files. With
            // 1, the 10-day-old log and journal folder go, while the 2-day-old ones and today's
            // remain.
            Assert.True(Pss.FileData.LogRemove(0));
            Assert.True(Pss.FileData.JournalRemove("P1", 0));
            Assert.True(File.Exists(log + old + ".log"));
            Assert.True(Directory.Exists(journal + old));
            Assert.True(Pss.FileData.LogRemove(1));
            Assert.True(Pss.FileData.JournalRemove("P1", 1));

            Assert.False(File.Exists(log + old + ".log"));
            Assert.True(File.Exists(log + recent + ".log"));
            Assert.True(File.Exists(log + today + ".log"));
            Assert.False(Directory.Exists(journal + old));
            Assert.True(Directory.Exists(journal + recent));
        }

        [Fact]
        public void NetworkStatusIsKeptForEverySlot()
        {
            byte[] frame = { 0x10, 0x00, 0x01, 0x00 }, got = new byte[4];
            Assert.True(Pss.SelectData.set_background_info(7, frame));
            Assert.True(Pss.SelectData.get_background_info(7, ref got));
            Assert.Equal(frame, got);

            // A printer that takes the connection and sends nothing holds a read for its
            // timeout only, in the service and in the menu.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            int port = ((IPEndPoint)silent.LocalEndpoint).Port;
            // The menu's online check of a network printer answers at once.
            var monitor = new NetworkMonitor("127.0.0.1", port, 5000);
            Assert.True(monitor.IsConnected);
            monitor.Stop();
            // The service's read ends within 5 seconds with success and a length of 0. The menu's
            // stream read with a 50 ms timeout gives -1.
            Task<(bool ok, int length)> read = new Pss.NetworkData().NetworkReadRawData(0, "127.0.0.1", port, got);
            Assert.True(read.Wait(5000));
            Assert.Equal((true, 0), read.Result);
            using (var client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream ns = client.GetStream();
                ns.ReadTimeout = 50;
                Task<int> menu = UtilityMenu.SelectData.ReadStreamAsync(ns, got);
                Assert.True(menu.Wait(5000));
                Assert.Equal(-1, menu.Result);
            }
            silent.Stop();
        }

        [Fact]
        public void SerialForwarderStopsAndAClosedPortReadsNothing()
        {
            int port = Mono.FreePort();
            Pss.global.port_list[7] = "127.0.0.1";
            Pss.global.tcp_port_list[7] = port;
            var forwarder = new Pss.NetworkData();
            forwarder.Start(7);
            Mono.WaitForPort(port);
            // Stop frees the port at once, also while the forwarder waits for the next sender,
            // and the forwarder starts again on it.
            Thread.Sleep(500);
            forwarder.Stop();
            // Binding another listener to the same port right after Stop shows that the port was
            // released.
            var other = new TcpListener(IPAddress.Loopback, port);
            other.Start();
            other.Stop();
            forwarder.Start(7);
            Mono.WaitForPort(port);
            forwarder.Stop();

            // A SerialPort that was never opened gives false. Slot 7's entries are cleared
            // afterwards, since they are static.
            Pss.global.serial_port[7] = new System.IO.Ports.SerialPort();
            int length = 4;
            Assert.False(Pss.SerialData.serial_port_read(7, new byte[4], ref length));
            Pss.global.serial_port[7] = null;
            Pss.global.port_list[7] = null;
        }

        [Fact]
        public async Task MemorySwitchIsTakenFromItsReplyOnly()
        {
            Mono.MenuFolder("P6");
            string dir = Mono.Printer("P6", "USB006", "126D 1002410000");
            Slot(0, "P6", "USB006");
            Assert.Equal((true, (byte)0x41), await Pss.PrinterData.MemorySwLoad(0, "P6"));
            // A long reply of other data whose last read holds five bytes is no switch value.
            File.WriteAllText(Path.Combine(dir, "replies"), "126D " + new string('0', 9 * 32 * 2) + "0102030405");
            Assert.False((await Pss.PrinterData.MemorySwLoad(0, "P6")).result);
        }

        [Fact]
        public async Task StatusPollSetsQueueStatusTextAndMailsTheChange()
        {
            string dir = Mono.MenuFolder("P3");
            // The printer answers the ROM query, and auto-response (GS a) with a status frame:
            // paper end.
            Mono.Printer("P3", "USB003", "1D4941 5F56312E303200", "1D610E 10000100");
            for (int i = 0; i < 8; i++) Pss.global.printer_list[i] = null;
            Slot(0, "P3", "USB003");
            // Mail flag 0x01, with an empty id and password, sends to the fixture's server on its
            // port.
            Pss.global.MailInit[0] = new Pss.global.MailInitData("127.0.0.1", smtp.Port, "pss@example.test", "admin@example.test", "", "", 0x01);
            // The slot starts offline, with monitoring on, its thread flag set and no version
            // known, so the poll must set the status and read the ROM version.
            Pss.global.online_list[0] = false;
            Pss.global.process_flg = true;
            Pss.global.thread_state[0] = true;
            Pss.global.current_version_str[0] = null;

            var service = new Pss.Service();
            // background_working_process is private, so it is called by reflection. The Task it
            // returns keeps running until thread_state[0] becomes false.
            var worker = (Task)typeof(Pss.Service).GetMethod("background_working_process", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { 0 });
            Mono.WaitFor(() => smtp.Received.Contains("Subject: P3"), 30000);
            Pss.global.thread_state[0] = false;
            await worker;

            Assert.Equal("No paper", Pss.global.current_status[0]);
            // The poll writes the status to the queue's status file as hex text.
            Assert.Equal(0x10u, Convert.ToUInt32(File.ReadAllText(Path.Combine(dir, "printers/P3/status")).Trim(), 16));
            Assert.Contains("No paper", smtp.Received);
            Assert.Equal("V1.02", Pss.global.current_version_str[0]);
        }
    }

    static class Bytes
    {
        public static byte[] Concat0(this byte[] a) => a.Concat(new byte[] { 0 });

        /// <summary>
        /// Joins a and the further arrays in order into a new array, leaving the inputs unchanged.
        /// </summary>
        public static byte[] Concat(this byte[] a, params byte[][] more)
        {
            var ms = new MemoryStream();
            ms.Write(a, 0, a.Length);
            foreach (byte[] b in more) ms.Write(b, 0, b.Length);
            return ms.ToArray();
        }
    }
}
