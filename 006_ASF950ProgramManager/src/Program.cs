/*
 * Makes sure the ASF950_PPS service is running when this program is launched, and logs each step
 * through log4net. Main passes the service name, process name and retry count to
 * service_start_check. That method returns early in three cases: the service status cannot be
 * read, sc.exe qc reports a demand-start configuration, or a process named PPS already exists.
 * Otherwise it calls service_start repeatedly, sleeping one second between attempts. It stops when
 * the service reaches an accepted state, the process appears or the count runs out. Error text
 * flows back to Main through a shared ref string.
 */
using log4net;
using System;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;

namespace ASF950ProgramManager
{
    class Program
    {
        /// <summary>
        /// Named after the declaring type, which is found by reflection.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        static void Main(string[] args)
        {
            string pname = "PPS";
            string svcname = "ASF950_PPS";
            // Total number of start attempts allowed, including the first; service_start_check
            // counts it down as it retries.
            short retrycnt = 10;
            string svc_emsg = string.Empty;
            try
            {
                logger.Info(svcname + " Starting ... ");
                // False means the status could not be read or every attempt failed. svc_emsg holds
                // the last exception text, which stays empty if the attempts only timed out.
                if (!service_start_check(svcname, pname, retrycnt, ref svc_emsg))
                {
                    logger.Info("ASF950_PPS Start error ... " + svc_emsg);
                    return;
                }
                logger.Info(svcname + "Started.");
            }
            catch (System.Exception ex)
            {
                // Only exceptions that escape service_start_check reach this point, because that
                // method returns its own failures as false and logs them.
                svc_emsg = "ASF950_PPS Exception Occured..." + ex.Message;
                logger.Fatal(svc_emsg);
            }
        }
        /// <summary>
        /// Runs cmd hidden and returns everything it writes to standard output in msg. Output is
        /// read to the end before WaitForExit, so a child that fills the pipe buffer is not left
        /// blocked waiting for a reader. Any failure is only printed to the console, and msg keeps
        /// the value the caller passed in.
        /// </summary>
        private static void cmdExecute(string cmd, string para, ref string msg)
        {
            try
            {
                Console.WriteLine(cmd);
                Console.WriteLine(para);
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = cmd;
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardInput = false;
                info.CreateNoWindow = true;
                info.Verb = "RunAs";
                // An empty para leaves Arguments unset, so the command runs with no arguments.
                if (para != "")
                {
                    info.Arguments = para;
                }
                info.WindowStyle = ProcessWindowStyle.Minimized;
                Process p = Process.Start(info);
                msg = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                p.Close();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Starts cmd like cmdExecute but captures no output. It blocks until the process exits and
        /// only prints failures.
        /// </summary>
        private static void cmdExecuteWithoutResp(string cmd, string para)
        {
            try
            {
                Console.WriteLine(cmd);
                Console.WriteLine(para);
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = cmd;
                info.CreateNoWindow = true;
                info.Verb = "RunAs";
                if (para != "")
                {
                    info.Arguments = para;
                }
                info.WindowStyle = ProcessWindowStyle.Minimized;
                Process p = Process.Start(info);
                p.WaitForExit();
                p.Close();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Returns true when the service needs no start from here, or once it is started or its
        /// process appears. Returns false when the status cannot be read or all rcnt attempts fail.
        /// pName is the process whose presence counts as the service already being up.
        /// </summary>
        private static bool service_start_check(string svcName, string pName, short rcnt, ref string emsg)
        {
            bool ret = true;
            short delay = 1000;
            string mname = "";

            try
            {
                // define the service
                ServiceController svc = new ServiceController(svcName);
                // Reading Status throws when no service with this name exists or it cannot be
                // queried, which ends the check with false before anything is started.
                var curstatus = svc.Status;
            }
            catch (System.Exception ex)
            {
                logger.Info(svcName + " < nothing > ... " + ex.Message);
                return false;
            }

            try
            {
                string cmd = "sc.exe";
                string para = " qc " + svcName;
                Console.WriteLine(cmd + para);
                string msg = "";
                cmdExecute(cmd, para, ref msg);
                string ret_str = "DEMAND_START";
                // A demand-start service is left alone and reported as success. Only a match after
                // the first character counts. If sc.exe fails, msg stays empty and the check moves
                // on.
                if (msg.IndexOf(ret_str) > 0)
                {
                    logger.Info(svcName + " < Demand　start > .... exit");
                    return true;
                }

            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message ?? "");
            }
            mname = "Active Check ---> [" + svcName + "] ";
            // Any process with this name counts as the service being active. GetProcessesByName
            // expects the name without its .exe extension.
            Process[] process_list = Process.GetProcessesByName(pName);
            if (process_list.Length != 0)
            {
                logger.Info(mname + " < Actived >");
                return true;
            }

            logger.Info(mname + "Starting...");
            int err_flag = service_start(svcName, ref emsg);
            switch (err_flag)
            {
                case 0:
                    ret = true;
                    logger.Info(mname + "Started");
                    return ret;
                case -1:
                case 1:
                default:
                    // The first attempt uses one count. If every attempt times out, rcnt 10 gives
                    // ten one-minute waits in service_start and nine one-second pauses, a little
                    // over ten minutes in all.
                    rcnt--;
                    System.Threading.Thread.Sleep(delay);
                    logger.Error(mname + emsg);
                    // Each pass may call service_start twice, and each call uses up one count, so
                    // nine further attempts follow the first.
                    while (rcnt > 0)
                    {
                        // This check runs only at the top of each pass, so it comes before every
                        // other attempt rather than before each one. Finding the process leaves
                        // ret at its initial true.
                        Process[] process_list1 = Process.GetProcessesByName(pName);
                        if(process_list1.Length != 0)
                        {
                            break;
                        }
                        err_flag = service_start(svcName, ref emsg);
                        switch (err_flag)
                        {
                            case 0:
                                ret = true;
                                logger.Info(mname + "Started:" + rcnt);
                                return ret;
                            case -1:
                                break;
                            case 1:
                                break;
                        }

                        rcnt--;
                        if (rcnt > 0)
                        {
                            logger.Error(mname + emsg);
                            System.Threading.Thread.Sleep(delay);
                        }
                        else
                        {
                            // The break skips the second attempt of this pass, and the false in
                            // ret is returned below.
                            logger.Error(mname + emsg + "  [Retry Over Times]");
                            ret = false;
                            break;
                        }

                        err_flag = service_start(svcName, ref emsg);
                        if (err_flag == 0)
                        {
                            ret = true;
                            logger.Info(mname + "Started");
                            return ret;
                        }
                        rcnt--;
                        if (rcnt > 0)
                        {
                            logger.Error(mname + emsg);
                            System.Threading.Thread.Sleep(delay);
                        }
                        else
                        {
                            logger.Error(mname + emsg + "  [Retry Over Times]");
                            // No break is needed: rcnt is now zero, so the while condition ends
                            // the loop.
                            ret = false;
                        }
                    }

                    // Reached when retries run out (false) or the process appeared (true).
                    return ret;
            }
        }

              

        /// <summary>
        /// Returns 0 when the service is running or was already in any state other than Stopped or
        /// StopPending, -1 when the start timed out, and 1 when the service is stopping or Start or
        /// the status read threw. emsg is only written on an exception, so a timeout leaves the
        /// previous message in place.
        /// </summary>
        private static int service_start(string svcName, ref string emsg)
        {
            // Stays 1 when Start throws anything other than a timeout, so the caller retries.
            int ret = 1; // non of cases
            try
            {
                // One minute, given as hours 0, minutes 1, seconds 0.
                System.TimeSpan timeout = new TimeSpan(0, 1, 00);
                // define the service
                ServiceController svc = new ServiceController(svcName);
                // if the service is stoped
                switch (svc.Status)
                {
                    case ServiceControllerStatus.Stopped:
                        // start it manually and wait it running in 1 minutes
                        try
                        {
                            svc.Start();
                            // WaitForStatus polls the status and throws
                            // System.ServiceProcess.TimeoutException if Running is not reached
                            // within the timeout.
                            svc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            ret = 0; // success
                        }
                        catch (System.ServiceProcess.TimeoutException) //"Service cannot spawn. 1 minute timeout has elapsed."
                        {
                            ret = -1;
                        }
                        catch (System.Exception ex)
                        {
                            emsg = " Exception Occured ... " + ex.Message;
                        }
                        break;

                    // if the service is starting
                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.Running:
                        ret = 0;
                        break;

                    case ServiceControllerStatus.PausePending:
                    case ServiceControllerStatus.Paused:
                        // A paused service counts as started, so the caller neither starts nor
                        // resumes it.
                        ret = 0;
                        break;

                    // A stopping service cannot be started yet, so the caller tries again.
                    case ServiceControllerStatus.StopPending:
                        ret = 1;
                        break;

                    // Any other state, such as ContinuePending, is treated as success.
                    default:
                        ret = 0;                        
                        break;

                }  // end of switch
                // Releases the controller's handle to the service.
                svc.Dispose();

                
            }
            catch (Exception ex)
            {
                // Covers failures of the constructor or the Status read, such as an unknown
                // service name; ret stays 1.
                emsg = " Exception Occured ... " + ex.Message;
            }
            return ret;
        }


    }
}
