/*
 * Starts the Windows service, or, given the single argument /u, runs the framework installer in
 * uninstall mode against this assembly and exits. The installer finds ProjectInstaller through
 * RunInstaller; it registers the service to start automatically under LocalSystem.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

namespace PrinterStatusService
{
    static class Program
    {
        /// <summary>
        /// Runs the service; "/u" uninstalls it (DriverClean runs that and waits) and ends.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "/u")
            {
                try
                {
                    ManagedInstallerClass.InstallHelper(new[] { "/u", Assembly.GetExecutingAssembly().Location });
                }
                catch (Exception e)
                {
                    // Main returns normally afterwards, so the exit code does not show that
                    // uninstalling failed.
                    Console.Error.WriteLine(e.Message);
                }
                return;
            }
            ServiceBase.Run(new Service());
        }
    }

    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            // This is the service name that the SDK's ChkPss looks up.
            Installers.Add(new ServiceInstaller { ServiceName = "PrinterStatusService", StartType = ServiceStartMode.Automatic });
        }
    }
}
