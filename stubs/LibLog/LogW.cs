// Stand-in for LibLog, the maker's logging library, which is not served by any registry.
// LogW.Write hands each line to log4net; where the lines land (a log file beside the exe) is set
// in the program's own .config, as for the other parts.
namespace LibLog
{
    public static class LogW
    {
        /// <summary>Log levels, with the spellings the parts use (003: DEBUG.., 013: Debug.., DBG..).</summary>
        public enum LVL
        {
            DEBUG, INFO, WARN, ERROR, FATAL,
            Debug = DEBUG, Info = INFO, Warn = WARN, Error = ERROR, Fatal = FATAL,
            DBG = DEBUG, Dbg = DEBUG, Inf = INFO, Wrn = WARN, Ftl = FATAL,
        }

        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(LogW));

        public static void Write(LVL level, string mes)
        {
            switch (level)
            {
                case LVL.DEBUG: Log.Debug(mes); break;
                case LVL.INFO: Log.Info(mes); break;
                case LVL.WARN: Log.Warn(mes); break;
                case LVL.ERROR: Log.Error(mes); break;
                default: Log.Fatal(mes); break;
            }
        }
    }
}
