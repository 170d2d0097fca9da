/*
 * Registered through RunInstaller(true), so AssemblyInstaller finds it and installs
 * CALVITRADeploymentService to run as LocalSystem and start automatically. The service name must
 * stay equal to the one the DeploymentService constructor sets.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace CALVITRA.Deployment.Service
{

    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            this.Installers.Add(new ServiceProcessInstaller() { Account = ServiceAccount.LocalSystem });
            ServiceInstaller installer = new ServiceInstaller()
            {
                ServiceName = "CALVITRADeploymentService",
                DisplayName = "CALVITRA Deployment History Service",
                Description = "Provides for historical data gathering in CALVITRA",
                StartType = ServiceStartMode.Automatic
            };
            this.Installers.Add(installer);

        }
    }

}
