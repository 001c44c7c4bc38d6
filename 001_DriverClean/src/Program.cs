/*
 * Uninstalls a printer driver package. It stops the PrinterStatusService, kills its helper
 * processes, runs the service executable with the /u argument, and then deletes the driver,
 * service and program folders. Each step has its own try with an empty catch, so a failure is
 * ignored and the later steps still run. The steps run in order, so the service and processes are
 * shut down before their folders are deleted.
 */
namespace DriverClean
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceProcess;
    using System.Threading;

    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                // Building the controller does not check that the service exists; reading Status
                // for a missing service throws, and the inner catch swallows that exception.
                ServiceController controller = new ServiceController("PrinterStatusService");
                try
                {
                    if (controller.Status != ServiceControllerStatus.Stopped)
                    {
                        // Stop only sends the request and returns without waiting, so the loop
                        // below polls for the stopped state.
                        controller.Stop();
                    }
                    // Polls at most 600 times with a one-second sleep between tries, so the wait
                    // is capped at about ten minutes before the code moves on regardless.
                    for (int i = 0; i < 600; i++)
                    {
                        // Status is cached by the controller, so Refresh is needed on each pass to
                        // see the current state.
                        controller.Refresh();
                        if (controller.Status == ServiceControllerStatus.Stopped)
                        {
                            break;
                        }
                        Thread.Sleep(1000);
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
            try
            {
                // Each process name has its own try. An exception while killing one process skips
                // the rest of that name's list, but the following names are still tried.
                foreach (Process process in Process.GetProcessesByName("PrinterStatusManager"))
                {
                    process.Kill();
                }
            }
            catch
            {
            }
            try
            {
                foreach (Process process in Process.GetProcessesByName("PrinterStatusMenu"))
                {
                    process.Kill();
                }
            }
            catch
            {
            }
            try
            {
                foreach (Process process in Process.GetProcessesByName("UtilityMenu"))
                {
                    process.Kill();
                }
            }
            catch
            {
            }
            try
            {
                foreach (Process process in Process.GetProcessesByName("MemorySwSetting"))
                {
                    process.Kill();
                }
            }
            catch
            {
            }
            try
            {
                foreach (Process process in Process.GetProcessesByName("MemorySwSettingSD3"))
                {
                    process.Kill();
                }
            }
            catch
            {
            }
            try
            {
                foreach (Process process in Process.GetProcessesByName("MemorySwSettingSK4"))
                {
                    process.Kill();
                }
            }
            catch
            {
            }
            try
            {
                foreach (Process process in Process.GetProcessesByName("JournalManager"))
                {
                    process.Kill();
                }
            }
            catch
            {
            }
            try
            {
                // Waits for the executable to exit before the folders below are deleted, so the
                // run finishes before its directory is removed.
                Process process = Process.Start("C:\\VelnerixService\\PrinterStatusService.exe", "/u");
                process.WaitForExit();
            }
            catch
            {
            }
            try
            {
                // The driver loop and the service loop share one try, so an exception in the first
                // loop leaves the second unrun. The whole-folder deletions further down are still
                // attempted.
                string[] driverDirectories = Directory.GetDirectories("C:\\VelnerixDriver", "VELNERIX *", SearchOption.AllDirectories);
                for (int i = 0; i < driverDirectories.Length; i++)
                {
                    Directory.Delete(driverDirectories[i], true);
                }
                string[] serviceDirectories = Directory.GetDirectories("C:\\VelnerixService", "*", SearchOption.AllDirectories);
                for (int i = 0; i < serviceDirectories.Length; i++)
                {
                    Directory.Delete(serviceDirectories[i], true);
                }
            }
            catch
            {
            }
            try
            {
                // Deletes the root folder recursively, which also removes any subfolders the loops
                // above left behind.
                Directory.Delete("C:\\VelnerixDriver\\", true);
            }
            catch
            {
            }
            try
            {
                // Tried also when the driver folder is absent or cannot be removed.
                Directory.Delete("C:\\VelnerixService\\", true);
            }
            catch
            {
            }
            // On a 64-bit OS the folder is looked for under Program Files (x86); otherwise it is
            // looked for under Program Files.
            if (Environment.Is64BitOperatingSystem)
            {
                try
                {
                    // The "*.*" pattern matches every subfolder at any depth.
                    string[] programDirectories = Directory.GetDirectories("C:\\Program Files (x86)\\Velnerix Elec Inc", "*.*", SearchOption.AllDirectories);
                    for (int i = 0; i < programDirectories.Length; i++)
                    {
                        Directory.Delete(programDirectories[i], true);
                    }
                }
                catch
                {
                }
                try
                {
                    Directory.Delete("C:\\Program Files (x86)\\Velnerix Elec Inc\\", true);
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    string[] programDirectories = Directory.GetDirectories("C:\\Program Files\\Velnerix Elec Inc", "*.*", SearchOption.AllDirectories);
                    for (int i = 0; i < programDirectories.Length; i++)
                    {
                        Directory.Delete(programDirectories[i], true);
                    }
                }
                catch
                {
                }
                try
                {
                    Directory.Delete("C:\\Program Files\\Velnerix Elec Inc\\", true);
                }
                catch
                {
                }
            }
        }
    }
}
