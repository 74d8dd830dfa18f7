using System.ServiceProcess;

namespace ASF950IOManager
{
    static class Program
    {
        /// <summary>
        /// Service entry: hands the service to the service control manager.
        /// </summary>
        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new ServiceMain() });
        }
    }
}
