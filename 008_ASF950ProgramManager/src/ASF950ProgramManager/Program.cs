/*
 * Prepares the machine for a restart and then restarts it: Main disables a fixed list of scheduled
 * tasks in the root Task Scheduler folder, stops a fixed list of Windows services, and finally
 * runs shutdown.exe with a restart argument. The three steps run strictly in that order and share
 * only the static retry count and poll interval. The task and service steps catch every exception
 * internally, so a failure there never keeps the restart from being issued. After acting on an
 * item, each stop step polls it, capping the wait at about five seconds per item (ten half-second
 * sleeps).
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.ServiceProcess;
using TaskScheduler;

namespace ASF950ProgramManager
{
    class Program
    {
        /******************************************
         *  定数定義
         ******************************************/
        static short MAX_RETRY_COUNT = 10;
        /// <summary>
        /// Poll interval in milliseconds; with MAX_RETRY_COUNT it caps each task or service wait at
        /// 10 × 500 ms = 5 s.
        /// </summary>
        static short CHECK_INTERVAL = 500;
        /// <summary>
        /// Compared with == against IRegisteredTask.Name, so matching is exact and case-sensitive,
        /// and only tasks in the root folder are checked.
        /// </summary>
        static string[] check_disable_task =
        {
            "ASF950 Fvcheck",
            "ASF950 check EXT01",
            "ASF950 check MSM",
            "ASF950 check BM",
            "ASF950 check Shutdown",
            "ASF950 check BRK01",
            "ASF950 check BRK03",
            "ASF950 check EXT06",
            "ASF950 check IOManager",
            "ASF950 check PPS",

        };
        /// <summary>
        /// Names handed to ServiceController; services are handled one at a time in array order,
        /// and each is polled until it is stopped or out of retries before the next is requested.
        /// </summary>
        static string[] check_service =
        {
            "ASF950_BRK01",
            "ASF950_BRK03",
            "ASF950_BrokerManager",
            "ASF950_EXT01",
            "ASF950_EXT06",
            "ASF950_MSM",
            "ASF950_PPS",
            "ASF950_httpd",
            "ASF950_Redis",
            "ASF950_IOManager",
            "postgresql-x64-10",

        };

        static void Main(string[] args)
        {

            taskSchedulerStop();

            serviceStop();


            serverRestart();

        }

        /// <summary>
        /// For each listed name, fetches the root folder's tasks again, stops any running instance
        /// of a matching task and clears its Enabled flag, then polls Enabled until it reads false.
        /// Every error is swallowed.
        /// </summary>
        private static void taskSchedulerStop()
        {

            short retry = Program.MAX_RETRY_COUNT;
            short waittime = Program.CHECK_INTERVAL;

            ITaskService oService = null;
            ITaskFolder oTaskFolder = null;
            IRegisteredTaskCollection oTasks = null;

            try
            {

                // TaskService インスタンス生成
                oService = new TaskSchedulerClass();

                // TaskService 接続
                oService.Connect();

                // 対象フォルダ取得
                oTaskFolder = oService.GetFolder("\\");

                // フォルダに登録済みのタスク取得
                try
                {

                    foreach (string taskName in Program.check_disable_task)
                    {

                        // The retry budget is per listed name: cnt starts again at 10 for each
                        // entry.
                        short cnt = retry;

                        // Flags 0 leaves hidden tasks out of the enumeration, so a hidden task
                        // with a listed name is never disabled.
                        oTasks = oTaskFolder.GetTasks(0);

                        foreach (IRegisteredTask oTask in oTasks)
                        {
                            if (oTask.Name == taskName)
                            {
                                bool enable = oTask.Enabled;

                                try
                                {
                                    // Disabling only blocks future triggers, so running instances
                                    // are ended first with Stop, whose flags argument is reserved
                                    // and passed as 0.
                                    oTask.Stop(0);
                                    oTask.Enabled = false;
                                }
                                catch (System.Exception)
                                {
                                    // A task that cannot be stopped or disabled is passed over, so
                                    // the tasks after it are still disabled.
                                    continue;
                                }

                                // Waits for Enabled to read false, at most 10 × 500 ms = 5 s; on
                                // timeout the loop simply moves on to the remaining tasks.
                                while (cnt > 0)
                                {
                                    System.Threading.Thread.Sleep(waittime);
                                    cnt--;

                                    if (oTask.Enabled == false) { break; }

                                }

                            }

                        }

                    }
                }
                finally
                {
                    // Releases the COM collection held in oTasks when the loop ends or throws.
                    if(oTasks != null)
                    {
                        Marshal.ReleaseComObject(oTasks);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// For each listed service, repeatedly reads its status through a fresh ServiceController
        /// and requests a stop while the status is not Stopped.
        /// </summary>
        private static void serviceStop()
        {
            short retry = Program.MAX_RETRY_COUNT;
            short waittime = Program.CHECK_INTERVAL;

            try
            {
                foreach (string svcName in Program.check_service)
                {
                    short cnt = retry;
                    // Raises the budget to 11, so a service gets up to 11 stop requests with 10
                    // half-second sleeps between them; a service still running after the 11th
                    // request is left as it is.
                    cnt++;

                    while (true)
                    {
                        try
                        {

                            // A new controller on each pass gives a fresh Status, since
                            // ServiceController caches status until Refresh is called.
                            ServiceController srvContllor = new ServiceController(svcName);
                            if (srvContllor != null)
                            {
                                //サービス停止
                                if (srvContllor.Status != ServiceControllerStatus.Stopped)
                                {
                                    // Disposed before svcStop, which opens its own controller.
                                    srvContllor.Dispose();

                                    svcStop(svcName);

                                    cnt--;
                                    if (cnt == 0) break;

                                    System.Threading.Thread.Sleep(waittime);
                                    continue;
                                }
                                srvContllor.Dispose();

                            }
                            // Reached once the status is Stopped, so handling moves on to the next
                            // service.
                            break;
                        }
                        catch (Exception ex)
                        {
                            // A status read that throws, for example for a service that is not
                            // installed, skips to the next service instead of retrying.
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Sends one stop request and returns without waiting; any error, such as a service that
        /// cannot be stopped, is swallowed, and serviceStop's polling decides what happens next.
        /// </summary>
        private static void svcStop(string svcName)
        {

            ServiceController servicecontroller = null;

            try
            {
                servicecontroller = new ServiceController(svcName);

                servicecontroller.Stop();
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (servicecontroller != null)
                    servicecontroller.Dispose();

            }

        }

        /// <summary>
        /// Launches the restart command ten times, one second apart, unless the process is ended
        /// first; exceptions from shutdownFunc are not caught here.
        /// </summary>
        static void serverRestart()
        {
            short retry = Program.MAX_RETRY_COUNT;
            short waittime = 1000;

            while (retry > 0)
            {
                shutdownFunc("r");
                System.Threading.Thread.Sleep(waittime);
                retry--;
            }
        }

        /// <summary>
        /// Mode "s" shuts down and "r" restarts, both after a one-second timeout; any other mode
        /// returns without starting a process, and the started process is never waited on.
        /// </summary>
        static void shutdownFunc(string mode)
        {
            ProcessStartInfo ps = new ProcessStartInfo();

            //起動するファイル
            ps.FileName = "shutdown.exe";

            // shutdownコマンドのパラメータの設定
            if (mode == "s")
            {
                ps.Arguments = "-s -t 1";
            }
            else if (mode == "r")
            {
                ps.Arguments = "-r -t 1";
            }
            else
            {
                return;
            }

            ps.CreateNoWindow = true;

            //起動
            Process.Start(ps);

        }

        /// <summary>
        /// Starts cmd minimized, with elevation requested through the RunAs verb; an empty para
        /// leaves Arguments unset. Any exception from the start, such as a declined elevation
        /// prompt, is only printed to the console.
        /// </summary>
        static void cmdExecute(string cmd, string para)
        {

            try
            {
                Console.WriteLine(cmd);
                Console.WriteLine(para);


                //作成するプロセスの情報を設定する
                System.Diagnostics.ProcessStartInfo psi =
                  new System.Diagnostics.ProcessStartInfo();
                //ファイル名を設定する
                psi.FileName = cmd;
                //起動する処理に管理者実行権限を与える
                psi.Verb = "RunAs";

                if (para != "")
                {
                    //起動パラメータを設定する
                    psi.Arguments = para;
                }

                //MSDN参照：ウインドウの表示状態を設定する
                psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Minimized;

                //プロセスを作成する
                System.Diagnostics.Process.Start(psi);

            }
            catch (Exception ex)
            {

                Console.WriteLine(ex.Message);
            }

        }
    }
}
