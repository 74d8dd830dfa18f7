/*
 * Runs as a Windows service: OnStart opens the log, writes the starting marker, then creates and
 * starts MainProc, and OnStop stops, disposes and clears it before closing the log. Exceptions in
 * either method are caught and written as Fatal entries, so they never reach the service control
 * manager.
 */
using System;
using System.ServiceProcess;

namespace ASF950IOManager
{
    /// <summary>
    /// Windows service ASF950_IOManager: runs MainProc between OnStart and OnStop.
    /// </summary>
    public class ServiceMain : ServiceBase
    {
        private MainProc _mainProc;

        public ServiceMain()
        {
            ServiceName = "ASF950_IOManager";
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                LogUtil.StartLog();
                LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.LOG_SERVICEMAIN_001);
                // The starting marker stays until MainProc's thread is up; ASFCheckFv watches its age.
                Common.WriteStartingFile(true);
                _mainProc = new MainProc();
                _mainProc.Start();
            }
            catch (Exception ex)
            {
                // When OnStart returns normally, the service counts as started even after this
                // catch, so the log is the only record that startup failed.
                LogUtil.Fatal(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.LOG_SERVICEMAIN_003 + ex.ToString());
            }
        }

        protected override void OnStop()
        {
            try
            {
                LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.LOG_SERVICEMAIN_002);
                // The field stays null when OnStart threw before the assignment, so there is
                // nothing to stop.
                if (_mainProc != null)
                {
                    _mainProc.Stop();
                    _mainProc.Dispose();
                    _mainProc = null;
                }
            }
            catch (Exception ex)
            {
                LogUtil.Fatal(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.LOG_SERVICEMAIN_004 + ex.ToString());
            }
            // This sits outside the try, so the log closes even when stopping MainProc threw, and
            // only after that Fatal entry is written.
            LogUtil.StopLog();
        }
    }
}
