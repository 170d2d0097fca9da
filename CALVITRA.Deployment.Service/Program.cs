/*
 * Entry point that installs the service, uninstalls it, or runs DeploymentService under the
 * service control manager. The arguments -i/-install and -u/-uninstall set flags; any other
 * argument is reported on standard error but does not stop the run. Uninstall wins when both flags
 * are given. Install drives an AssemblyInstaller over this assembly, which picks up
 * ProjectInstaller, and rolls back when a step fails.
 */
using System;
using System.Configuration.Install;
using System.Runtime.ExceptionServices;
using System.ServiceProcess;

namespace CALVITRA.Deployment.Service
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            bool install = false, uninstall = false;
            foreach (string arg in args)
            {
                switch (arg)
                {
                    case "-i":
                    case "-install":
                        install = true; break;
                    case "-u":
                    case "-uninstall":
                        uninstall = true; break;
                    default:
                        Console.Error.WriteLine(@"Argument not supported:" + arg);
                        break;
                }
            }
            if (uninstall)
            {
                Install(true, args);
            }
            else if (install)
            {
                Install(false, args);
            }
            else
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[]
                {
                        new DeploymentService()
                };
                // Blocks until the service stops; this call works only when the process is started
                // by the service control manager.
                ServiceBase.Run(ServicesToRun);
            }
        }
        private static void Install(bool undo, string[] args)
        {
            try
            {
                Console.WriteLine(undo ? "uninstalling" : "installing");
                // The full argument list is handed on as the installer's command line, flags
                // included.
                using (AssemblyInstaller inst = new AssemblyInstaller(typeof(Program).Assembly, args))
                {
                    System.Collections.IDictionary state = new System.Collections.Hashtable();
                    inst.UseNewContext = true;
                    try
                    {
                        if (undo)
                        {
                            inst.Uninstall(state);
                        }
                        else
                        {
                            inst.Install(state);
                            // Commit runs only after Install has succeeded and uses the same state
                            // dictionary.
                            inst.Commit(state);
                        }
                    }
                    catch
                    {
                        try
                        {
                            // Rollback errors are swallowed, so the exception rethrown and printed
                            // is the one from the install step.
                            inst.Rollback(state);
                        }
                        catch { }
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is printed, and Main then returns normally.
                Console.Error.WriteLine(ex.Message);
            }
        }

    }
}
