/*
 * Runs as a Windows service that hosts the WCF service type GISTo_1C.svcGPSData and logs its
 * lifecycle with log4net. The constructor configures logging, builds the host and subscribes to
 * its Opened and Closed events. OnStart then opens the host and OnStop closes it, so the host
 * built in the constructor serves one start and stop.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.ServiceProcess;
using log4net;

namespace svcGISExchange
{
    public class svcMain : ServiceBase
    {
        private readonly static ILog log = LogManager.GetLogger(typeof(svcMain));

        private ServiceHost svcGPS;

        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public svcMain()
        {
            InitializeComponent();
            // Logging is configured before the try block so the catch can log a host construction
            // failure; resolving log.config against the base directory makes the lookup
            // independent of the current directory.
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.config")));
            try
            {
                // If host construction fails the error is logged and rethrown, so the service
                // fails to start with its real cause.
                svcGPS = new ServiceHost(typeof(GISTo_1C.svcGPSData));
                // Handlers are attached before Open is called, so opening in OnStart already logs
                // through them.
                this.svcGPS.Opened += new System.EventHandler(this.svcGPS_Opened);
                this.svcGPS.Closed += new System.EventHandler(this.svcGPS_Closed);

            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw;

            }
        }

        void svcGPS_Closed(object sender, EventArgs e)
        {
            log.Info("Port closed");
        }

        void svcGPS_Opened(object sender, EventArgs e)
        {
            log.Info("Port opened");
        }



        protected override void OnStart(string[] args)
        {
            log.Info("Agro exchange service started");
            this.svcGPS.Open();

        }

        protected override void OnStop()
        {
            this.svcGPS.Close();
            log.Info("Agro exchange service stopped");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

        #endregion

    }
}
