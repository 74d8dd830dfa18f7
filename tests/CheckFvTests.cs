using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace ASF.Tests
{
    /// <summary>013 ASFCheckFv, run as the README starts it: under Mono, stand-ins on PATH, real PostgreSQL and Redis.</summary>
    [Collection("servers")]
    public class CheckFvTests
    {
        [Fact]
        public void ProbeAnsweredByExt01WritesServiceStartAndClearsTheErrors()
        {
            // This line comes before the constructor's own CHECKRESULT_RETRY=1, so 10 is the value
            // that counts.
            using (var t = new CheckFv("CHECKRESULT_RETRY=10"))
            {
                t.Camera();
                t.Started(10);
                // A leftover error counter and reset request, so the asserts below can show that a
                // passing check removes both.
                File.WriteAllText(Path.Combine(t.Fvc, "ErrorCount.txt"), "2");
                File.WriteAllText(Path.Combine(t.Htdocs, "PCResetRequest.txt"), "old");
                t.Stub("ext01");

                var r = t.Run();

                Assert.True(File.Exists(Path.Combine(t.Htdocs, "ServiceStart.txt")), r.ToString());
                Assert.False(File.Exists(Path.Combine(t.Fvc, "ErrorCount.txt")));
                Assert.False(File.Exists(Path.Combine(t.Htdocs, "PCResetRequest.txt")));
                string key = File.ReadAllText(Path.Combine(t.Fvc, "FvCheckResult.txt")).Trim();
                // The key the program wrote to FvCheckResult.txt must be at the head of the
                // testrcv list.
                Assert.Equal(key, Redis("LINDEX", "testrcv", "0"));
                // BASE_FILEPATH of the INI is where the picture went.
                Assert.Equal(Path.Combine(t.Fvc, "20190921143016_00000_00000.jpg"), Redis("HGET", "rcvdat:" + key, "thumbnail_file_path"));
                // Redis gives -1 for a key without expiry and -2 for a missing key, so the range
                // also proves that the hash exists and has a time to live.
                int ttl = int.Parse(Redis("TTL", "rcvdat:" + key));
                Assert.InRange(ttl, 1, 600);
            }
        }

        [Fact]
        public void FailedProbeRestartsThePipelineAndAtTheLimitRequestsAReset()
        {
            // No extra INI lines, so TOTAL_ERROR_COUNT=1 and CHECKRESULT_RETRY=1 apply.
            using (var t = new CheckFv())
            {
                t.Camera();
                t.Started(10);
                // All four tasks start disabled, so finding Enabled=True later shows they were
                // enabled again.
                foreach (var task in new[] { "EXT01", "MSM", "BM", "PPS" })
                    File.WriteAllText(Path.Combine(t.Tasks, "ASF950 check " + task), "Enabled=False\nState=Ready\n");
                t.Service("ASF950_BrokerManager", "Running");
                t.Service("ASF950_MSM", "Running", t.Stub("msm"));
                t.Service("ASF950_PPS", "Running", t.Stub("pps"));
                var killed = new[] { t.Stub("ext01"), t.Stub("brokermanager") };

                var r = t.Run("-ERRTEST");

                // Starting with no counter, one failed run leaves it at 1, and no reset is
                // requested yet.
                Assert.Equal("1", File.ReadAllText(Path.Combine(t.Fvc, "ErrorCount.txt")));
                Assert.True(File.Exists(Path.Combine(t.Htdocs, "ServiceRestart.txt")), r.ToString());
                Assert.Empty(Directory.GetFiles(t.Fvc, "*Started.txt"));
                Assert.False(File.Exists(Path.Combine(t.Htdocs, "PCResetRequest.txt")));
                // IndexOf gives -1 for missing text; because stop must be at least 0 and each
                // later index must be larger, all three must appear, in that order. Example: 10,
                // 40, 90 passes; 10, 40, -1 fails.
                int stop = r.Out.IndexOf("/SchStop.bat"), changed = r.Out.IndexOf("SUCCESS: The parameters"), start = r.Out.IndexOf("/SchStart.bat");
                Assert.True(stop >= 0 && stop < changed && changed < start, r.ToString());
                Assert.All(Directory.GetFiles(t.Tasks), f => Assert.Contains("Enabled=True", File.ReadAllText(f)));
                Assert.All(killed, p => Assert.True(p.WaitForExit(5000)));
                Assert.Contains("Status=Stopped", File.ReadAllText(Path.Combine(t.Svc, "ASF950_MSM")));
                Assert.Contains("Status=Stopped", File.ReadAllText(Path.Combine(t.Svc, "ASF950_PPS")));

                // Second round: fresh start stamps and a counter of 2, so this failure requests a
                // reset with code 001.
                t.Started(10);
                File.WriteAllText(Path.Combine(t.Fvc, "ErrorCount.txt"), "2");
                r = t.Run("-ERRTEST");
                Assert.Equal("001", t.ResetCode(r));
            }
        }

        [Fact]
        public void Ext01StartingForMoreThan30MinutesRequestsReset007()
        {
            using (var t = new CheckFv())
            {
                // Only a 31-minute-old stamp is prepared; nothing is started.
                t.Stamp("EXT01Starting.txt", 31);
                Assert.Equal("007", t.ResetCode(t.Run()));
            }
        }

        [Fact]
        public void Srh01ErrorStopRequestsReset008WithoutProbing()
        {
            using (var t = new CheckFv())
            {
                t.Camera();
                t.Started(10);
                t.Stamp("SRH01ErrorStop.txt", 0);
                // With testrcv deleted, EXISTS giving 0 after the run shows nothing was pushed, so
                // no probe ran.
                Redis("DEL", "testrcv");

                var r = t.Run();

                Assert.Equal("008", t.ResetCode(r));
                Assert.Equal("0", Redis("EXISTS", "testrcv"));
            }
        }

        [Fact]
        public void StaleIOManagerWorkingFileStopsItsServiceAndAtTheLimitRequestsReset010()
        {
            using (var t = new CheckFv())
            {
                t.Started(10);
                t.Service("ASF950_BrokerManager", "Running");
                var ioman = t.Stub("ASF950IOManager");
                t.Service("ASF950_IOManager", "Running", ioman);
                t.Stamp("IOManStarted.txt", 60);
                t.Stamp("IOManWorking.txt", 21);
                // The counter goes from 2 to 3 in this run, and the reset request carries code
                // 010.
                File.WriteAllText(Path.Combine(t.Fvc, "IOManErrorCount.txt"), "2");

                var r = t.Run();

                Assert.True(ioman.WaitForExit(5000), r.ToString());
                Assert.Contains("Status=Stopped", File.ReadAllText(Path.Combine(t.Svc, "ASF950_IOManager")));
                Assert.False(File.Exists(Path.Combine(t.Fvc, "IOManStarted.txt")));
                Assert.Equal("3", File.ReadAllText(Path.Combine(t.Fvc, "IOManErrorCount.txt")));
                Assert.Equal("010", t.ResetCode(r));
            }
        }

        [Fact]
        public void AnExceptionInTheCheckEndsWithExitCode1()
        {
            // Without the test picture its copy fails, and the pause before the next try, a
            // negative INITFOLDER_INTERVAL, throws out of the check.
            using (var t = new CheckFv("INITFOLDER_INTERVAL=-1000"))
            {
                t.Started(10);
                // Fvc's parent is the test folder, so this removes the picture from the program's
                // own copy.
                File.Delete(Path.Combine(Path.GetDirectoryName(t.Fvc), "bin", "20190921143016_00000_00000.jpg"));

                // Expects exit code 1 instead of 0.
                var r = t.Run(1);

                Assert.Contains("[Main] Exception:System.ArgumentOutOfRangeException", r.Out);
            }
        }

        static string Redis(params string[] args) => RedisCli.Run(4, args);

        /// <summary>A copy of the built program with its own INI, folders, registry, service and task records.</summary>
        sealed class CheckFv : IDisposable
        {
            /// <summary>
            /// Stored both under pq3 in the registry and as the OMM_USER role's password, so the
            /// two must match.
            /// </summary>
            const string OmmPassword = "omm_pw";
            readonly string dir = Repo.TempDir();
            readonly List<Process> stubs = new List<Process>();
            readonly Dictionary<string, string> env;
            public readonly string Fvc, Htdocs, Svc, Tasks;

            public CheckFv(params string[] ini)
            {
                Fvc = Dir("fvc"); Htdocs = Dir("htdocs"); Svc = Dir("services"); Tasks = Dir("tasks");
                string bin = Dir("bin");
                // Every file of the build output is copied, so each test runs its own program copy
                // beside its own conf folder.
                foreach (var f in Directory.GetFiles(Path.GetDirectoryName(Repo.Exe("013_ASFCheckFv", "ASFCheckFv.exe"))))
                    File.Copy(f, Path.Combine(bin, Path.GetFileName(f)));
                // Each listed key points at Htdocs, so every request and status file the test
                // looks for lands there.
                string paths = string.Join("", new[] { "PCRESET_REQUEST", "MDDB_ERRDETECT", "SERVICE_RESTART", "SERVICE_START", "MDDB_REPAIRSTART", "DB_ERRDETECT", "DB_REPAIRSTART" }
                    .Select(k => k + "_FILEPATH=" + Htdocs + "\n"));
                // Short waits; PROCESS_REDIS names no process, so the shared Redis server is never killed.
                // The first of two equal keys counts, so a test's own lines come first.
                File.WriteAllText(Path.Combine(Dir("conf"), "ASFCheckFv.ini"), "[KEYVALUES]\n" + string.Join("\n", ini) + "\nBASE_FILEPATH=" + Fvc + "\n"
                    + paths + "TOTAL_ERROR_COUNT=1\nCHECKRESULT_RETRY=1\nPROCESS_REDIS=asf-test-no-redis\n");
                MonoRegistry.WriteKey(Path.Combine(dir, "registry"), @"SOFTWARE\WOW6432Node\Lorvolin\ASF950", "pq3", OmmPassword);
                // MONO_IOMAP=all lets the program's Windows-style paths resolve; the stub bin
                // leads PATH, so its commands are found before any system command of the same
                // name.
                env = new Dictionary<string, string>
                {
                    ["MONO_IOMAP"] = "all", ["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry"),
                    ["PATH"] = Repo.Stubs("bin") + ":" + Environment.GetEnvironmentVariable("PATH"),
                    ["ASF_SERVICES_DIR"] = Svc, ["ASF_TASKS_DIR"] = Tasks, ["ASF_PROCS_DIR"] = Dir("procs"),
                };
            }

            string Dir(string name) => Directory.CreateDirectory(Path.Combine(dir, name)).FullName;

            /// <summary>The OMM database as db/OMM.sql lays it, with one camera.</summary>
            public void Camera()
            {
                // CREATE ROLE fails if the role exists, so the DO block creates it only on the
                // first run against this server.
                Pg.Sql("postgres", "DO $$BEGIN IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'OMM_USER') THEN CREATE ROLE \"OMM_USER\" LOGIN; END IF; END$$");
                Pg.Sql("postgres", $"ALTER ROLE \"OMM_USER\" PASSWORD '{OmmPassword}'");
                Pg.Recreate("OMM", "OMM_USER");
                // Running the schema as OMM_USER makes that role the owner of what it creates.
                Pg.Sql("OMM", "SET ROLE \"OMM_USER\";" + File.ReadAllText(Path.Combine(Repo.Root, "db", "OMM.sql"))
                    + "INSERT INTO camera_info VALUES (7, 'cam-guid-7', '00:11:22:33:44:07', '127.0.0.1')");
            }

            /// <summary>A file in BASE_FILEPATH holding a UTC time some minutes ago.</summary>
            public void Stamp(string name, int minutesAgo) => File.WriteAllText(Path.Combine(Fvc, name),
                DateTime.UtcNow.AddMinutes(-minutesAgo).ToString("yyyy-MM-dd HH:mm:ss") + "\r\n");

            public void Started(int minutesAgo)
            {
                // All three Started stamps share one age.
                foreach (var n in new[] { "BMStarted.txt", "EXT01Started.txt", "MSMStarted.txt" }) Stamp(n, minutesAgo);
            }

            /// <summary>Starts the process stand-in of that name (stubs/Procs).</summary>
            public Process Stub(string name)
            {
                var p = Proc.Start(Repo.Stubs("Procs", "proc"), dir, env, name);
                stubs.Add(p);
                // Ready once it runs under its own name (the kernel's comm, as /proc/PID/stat shows it).
                for (int i = 0; i < 50 && !File.ReadAllText("/proc/" + p.Id + "/stat").Contains("(" + name + ")"); i++) System.Threading.Thread.Sleep(100);
                // After 50 tries of 100 ms, about 5 s, the process is returned even if its name
                // never showed.
                return p;
            }

            public void Service(string name, string status, Process p = null) =>
                File.WriteAllText(Path.Combine(Svc, name), "Status=" + status + "\n" + (p == null ? "" : "Pid=" + p.Id + "\n"));

            public ProcResult Run(params string[] args) => Run(0, args);

            public ProcResult Run(int exitCode, params string[] args)
            {
                var r = Proc.Mono(Path.Combine(dir, "bin", "ASFCheckFv.exe"), dir, env, args);
                // The whole result is the failure message, so a wrong exit code shows the
                // program's output.
                Assert.True(r.ExitCode == exitCode, r.ToString());
                return r;
            }

            /// <summary>The code on the third line of PCResetRequest.txt.</summary>
            public string ResetCode(ProcResult r)
            {
                string f = Path.Combine(Htdocs, "PCResetRequest.txt");
                Assert.True(File.Exists(f), r.ToString());
                // Index 2 is the third line; a shorter file throws instead.
                return File.ReadAllLines(f)[2];
            }

            public void Dispose()
            {
                foreach (var p in stubs)
                {
                    // The process can exit between the check and Kill, which then throws
                    // InvalidOperationException; that is ignored.
                    try { if (!p.HasExited) p.Kill(); } catch (InvalidOperationException) { }
                    p.Dispose();
                }
            }
        }
    }
}
