using System.ServiceProcess;

namespace svcGISExchange
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        private static void Main()
        {
            // Builds svcMain and hands it to the service control manager, which calls OnStart and
            // OnStop.
            ServiceBase.Run(new ServiceBase[] { new svcMain() });
        }
    }
}
