/*
 * Enables or disables Task Scheduler tasks by name. Both public methods delegate to taskEnableSet,
 * which connects to the scheduler, walks the tasks in the root folder and updates each one whose
 * name matches. The result is true once at least one match has been updated, even when a later
 * step throws.
 */
using System;
using TaskScheduler;

namespace ASF900UtilityTool.Utility.ProcessUnit
{
    /// <summary>
    /// スケジュールタスクの有効/無効 (singleton), on the root folder of the Task Scheduler.
    /// </summary>
    public class SchTaskControl
    {
        private static SchTaskControl instance = null;

        public static SchTaskControl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SchTaskControl();
                }

                return (instance);
            }
        }

        //==================================================
        //処理概要: スケジュールタスク有効
        //引数    : taskName  タスク名
        //戻り値  : true: タスクあり false: タスクなし・エラー
        //==================================================
        public bool ScheduleStart(string taskName)
        {
            return taskEnableSet(taskName, true);
        }

        //==================================================
        //処理概要: スケジュールタスク無効(実行中なら停止)
        //引数    : taskName  タスク名
        //戻り値  : true: タスクあり false: タスクなし・エラー
        //==================================================
        public bool ScheduleStop(string taskName)
        {
            return taskEnableSet(taskName, false);
        }

        private bool taskEnableSet(string taskName, bool enable)
        {
            bool found = false;
            try
            {
                TaskSchedulerClass ts = new TaskSchedulerClass();
                // Passing Type.Missing for all four arguments connects to the local machine as the
                // current user.
                ts.Connect(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                ITaskFolder folder = ts.GetFolder("\\");

                // Flags 0 leave out hidden tasks. Subfolders are not searched, so a task stored in
                // a subfolder counts as not found.
                foreach (IRegisteredTask task in folder.GetTasks(0))
                {
                    // The name match is exact and case-sensitive. There is no break, so every
                    // matching task in the root folder is changed.
                    if (task.Name == taskName)
                    {
                        if (!enable)
                        {
                            // Running instances are stopped first, so disabling also ends a run
                            // already in progress. Enabling a task does not start it.
                            task.Stop(0);
                        }
                        task.Enabled = enable;
                        // This is set only after Enabled was assigned without throwing.
                        found = true;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("SchTaskControl(" + taskName + "): " + e.Message);
            }
            return found;
        }
    }
}
