using log4net;

namespace ASF900Startup.Utilities.CommonUnit
{
    /// <summary>
    /// Log levels of LogWrite.logWrite.
    /// </summary>
    public enum LogNo
    {
        Info,
        Error
    }

    /// <summary>
    /// The wizard's log, written through log4net (configured by ASF900Startup.exe.config).
    /// </summary>
    public static class LogWrite
    {
        private static readonly ILog logger = LogManager.GetLogger("ASF900Startup");

        public static void logWrite(LogNo no, string msg)
        {
            if (no == LogNo.Error)
            {
                logger.Error(msg);
            }
            else
            {
                logger.Info(msg);
            }
        }
    }
}
