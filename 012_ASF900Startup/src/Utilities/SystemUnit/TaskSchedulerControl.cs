using System;
using System.Collections.Generic;
using System.Threading;
using TaskScheduler;

namespace ASF900Startup.Utilities.SystemUnit
{
    /// <summary>
    /// Checks and enables the product's tasks in the root folder of the Task Scheduler.
    /// </summary>
    internal static class TaskSchedulerControl
    {
        private const int WAIT_TIME = 500;

        /// <summary>
        /// Waits, up to retry times, until every named task is registered. emsg names those still
        /// missing, and stays empty when all are there.
        /// </summary>
        public static void TaskRegistCheck(string[] names, short retry, ref string emsg)
        {
            List<string> missing = new List<string>(names);
            try
            {
                for (short cnt = 0; cnt < retry && missing.Count > 0; cnt++)
                {
                    if (cnt > 0)
                    {
                        Thread.Sleep(WAIT_TIME);
                    }
                    foreach (IRegisteredTask task in RootFolder().GetTasks(0))
                    {
                        missing.Remove(task.Name);
                    }
                }
            }
            catch (Exception e)
            {
                emsg = e.Message;
                return;
            }
            if (missing.Count > 0)
            {
                emsg = "not registered: " + string.Join(",", missing);
            }
        }

        /// <summary>
        /// Enables each named task and waits, up to retry times, until it reads enabled. emsg
        /// names the tasks that are missing or stay disabled, and stays empty when all are enabled.
        /// </summary>
        public static void TaskEnable(string[] names, short retry, ref string emsg)
        {
            List<string> failed = new List<string>();
            try
            {
                ITaskFolder folder = RootFolder();
                foreach (string name in names)
                {
                    bool enabled = false;
                    foreach (IRegisteredTask task in folder.GetTasks(0))
                    {
                        if (task.Name == name)
                        {
                            task.Enabled = true;
                            for (short cnt = 0; cnt < retry && !(enabled = task.Enabled); cnt++)
                            {
                                Thread.Sleep(WAIT_TIME);
                            }
                        }
                    }
                    if (!enabled)
                    {
                        failed.Add(name);
                    }
                }
            }
            catch (Exception e)
            {
                emsg = e.Message;
                return;
            }
            if (failed.Count > 0)
            {
                emsg = "not enabled: " + string.Join(",", failed);
            }
        }

        private static ITaskFolder RootFolder()
        {
            ITaskService service = new TaskSchedulerClass();
            service.Connect();
            return service.GetFolder("\\");
        }
    }
}
