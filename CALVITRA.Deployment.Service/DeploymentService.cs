/*
 * Windows service that hosts the DeploymentHistory WCF endpoint. OnStart, or Start when called
 * directly, closes any host left from an earlier start, obtains the ProcessDeploymentEngine
 * instance and opens a new ServiceHost for DeploymentHistory. OnStop and Stop close that host and
 * clear the field, so the next start begins fresh. Start and Stop repeat these steps for callers
 * outside the service control manager.
 */
using log4net;
using log4net.Config;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.ServiceProcess;


namespace CALVITRA.Deployment.Service
{

    public class DeploymentService : ServiceBase
    {
        private ProcessDeploymentEngine _processDeploymentEngine;
        public ServiceHost serviceHost = null;
        private System.ComponentModel.IContainer components = null;

        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DeploymentService()
        {
            // Matches the service name that ProjectInstaller registers.
            ServiceName = "CALVITRADeploymentService";
            // Loads the log4net configuration in the constructor, before any start or stop logs
            // anything.
            XmlConfigurator.Configure();
        }

        protected override void OnStart(string[] args)
        {
            _logger.Info("Starting");

            try
            {
                if (serviceHost != null)
                    serviceHost.Close();

                // Obtained before the host opens, so the engine instance exists before any history
                // call can arrive.
                _processDeploymentEngine = ProcessDeploymentEngine.GetInstance();

                // The host is built from the type alone, so WCF creates the DeploymentHistory
                // instances itself and no base address is given here.
                serviceHost = new ServiceHost(typeof(DeploymentHistory));
                serviceHost.Open();
            }
            catch (Exception ex)
            {
                // Rethrown, so a host that can't open fails the start instead of running with
                // no endpoint.
                _logger.Error(ex);
                // Rethrowing makes the service control manager see the start as failed.
                throw;
            }
        }

        protected override void OnStop()
        {
            _logger.Info("Stopping");

            if (serviceHost != null)
            {
                serviceHost.Close();
                // Cleared so that a later OnStart or Start skips closing a host that is already
                // closed.
                serviceHost = null;
            }
        }

        public void Start(string[] args)
        {
            _logger.Info("Starting DeploymentService...");

            try
            {
                if (serviceHost != null)
                    serviceHost.Close();

                _processDeploymentEngine = ProcessDeploymentEngine.GetInstance();

                serviceHost = new ServiceHost(typeof(DeploymentHistory));
                serviceHost.Open();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                throw;
            }
        }

        public void Stop()
        {
            _logger.Info("Stopping DeploymentService...");

            if (serviceHost != null)
            {
                serviceHost.Close();
                serviceHost = null;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ServiceName = "Service1";
        }
    }
}
