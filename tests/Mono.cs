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
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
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
