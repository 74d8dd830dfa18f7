/*
 * Starts a program or Windows service when no process with the program's file name is running,
 * retrying a set number of times. Main reads the path, login flag, retry count and optional
 * service name from the arguments and logs them. It then calls login_check and, only if that
 * passes, program_check. program_check uses program_start when no service name is given and
 * service_start otherwise, waiting one second between failed attempts. Failures come back through
 * a ref error string that Main logs as fatal, and exceptions are caught and logged rather than
 * ending the process.
 */
using System;
using System.Security.Principal;
using System.ServiceProcess;

namespace ASF950ProgramManager
{
    class Program
    {
        /// <summary>
        /// One log4net logger, named after the Program type and shared by every method here.
        /// </summary>
        private static readonly log4net.ILog logger =
          log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// args0 : program full path
        /// args1 : login check ('1':Required)
        /// args2 : retry cnt
        /// args3 : service name (optional)
        /// </summary>
        /// <param name="args"></param>
        static void Main(string[] args)
        {
            // These placeholders stay in place when args is too short, so the catch message shows
            // which argument was missing. For example, with one argument args[1] throws, and the
            // message keeps "args2 error" and "args3 error".
            string pPath = @"args1 error";
            string pName = pPath;
            string login = @"args2 error";
            string rcnt = @"args3 error";
            string svcName = string.Empty;
            short rtryCnt = 10;
            string emsg = string.Empty;
            try
            {
                int args_cnt = args.Length;

                // Fewer than three arguments throw IndexOutOfRangeException here, which the catch
                // below logs. Arguments beyond the fourth are ignored.
                pPath = args[0];
                login = args[1];
                rcnt = args[2];
                if (args_cnt >= 4)
                {
                    svcName = args[3];
                }

               // The process name to look for is the file name without folder or extension, so a
               // path ending in Tool.exe gives Tool. The service route also looks for this process
               // name.
               pName = System.IO.Path.GetFileNameWithoutExtension(pPath);
               // Non-numeric text throws FormatException, and values outside -32768..32767 throw
               // OverflowException. Both end in the catch below, before program_check runs.
               rtryCnt = Convert.ToInt16(rcnt);

               string ssCode = @"ASF950ProgramMonitor Start [" + pName + "] ";
  
                // With more than four arguments neither case matches, and only the program name is
                // logged.
                switch(args_cnt)
                {
                    case 3:
                       ssCode += login + " " + rcnt;
                       break;
                    case 4:
                       ssCode += login + " " + rcnt + " " + svcName;
                       break;
                }
                logger.Info(ssCode);


                // False means the flag was "1" and no user name was found, so nothing is started.
                if (!login_check(login))
                {
                    logger.Debug(@"Not Login --- Exit");
                    return;
                }


                if (!program_check(pName, pPath, rtryCnt, svcName, ref emsg))
                {
                    logger.Fatal(emsg);
                    return;
                }


                logger.Info(@"ASF950ProgramMonitor End [" + pName + @"]");
            }
            catch (Exception ex)
            {
                emsg = @"ASF950ProgramMonitor[" + pName + @"][" + login + @"][" + rcnt + @"] Exception Occured..." + ex.Message;
                logger.Fatal(emsg);
            }
        }

        /// <summary>
        /// Returns false only when the flag is exactly "1" and the user name is null or empty. Any
        /// other flag value, including "0", skips the check and returns true.
        /// </summary>
        private static bool login_check(string login)
        {
            bool login_flag = true;
            const string login_no = "1";

            if (login == login_no) //  1:Required
            {
                string userName = Environment.UserName;

                if (userName != null && userName != string.Empty)
                {
                    logger.Debug(@"Login User : " + userName);
                }
                else
                {
                    login_flag = false;
                }
            }

            return login_flag;
        }

        /// <summary>
        /// Returns true if the process is already running or a start succeeds within the budget
        /// rcnt, and each attempt uses one count. With rcnt 3 on the program route, the first
        /// attempt fails (2 left), a loop attempt fails (1 left, wait 1 s), and the next fails (0
        /// left). emsg then gets the retry-over suffix and false is returned. With rcnt 0 or below,
        /// only the initial attempt is made.
        /// </summary>
        private static bool program_check(string pName, string pPathName, short rcnt, string svcName, ref string emsg)
        {
            bool pStart = true;

            emsg = string.Empty;
            const int _1SEC = 1000;

            try
            {

                if (svcName == string.Empty)
                {
                    string ssCode = @"ASF950ProgramMonitor ---> [" + pPathName + @"] ";

                    System.Diagnostics.Process[] localByName = System.Diagnostics.Process.GetProcessesByName(pName);

                    // Already running: nothing is started and emsg stays empty.
                    if (localByName.Length > 0)
                        return true;

                    logger.Info(ssCode + "Start");
                    if (program_start(pPathName, ref emsg))
                    {
                        pStart = true;
                        logger.Info(ssCode + "Started");
                        return true;
                    }
                    // The first attempt counts against the budget. If it used the last count,
                    // pStart becomes false and the loop is skipped.
                    rcnt = (short)(rcnt-1);
                    pStart = rcnt > 0;
                    logger.Error(ssCode + emsg);
                    System.Threading.Thread.Sleep(_1SEC); 

                    // Each pass checks the process list first, so a program that came up late ends
                    // the loop with pStart still true.
                    while ( rcnt > 0 )
                    {
                        //----check
                        localByName = System.Diagnostics.Process.GetProcessesByName(pName);

                        if (localByName.Length == 0) // Not Started
                        {
                            // Success means only that the launch call did not throw. Whether the
                            // process stays up is seen at the next check.
                            if (program_start(pPathName, ref emsg))
                            {
                                pStart = true;
                                logger.Info(ssCode + "Started");
                                return true;
                            }
                            rcnt = (short)(rcnt-1);
                            if (rcnt > 0)
                            {
                                logger.Error(ssCode + emsg);
                                System.Threading.Thread.Sleep(_1SEC); 
                            }
                            else
                            {
                                emsg = ssCode + emsg  +  " [Retry Over Times]";
                                pStart = false;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    return pStart;
                }
                else
                {
                    const int SVC_START_FAIL = -1;
                    const int SVC_START_RETRY = 1;

                    string ssCode = @"ASF950ProgramMonitor ---> [" + svcName + @"] ";

                    // Whether the service is up is judged by a process named pName, not by the
                    // service's reported status.
                    System.Diagnostics.Process[] localByName = System.Diagnostics.Process.GetProcessesByName(pName);

                    if (localByName.Length > 0)
                        return true;

                    logger.Info(ssCode + "Start");
                    int ret = service_start(svcName, ref emsg);
                    // Only 0 returns here. Both -1 (timeout) and 1 (another failure or a stop
                    // pending) fall through to the same countdown.
                    switch (ret)
                    {
                        case 0: // started
                            pStart = true;
                            logger.Info(ssCode + "Started");
                            return true;
                        case SVC_START_FAIL: // fail -> Retry
                            break;
                        case SVC_START_RETRY: // retry
                            break;
                    }
                    rcnt = (short)(rcnt - 1);
                    pStart = rcnt > 0;
                    // Unlike on the program route, the wait comes before the error log and runs
                    // even when no count remains.
                    System.Threading.Thread.Sleep(_1SEC);

                    logger.Error(ssCode + emsg);

                    // When the count reaches zero, the retry-over line is logged here instead of
                    // being added to emsg. Main's fatal line then shows emsg as last set.
                    while (rcnt > 0)
                    {
                        //----check
                        localByName = System.Diagnostics.Process.GetProcessesByName(pName);

                        if(localByName.Length > 0)
                            break;

                        ret = service_start(svcName, ref emsg);
                        switch (ret)
                        {
                            case 0:
                                pStart = true; // started
                                logger.Info(ssCode + "Started:" + rcnt);
                                return true;
                            case SVC_START_FAIL: // fail -> Retry
                                        break;
                            case SVC_START_RETRY: // retry
                                        break;
                        }

                        rcnt = (short)(rcnt-1);
                        if (rcnt > 0)
                        {
                            logger.Error(ssCode + emsg);
                            System.Threading.Thread.Sleep(_1SEC);
                        }
                        else
                        {
                            logger.Error(ssCode + emsg + "  [Retry Over Times]");
                            pStart = false;
                            break;
                        }
                        
                        // Each loop pass can make two start attempts, above and here, and each
                        // uses up one count.
                        if (service_start(svcName, ref emsg) == 0)
                        {
                            pStart = true; // started
                            logger.Info(ssCode + "Started");
                            return true;
                        }
                        rcnt = (short)(rcnt-1);
                        if (rcnt > 0)
                        {
                            logger.Error(ssCode + emsg);
                            System.Threading.Thread.Sleep(_1SEC);
                        }
                        else
                        {
                            logger.Error(ssCode + emsg + "  [Retry Over Times]");
                            pStart = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here, for example from GetProcessesByName, becomes false with its
                // own emsg. It is logged here and again by Main.
                pStart = false;
                emsg = @"ASF950ProgramMonitor[" + pName + "] Exception Occured ... " + ex.Message;
                logger.Fatal(emsg);
            }
            return pStart;
        }

        /// <summary>
        /// Returns true if Process.Start does not throw. On failure, emsg gets the exception text.
        /// </summary>
        private static bool program_start(string pPathName, ref string emsg)
        {
            bool pStart = false;
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = pPathName;
                p.Start();
                // Close releases this component's hold on the process without ending the launched
                // program.
                p.Close();
                pStart = true;
            }
            catch (Exception ex)
            {
                emsg = " Exception Occured ... " + ex.Message;
            }
            return pStart;
        }


        /// <summary>
        ///  Service Start
        /// </summary>
        /// <param name="svcName"></param>
        /// <param name="emsg"></param>
        /// <returns>
        ///  0 : start success (already started)
        /// -1 : start fail
        ///  1 : retry
        /// </returns>
        private static int service_start(string svcName, ref string emsg)
        {
            // Starts at 1, so a non-timeout exception from Start, or one from reading Status,
            // yields the retry code 1 with emsg set.
            int ret = 1;
            try
            {
                // One minute: TimeSpan(days, hours, minutes, seconds, milliseconds) with minutes
                // set to 1.
                TimeSpan timeout = new TimeSpan(0, 0, 1, 0, 0); //day,hour,min,sec 
                ServiceController sc = new ServiceController(svcName);

                switch (sc.Status)
                {
                    case ServiceControllerStatus.Stopped:
                        // Service start
                        try
                        {
                            sc.Start();
                            // Blocks for up to one minute. A timeout gives -1 without changing
                            // emsg, so callers log whatever emsg held before.
                            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
                            ret = 0;
                        }
                        catch (System.ServiceProcess.TimeoutException) //time out - retry
                        {
                            ret = -1;
                        }
                        catch (Exception ex)
                        {
                            emsg = " Exception Occured ... " + ex.Message;
                        }
                        break;

                    // Every status other than Stopped and StopPending returns 0. A pending or
                    // paused service therefore counts as started, and no call is made.
                    case ServiceControllerStatus.StartPending:// - 실행이 보류중
                    case ServiceControllerStatus.Running:
                        ret = 0; // already started
                        break;

                    case ServiceControllerStatus.PausePending:// - 일시중지가 보류중
                    case ServiceControllerStatus.Paused:
                        ret = 0;
                        break;

                    // A stopping service cannot be started yet: retry.
                    case ServiceControllerStatus.StopPending:
                        ret = 1;
                        break;

                    // Any status not listed, such as ContinuePending, also counts as started.
                    default:
                        ret = 0;
                        break;

                }
                sc.Dispose();
            }
            catch (Exception ex)
            {
                emsg = " Exception Occured ... " + ex.Message;
            }

            return ret;
        }
    }
}
