// Stand-in for the Windows Task Scheduler service (the TaskSchedulerClass coclass of Task
// Scheduler 2.0), implementing the interfaces of the TaskScheduler library. The root folder holds
// one record file per registered task in the folder named by the environment variable
// ASF_TASKS_DIR, the file named after the task, one "Key=Value" a line:
//   Enabled=True|False
//   State=Ready|Running
// Nothing here runs the tasks; the records keep their state for the callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TaskScheduler
{
    public class TaskSchedulerClass : ITaskService
    {
        public string TargetServer => Environment.MachineName;

        public void Connect(object serverName = null, object user = null, object domain = null, object password = null) { }

        public ITaskFolder GetFolder(string Path)
        {
            if (Path != "" && Path != "\\")
                throw new FileNotFoundException("The system cannot find the file specified.", Path);
            return new TaskFolder();
        }
    }

    class TaskFolder : ITaskFolder
    {
        static string Folder => Environment.GetEnvironmentVariable("ASF_TASKS_DIR");

        public string Path => "\\";

        public IRegisteredTaskCollection GetTasks(int flags) => new RegisteredTaskCollection(
            Folder == null || !Directory.Exists(Folder) ? new RegisteredTask[0]
                : Directory.GetFiles(Folder).Select(f => new RegisteredTask(f)).ToArray());
    }

    class RegisteredTaskCollection : IRegisteredTaskCollection
    {
        readonly RegisteredTask[] tasks;

        public RegisteredTaskCollection(RegisteredTask[] tasks) { this.tasks = tasks; }

        public IEnumerator GetEnumerator() => tasks.GetEnumerator();
    }

    class RegisteredTask : IRegisteredTask
    {
        readonly string file;

        public RegisteredTask(string file) { this.file = file; }

        public string Name => System.IO.Path.GetFileName(file);

        public string Path => "\\" + Name;

        public bool Enabled
        {
            get { return bool.Parse(Read()["Enabled"]); }
            set { Write("Enabled", value.ToString()); }
        }

        public void Stop(int flags) => Write("State", "Ready");

        Dictionary<string, string> Read() => File.ReadAllLines(file).Where(l => l.Contains("="))
            .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));

        void Write(string key, string value)
        {
            var record = Read();
            record[key] = value;
            File.WriteAllLines(file, record.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
