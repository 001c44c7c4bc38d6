/*
 * Stops the Windows print spooler service, deletes the sanei_lm*.dll files in System32 while it is
 * stopped, then starts it again. Each status change is polled once a second for up to 600 seconds.
 * Errors while stopping, listing or restarting are swallowed.
 */
namespace LmClean
{
    using System.IO;
    using System.ServiceProcess;
    using System.Threading;

    class Program
    {
        static void Main(string[] args)
        {
            //clean lm.
            ServiceController controller = new ServiceController("Spooler");
          try {
            if (controller.Status == ServiceControllerStatus.Running) {
              controller.Stop();
              // Refresh is needed because Status is cached; after about 600 seconds the wait gives
              // up silently.
              for (int i = 0; i < 600; i ++) {
                controller.Refresh();
                if (controller.Status == ServiceControllerStatus.Stopped) {
                  break;
                }
                Thread.Sleep(1000);
              }
            }
          }
          catch {
          }
            // Files are deleted only when the service is stopped; if it still runs after the wait,
            // nothing is touched.
            if (controller.Status == ServiceControllerStatus.Stopped)
            {
                Thread.Sleep(1000);
                try {
            foreach (string f in Directory.GetFiles( @"C:\Windows\System32", @"sanei_lm*.dll")) {
                // A file that cannot be deleted does not stop the others; the tool then ends with
                // exit code 1.
                try {
                  File.Delete(f);
                } catch {
                  System.Environment.ExitCode = 1;
                }
              }
                } catch {
                }
                
              try {
                // The service is started even if it was already stopped before the tool ran.
                controller.Start();
                for (int i = 0; i < 600; i ++) {
                  controller.Refresh();
                  if (controller.Status == ServiceControllerStatus.Running) {
                    break;
                  }
                  Thread.Sleep(1000);
                }
              }
              catch {
              }
            }
        }
    }
}
