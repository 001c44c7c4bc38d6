/*
 * Runs a single-instance Windows Forms menu, but only elevated: an elevated process takes a named
 * mutex and, given exactly one non-empty argument, stores it on Form1 and shows the form. A
 * non-elevated process relaunches its own executable with the same arguments through the "runas"
 * verb.
 */
namespace UtilityMenu
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Security.Principal;
    using System.Threading;
    using System.Windows.Forms;

    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (IsAdmin)
            {
                Mutex oneProcess = new Mutex(false, "UtilMenu");
                // A zero timeout returns at once, so a second elevated instance finds the mutex
                // held and exits silently.
                if (!oneProcess.WaitOne(0, false))
                    return;
                if (args.Length == 1 && args[0] != null && args[0] != "")
                {
                    Form1.prn_name = args[0];
                    Application.Run(new Form1());
                }
                oneProcess.ReleaseMutex();
                return;
            }

            RunSelfAsAdmin(args);
        }

        private static bool IsAdmin => new WindowsPrincipal(WindowsIdentity.GetCurrent())
            .IsInRole(WindowsBuiltInRole.Administrator);

        static void RunSelfAsAdmin(string[] args)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(Assembly.GetEntryAssembly().Location, ToCommandArgs(args))
            {
                UseShellExecute = true,
                Verb = "runas"
            };

            try
            {
                // The empty catch lets the process end quietly if starting the elevated copy
                // throws.
                Process.Start(startInfo);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Quoting space-containing arguments keeps each one intact when the command line is
        /// rebuilt.
        /// </summary>
        private static readonly Func<string, string> EscapeCommandArg = x => x.Contains(' ') ? $"\"{x}\"" : x;

        private static readonly Func<string[], string> ToCommandArgs = x => string.Join(" ", x.Select(EscapeCommandArg));
    }
}
