// Stand-in for the Windows service manager (System.ServiceProcess.ServiceController), which Mono
// does not implement. Each installed service is a record file named after the service in the
// folder named by the environment variable ASF_SERVICES_DIR, one "Key=Value" a line:
//   Status=Stopped|Running|...   the current state
//   StartType=AUTO_START|DEMAND_START|DISABLED   read and set by the sc.exe stand-in (stubs/bin/sc)
//   Command=<shell command>      optional: what starting the service runs (its process is the service)
//   Pid=<pid>                    written while that process runs
// A name without a record is not installed and throws as on Windows.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1, StartPending = 2, StopPending = 3, Running = 4, ContinuePending = 5, PausePending = 6, Paused = 7,
    }

    public class TimeoutException : SystemException
    {
        public TimeoutException(string message) : base(message) { }
    }

    public class ServiceController : IDisposable
    {
        static string Folder => Environment.GetEnvironmentVariable("ASF_SERVICES_DIR");
        readonly string name;
        readonly string machineName;

        public ServiceController(string name) : this(name, ".") { }

        public ServiceController(string name, string machineName)
        {
            this.name = name;
            this.machineName = machineName;
        }

        public static ServiceController[] GetServices() =>
            Folder == null || !Directory.Exists(Folder) ? new ServiceController[0]
                : Directory.GetFiles(Folder).Select(f => new ServiceController(Path.GetFileName(f))).ToArray();

        public string ServiceName
        {
            get { Read(); return name; }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                var record = Read();
                var status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), record["Status"]);
                string pid;
                if (status != ServiceControllerStatus.Stopped && record.TryGetValue("Pid", out pid) && !Alive(pid))
                {
                    // The service's process has ended, so the service has stopped.
                    status = ServiceControllerStatus.Stopped;
                    record.Remove("Pid");
                    Write(record, status);
                }
                return status;
            }
        }

        public void Start()
        {
            if (Status != ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("An instance of the service " + name + " is already running.");
            var record = Read();
            string command;
            if (record.TryGetValue("Command", out command))
            {
                var info = new ProcessStartInfo("/bin/sh", "-c \"exec </dev/null >/dev/null 2>&1; exec " + command.Replace("\"", "\\\"") + "\"")
                {
                    UseShellExecute = false,
                };
                record["Pid"] = Process.Start(info).Id.ToString();
            }
            Write(record, ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            if (Status == ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("Cannot stop " + name + " service on computer '" + machineName + "'.");
            var record = Read();
            string pid;
            if (record.TryGetValue("Pid", out pid))
            {
                // Asks the service's process to end; Status turns Stopped once it has.
                Process.Start(new ProcessStartInfo("kill", "-TERM " + pid) { UseShellExecute = false }).WaitForExit();
                Write(record, ServiceControllerStatus.StopPending);
            }
            else
            {
                Write(record, ServiceControllerStatus.Stopped);
            }
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow >= end)
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(100);
            }
        }

        public void Dispose() { }

        string RecordPath => Folder == null ? null : Path.Combine(Folder, name);

        Dictionary<string, string> Read()
        {
            if (RecordPath == null || !File.Exists(RecordPath))
                throw new InvalidOperationException("Service " + name + " was not found on computer '" + machineName + "'.");
            return File.ReadAllLines(RecordPath).Where(l => l.Contains("="))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        void Write(Dictionary<string, string> record, ServiceControllerStatus status)
        {
            record["Status"] = status.ToString();
            File.WriteAllLines(RecordPath, record.Select(kv => kv.Key + "=" + kv.Value));
        }

        // A process is alive while /proc lists it and it is not a zombie.
        static bool Alive(string pid)
        {
            try
            {
                var stat = File.ReadAllText("/proc/" + pid + "/stat");
                return stat[stat.LastIndexOf(')') + 2] != 'Z';
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
