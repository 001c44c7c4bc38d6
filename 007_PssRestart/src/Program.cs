/*
 * Stops, starts or restarts the Windows service PrinterStatusService from the command line,
 * waiting after each request until the service reaches the target state. The one optional argument
 * picks the mode, and the stop block runs before the start block, so the default mode is a full
 * restart.
 */
namespace PssRestart
{
    class Program
    {
        static void Main(string[] args)
        {
            // 0 means restart with no argument, 1 start only with /r, 2 stop only with /s.
            int restarttype = 0;

            // Two or more arguments, or an unrecognized one below, end the tool at once with exit
            // code 0 and touch no service.
            if (2 <= args.Length)
            {
                return;
            }
            else if (1 == args.Length)
            {
                // The match is exact and case-sensitive, so "/R" is rejected.
                if ("/r" == args[0])
                {
                    restarttype = 1;
                }
                else if ("/s" == args[0])
                {
                    restarttype = 2;
                }
                else
                {
                    return;
                }
            }
            else
            {
                restarttype = 0;
            }

            if (0 == restarttype || 2 == restarttype)
            {
                //stop
                try
                {
                    System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController("PrinterStatusService");
                    // Only a Running service is stopped; a pending or already stopped service is
                    // left as it is.
                    if (System.ServiceProcess.ServiceControllerStatus.Running == sc.Status)
                    {
                        sc.Stop();
                        // Polls once a second for at most 600 rounds, about ten minutes, then
                        // moves on without error if the state never arrives.
                        for (int i = 0; i < 600; i++)
                        {
                            // Status keeps its last read value until Refresh is called.
                            sc.Refresh();
                            if (System.ServiceProcess.ServiceControllerStatus.Stopped == sc.Status)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
                catch
                {
                    // A failed stop or start ends the tool with exit code 1.
                    System.Environment.ExitCode = 1;
                }
            }
            if (0 == restarttype || 1 == restarttype)
            {
                //start
                try
                {
                    System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController("PrinterStatusService");
                    // In restart mode this reads the state the stop block left, and it runs even
                    // when the stop threw.
                    if (System.ServiceProcess.ServiceControllerStatus.Stopped == sc.Status)
                    {
                        sc.Start();
                        for (int i = 0; i < 600; i++)
                        {
                            sc.Refresh();
                            if (System.ServiceProcess.ServiceControllerStatus.Running == sc.Status)
                            {
                                break;
                            }
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
                catch
                {
                    System.Environment.ExitCode = 1;
                }
            }
        }
    }
}
