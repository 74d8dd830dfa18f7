/*
 * Runs several builds of ASF950ProgramManager under Mono, with environment variables that send
 * service, task and shutdown calls to files in a temporary folder. It then checks those files, the
 * marker files touched by started scripts, and the program log. Env builds that environment with
 * stubs/bin first on PATH. Record reads or overwrites one service or task record, and RunLogged
 * returns only the log text a run appended. RunAs and Script create running processes and
 * startable programs with chosen names, and Appears waits for a marker. PpsKeeperTests reuses
 * these helpers for part 006.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ASF.Tests
{
    /// <summary>
    /// The program managers 006, 007, 008, 011 and 015, run under Mono as the README starts them,
    /// with the service-manager and Task Scheduler stand-ins and stubs/bin on PATH.
    /// </summary>
    public class ProgramManagerTests
    {
        static string Exe(string part) => Repo.Exe(part, "ASF950ProgramManager.exe");

        /// <summary>
        /// stubs/bin goes first on PATH so its commands win over the system's; the services and
        /// tasks folders are created here, while the shutdown log is only named.
        /// </summary>
        internal static Dictionary<string, string> Env(string dir) => new Dictionary<string, string>
        {
            ["PATH"] = Repo.Stubs("bin") + ":" + Environment.GetEnvironmentVariable("PATH"),
            ["ASF_SERVICES_DIR"] = Directory.CreateDirectory(Path.Combine(dir, "services")).FullName,
            ["ASF_TASKS_DIR"] = Directory.CreateDirectory(Path.Combine(dir, "tasks")).FullName,
            ["ASF_SHUTDOWN_LOG"] = Path.Combine(dir, "shutdown.log"),
        };

        /// <summary>
        /// kind is the env key that names the folder; when text is given the record is written
        /// first, so one call both sets and returns it.
        /// </summary>
        internal static string Record(Dictionary<string, string> env, string kind, string name, string text = null)
        {
            var file = Path.Combine(env[kind], name);
            if (text != null) File.WriteAllText(file, text);
            return File.ReadAllText(file);
        }

        /// <summary>Runs a program manager and returns the lines it added to its log beside the exe.</summary>
        internal static string RunLogged(string part, string dir, Dictionary<string, string> env, params string[] args)
        {
            var log = Path.Combine(Path.GetDirectoryName(Exe(part)), "ASF950ProgramManager.log");
            // The length before the run is the read offset; for example, a 500-byte log grown to
            // 620 yields the last 120 bytes.
            var before = File.Exists(log) ? new FileInfo(log).Length : 0;
            Assert.Equal(0, Proc.Mono(Exe(part), dir, env, args).ExitCode);
            // FileShare.ReadWrite lets the log be opened even if a writer still holds it.
            using (var s = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                s.Seek(before, SeekOrigin.Begin);
                return new StreamReader(s).ReadToEnd();
            }
        }

        /// <summary>A running process whose executable file is named <paramref name="name"/>, as Mono names processes.</summary>
        static Process RunAs(string dir, string name)
        {
            // A copy of /bin/sleep under the wanted name runs for 60 s as a process with that
            // name.
            var exe = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "running")).FullName, name);
            File.Copy("/bin/sleep", exe);
            return Proc.Start(exe, dir, null, "60");
        }

        static string Script(string path, string body)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // Mode 755 makes the script executable, so the program manager can start it.
            Proc.Run("chmod", "/", null, 10000, "755", path);
            return path;
        }

        static bool Appears(string file)
        {
            // Waits up to 5 s (50 × 100 ms), because a started script runs on its own.
            for (var i = 0; i < 50 && !File.Exists(file); i++) Thread.Sleep(100);
            return File.Exists(file);
        }

        [Fact]
        public void Part007StartsAProgramThatIsNotRunning()
        {
            var dir = Repo.TempDir();
            var program = Script(Path.Combine(dir, "watched"), "touch " + Path.Combine(dir, "started"));

            // Arguments are the program path, then 1 and 3; the script touching "started" proves
            // it ran.
            var log = RunLogged("007_ASF950ProgramManager", dir, Env(dir), program, "1", "3");

            Assert.True(Appears(Path.Combine(dir, "started")));
            Assert.Contains("ASF950ProgramMonitor End [watched]", log);
        }

        [Fact]
        public void Part007LeavesARunningProgramAlone()
        {
            var dir = Repo.TempDir();
            var program = Script(Path.Combine(dir, "watched"), "touch " + Path.Combine(dir, "started"));
            // While a process named watched runs, the manager must not start the script, and
            // "started" must still be missing 500 ms later.
            using (var running = RunAs(dir, "watched"))
            {
                RunLogged("007_ASF950ProgramManager", dir, Env(dir), program, "0", "3");
                running.Kill();
            }

            Thread.Sleep(500);
            Assert.False(File.Exists(Path.Combine(dir, "started")));
        }

        [Theory]
        [InlineData("2", @"FATAL ASF950ProgramManager.Program - ASF950ProgramMonitor ---> \[.*/missing\]  Exception Occured .* \[Retry Over Times\]", null)]
        [InlineData("1", @"FATAL ASF950ProgramManager.Program -  Exception Occured", null)] // the first start used the last try
        [InlineData("2", @"FATAL ASF950ProgramManager.Program -  Exception Occured ... Service ASF950_Missing was not found", "ASF950_Missing")] // service mode, not installed
        public void Part007ReportsAProgramThatDoesNotStartWithinItsTries(string tries, string fatal, string service)
        {
            var dir = Repo.TempDir();
            // The path does not exist, and a null service name is dropped, giving 3 or 4
            // arguments.
            var args = new[] { Path.Combine(dir, "missing"), "0", tries, service }.Where(a => a != null).ToArray();

            var log = RunLogged("007_ASF950ProgramManager", dir, Env(dir), args);

            Assert.Matches(fatal, log);
            // When the start fails, no End line may be logged.
            Assert.DoesNotContain("End [missing]", log);
        }

        [Fact]
        public void Part007StartsAStoppedServiceInServiceMode()
        {
            var dir = Repo.TempDir();
            var env = Env(dir);
            // The fourth argument names a service whose record says Stopped, and the run must
            // rewrite it to Running.
            Record(env, "ASF_SERVICES_DIR", "ASF950_IOManager", "Status=Stopped\n");

            var log = RunLogged("007_ASF950ProgramManager", dir, env, Path.Combine(dir, "ASF950IOManager.exe"), "0", "3", "ASF950_IOManager");

            Assert.Contains("Status=Running", Record(env, "ASF_SERVICES_DIR", "ASF950_IOManager"));
            Assert.Contains("[ASF950_IOManager] Started", log);
        }

        [Fact]
        public void Part008DisablesTheCheckTasksStopsTheServicesPostgresLastAndRestarts()
        {
            var dir = Repo.TempDir();
            var env = Env(dir);
            var tasks = new[] { "ASF950 Fvcheck", "ASF950 check Shutdown", "ASF950 check PPS" };
            // Only the three ASF950 tasks must become disabled and Ready; Other keeps
            // Enabled=True.
            foreach (var t in tasks.Concat(new[] { "Other" })) Record(env, "ASF_TASKS_DIR", t, "Enabled=True\nState=Running\n");
            var services = new[] { "ASF950_BRK01", "ASF950_MSM", "ASF950_IOManager", "postgresql-x64-10" };
            foreach (var s in services) Record(env, "ASF_SERVICES_DIR", s, "Status=Running\n");

            Assert.Equal(0, Proc.Mono(Exe("008_ASF950ProgramManager"), dir, env).ExitCode);

            foreach (var t in tasks) Assert.Equal("Enabled=False\nState=Ready\n", Record(env, "ASF_TASKS_DIR", t));
            Assert.Contains("Enabled=True", Record(env, "ASF_TASKS_DIR", "Other"));
            foreach (var s in services) Assert.Equal("Status=Stopped\n", Record(env, "ASF_SERVICES_DIR", s));
            // The write times of the service records give their order: postgresql-x64-10 must be
            // written no earlier than any other.
            var stopped = services.Select(s => File.GetLastWriteTimeUtc(Path.Combine(env["ASF_SERVICES_DIR"], s))).ToArray();
            Assert.Equal(stopped.Max(), stopped.Last());
            // The shutdown command must be logged exactly 10 times.
            Assert.Equal(Enumerable.Repeat("shutdown -r -t 1", 10), File.ReadAllLines(env["ASF_SHUTDOWN_LOG"]));
        }

        /// <summary>
        /// The monitor as 011 and 015 start it, C:\ASF900\tool\ASF950ShutdownMonitor\ASF950ShutdownMonitor.exe,
        /// through the shell (as administrator): Mono's shell start drops the drive letter.
        /// </summary>
        static void Monitor(string marker) =>
            Script("/ASF900/tool/ASF950ShutdownMonitor/ASF950ShutdownMonitor.exe", "touch " + marker);

        [Fact]
        public void Part011StartsTheMonitorAndEnablesItsCheckTask()
        {
            var dir = Repo.TempDir();
            var env = Env(dir);
            // The script sits at a fixed path under the root and is rewritten by each test that
            // calls Monitor, each time with its own marker.
            Monitor(Path.Combine(dir, "started"));
            // The check task starts disabled and must end as Enabled=True.
            Record(env, "ASF_TASKS_DIR", "ASF950 check Shutdown", "Enabled=False\n");

            Assert.Equal(0, Proc.Mono(Exe("011_ASF950ProgramManager"), dir, env).ExitCode);

            Assert.True(Appears(Path.Combine(dir, "started")));
            Assert.Equal("Enabled=True\n", Record(env, "ASF_TASKS_DIR", "ASF950 check Shutdown"));
        }

        [Fact]
        public void Part015StartsTheMonitorOnlyWhenItIsNotRunning()
        {
            var dir = Repo.TempDir();
            Monitor(Path.Combine(dir, "started"));
            // While a process named ASF950ShutdownMonitor runs, 015 must not start the script;
            // once that process is killed, a second run must start it.
            using (var running = RunAs(dir, "ASF950ShutdownMonitor"))
            {
                Assert.Equal(0, Proc.Mono(Exe("015_ASF950ProgramManager"), dir, null).ExitCode);
                running.Kill();
            }
            Thread.Sleep(500);
            Assert.False(File.Exists(Path.Combine(dir, "started")));

            Assert.Equal(0, Proc.Mono(Exe("015_ASF950ProgramManager"), dir, null).ExitCode);

            Assert.True(Appears(Path.Combine(dir, "started")));
        }
    }

    /// <summary>
    /// 006 keeps the service up unless a process named PPS runs; other parts' server tests run
    /// such processes, so this runs in their collection, one at a time.
    /// </summary>
    [Collection("servers")]
    public class PpsKeeperTests
    {
        [Theory]
        [InlineData("Status=Stopped\nStartType=AUTO_START\n", "Status=Running", "Active Check ---> [ASF950_PPS] Started")]
        [InlineData("Status=Stopped\nStartType=DEMAND_START\n", "Status=Stopped", "ASF950_PPS < Demand")]
        [InlineData(null, null, "ASF950_PPS < nothing > ... Service ASF950_PPS was not found")]
        [InlineData("Status=StopPending\nStartType=AUTO_START\n", "Status=StopPending", "ASF950_PPS Start error")] // stuck stopping: no try starts it
        public void Part006StartsTheStoppedPpsServiceUnlessDemandStartOrNotInstalled(string record, string after, string logged)
        {
            var dir = Repo.TempDir();
            var env = ProgramManagerTests.Env(dir);
            // A null record means no file exists, which the not-installed case relies on.
            if (record != null) ProgramManagerTests.Record(env, "ASF_SERVICES_DIR", "ASF950_PPS", record);

            var log = ProgramManagerTests.RunLogged("006_ASF950ProgramManager", dir, env);

            Assert.Contains(logged, log);
            // When no after-state is given, the start error line must also appear in the log.
            if (after != null) Assert.Contains(after, ProgramManagerTests.Record(env, "ASF_SERVICES_DIR", "ASF950_PPS"));
            else Assert.Contains("ASF950_PPS Start error", log);
        }
    }
}
