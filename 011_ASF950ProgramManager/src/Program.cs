/*
 * Makes sure a process named ASF950ShutdownMonitor is running and then turns on selected Windows
 * scheduled tasks. Main polls the process list and records any match in the shared bActive flag.
 * If no match was found, it launches the monitor executable. It then calls taskSchedulerStart,
 * which connects to the Task Scheduler through COM and enables each listed task. Each stage
 * catches its own exceptions and prints the message, so a failure in one stage does not stop the
 * next.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Threading;
using TaskScheduler;


namespace ASF950ProgramManager
{
    class Program
    {
        /// <summary>
        /// Poll budget for Main; the loop counts it down to zero.
        /// </summary>
        static short rcnt = 10;
        /// <summary>
        /// Process name without the .exe extension, as GetProcessesByName expects.
        /// </summary>
        static string pName = "ASF950ShutdownMonitor";
        static string fname = @"C:\ASF900\tool\ASF950ShutdownMonitor\ASF950ShutdownMonitor.exe";
        /// <summary>
        /// Each entry is compared exactly against the Name of tasks returned from the scheduler
        /// folder.
        /// </summary>
        static string[] enable_task =
{
    "ASF950 check Shutdown"
};
        /// <summary>
        /// Once set to true by a poll, nothing resets it, so a single sighting is enough to skip
        /// the launch.
        /// </summary>
        static bool bActive = false;
        static void Main(string[] args)
        {
            try
            {
                // Ten polls, 10 ms apart, take about 100 ms; the loop keeps polling after a match
                // and stops only when rcnt reaches zero.
                while (rcnt > 0)
                {
                    if (Process.GetProcessesByName(pName).Length > 0)
                    {
                        bActive = true;
                    }
                    --rcnt;
                    Thread.Sleep(10);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            // The monitor is started only when none of the polls saw it.
            if (bActive == false)
            {
                try
                {
                    // The RunAs verb takes effect only through the shell, so the monitor starts as
                    // administrator; a failed start is only printed and task enabling still runs.
                    Process.Start(new ProcessStartInfo()
                    {
                        FileName = fname,
                        Verb = "RunAs",
                        CreateNoWindow = true,
                        UseShellExecute = true,
                        WindowStyle = ProcessWindowStyle.Minimized,
                    }
                        );
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }

            taskSchedulerStart();
        }

        /// <summary>
        /// Enables every task whose name is in enable_task, then waits briefly for each one to read
        /// back as enabled.
        /// </summary>
        private static void taskSchedulerStart()
        {

            // Per-task check budget; it is copied into cnt for each task name, so every task gets
            // the full ten checks.
            Int16 retry = 10;
            Int16 waittime = 10;

            try
            {
                TaskScheduler.TaskSchedulerClass scheduler = new TaskScheduler.TaskSchedulerClass();
                //タスクサービスに接続
                scheduler.Connect(Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                TaskScheduler.ITaskFolder folder = null;

                //タスクスケジューラのtaskフォルダを取得(ルートを指定に限る。)
                folder = scheduler.GetFolder("");

                TaskScheduler.IRegisteredTaskCollection taskcol = null;

                // Any failure in connecting or enabling ends in the catch below, which prints the
                // message as the other steps do.
                try
                {
                    foreach (string taskName in enable_task)
                    {
                        Int16 cnt = retry;
                        //タスクを取得
                        taskcol = folder.GetTasks(0);
                        //登録されているタスクをループで処理
                        foreach (TaskScheduler.IRegisteredTask task in taskcol)
                        {
                            //有効状態を設定
                            if (task.Name == taskName)
                            {
                                bool bEnableStart = task.Enabled;
                                task.Enabled = true;

                                // Waits at most ten checks of waittime (10) ms each, about 100 ms,
                                // stopping early once Enabled reads back true; if it never does,
                                // nothing is reported.
                                while (cnt > 0)
                                {
                                    Thread.Sleep(waittime);
                                    --cnt;
                                    if (task.Enabled == true)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Releases the COM reference to the task collection even when enabling throws.
                    if (taskcol != null)
                        Marshal.ReleaseComObject(taskcol);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

        }
    }
}
