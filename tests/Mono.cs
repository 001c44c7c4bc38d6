using System.Diagnostics;
using System.IO;

namespace Tests
{
    // Runs a built program of the suite as its users start it here: under Mono, with
    // MONO_IOMAP=all, in a working folder under which its C:\ paths resolve.
    static class Mono
    {
        public static string Folder()
        {
            string dir = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Makes a new working folder the current one, with the menu's settings folder for printer,
        // and sets the menu's paths for it.
        public static string MenuFolder(string printer)
        {
            string dir = Folder();
            Directory.CreateDirectory(Path.Combine(dir, "C:/VelnerixDriver/" + printer));
            System.Environment.CurrentDirectory = dir;
            UtilityMenu.Form1.prn_name = printer;
            UtilityMenu.global.SelectLang = "en-US";
            UtilityMenu.global.Initialize();
            return dir;
        }

        // Makes a queue of the stand-in printer (stubs/) under the working folder: its port name
        // and its reply table ("<command hex> <reply hex>" lines).
        public static string Printer(string name, string port, params string[] replies)
        {
            string dir = Path.Combine(System.Environment.CurrentDirectory, "printers", name);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "port"), port);
            File.WriteAllText(Path.Combine(dir, "replies"), string.Join("\n", replies));
            return dir;
        }

        // What the stand-in printer took so far.
        public static byte[] Received(string name)
        {
            string file = Path.Combine(System.Environment.CurrentDirectory, "printers", name, "received.bin");
            return File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
        }

        // Waits, at most ms, until done holds.
        public static void WaitFor(System.Func<bool> done, int ms = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < ms) System.Threading.Thread.Sleep(100);
        }

        // A TCP port on 127.0.0.1 that no program holds now.
        public static int FreePort()
        {
            var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        public static void WaitForPort(int port)
        {
            WaitFor(() => { try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); return true; } catch { return false; } });
        }

        public static int Run(string exe, string args, string workDir, int timeoutMs = 60000)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + args)
            {
                WorkingDirectory = workDir,
                UseShellExecute = false,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(info))
            {
                if (!p.WaitForExit(timeoutMs)) { p.Kill(); return -1; }
                return p.ExitCode;
            }
        }
    }
}
