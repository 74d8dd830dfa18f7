/*
 * Main logs a start trace, builds a MainProc from the arguments and calls Execute. A caught
 * exception is logged and turned into exit code 1, and the finally block writes the termination
 * trace.
 */
using System;

namespace ASFCheckFv
{
    class Program
    {
        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            try
            {
                Utils.DBGTrace("Start: Confirm that the facial feature processing is working properly.");
                MainProc(args);
            }
            catch (Exception e)
            {
                Utils.DBGTrace("Exception:" + e.ToString());
                Environment.ExitCode = 1;
            }
            finally
            {
                TermProc();
            }
        }
        /// <summary>
        /// Handles exceptions that escape Main's try, such as those from other threads: it logs
        /// them, writes the termination trace and ends the process with exit code 1.
        /// </summary>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Utils.DBGTrace("CurrentDomain_UnhandledException:" + e.ExceptionObject.ToString());
            TermProc();
            Environment.Exit(1);
        }
        private static void MainProc(string[] args)
        {
            MainProc mainProc = new MainProc(args);
            mainProc.Execute();
        }
        private static void TermProc()
        {
            Utils.DBGTrace("Terminated.");
        }
    }
}
