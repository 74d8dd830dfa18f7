/*
 * Starts the ASF950IOManager service under mono-service from a copied build with a rewritten
 * config, backed by a freshly recreated BRK PostgreSQL database. Alarms go in by running the
 * AlarmSender program against the listen port. Coil writes come out on a Modbus device process,
 * and Device records each printed line and its arrival time. Brk seeds one terminal, unit, camera
 * and action. The tests then check the start markers, the ON/OFF pulse and its dwell, reloading
 * after table updates, and the heartbeat marker, polling through WaitFor. AlarmFrameTests parses a
 * frame from AlarmSender.Frame directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ASF950IOManager;
using Xunit;

namespace ASF.Tests
{
    /// <summary>003 ASF950IOManager, run under mono-service as the README starts it, against the real PostgreSQL.</summary>
    [Collection("servers")]
    public class IOManagerTests
    {
        /// <summary>
        /// Fixed ports tie Brk's rows to the Device process; the Other ports are what the
        /// table-change test switches to.
        /// </summary>
        const int ListenPort = 47021, OtherPort = 47022, DevicePort = 47502, OtherDevicePort = 47503;
        /// <summary>
        /// The camera GUID seeded by Brk; alarms carrying any other GUID must not switch a coil.
        /// </summary>
        const string Guid = "cam-guid-1";

        [Fact]
        public void ServiceStartWritesMarkersListensAndStopSwitchesOutputsOffAndClosesThePort()
        {
            // A 30 s dwell keeps the coil on until the service stops, so the OFF seen later comes
            // from Stop and not from the dwell ending.
            Brk(30000);
            using (var device = new Device())
            using (var svc = new Service())
            {
                Assert.True(WaitFor(() => Listening(ListenPort), 30000), svc.Log());
                // IOManStarting.txt is logged as written but must be gone once the service
                // listens, while the other two markers must hold a time from the last minute.
                Assert.False(File.Exists(svc.Marker("IOManStarting.txt")));
                Assert.Contains("Write File:" + svc.Marker("IOManStarting.txt"), svc.Log());
                foreach (var f in new[] { "IOManStarted.txt", "IOManWorking.txt" })
                    Assert.InRange(svc.MarkerTime(f), DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddSeconds(1));

                Send(Guid);
                // Bitpos 3 is expected as coil 0x0012; the table test later expects bitpos 4 as
                // 0x0013.
                Assert.True(WaitFor(() => device.Lines.Contains("coil 0x0012 ON tid=0"), 10000), svc.Log());
                svc.Stop();

                // This wait's result is not asserted because the Equal below does the check.
                WaitFor(() => device.Lines.Count == 2, 3000);
                Assert.Equal(new[] { "coil 0x0012 ON tid=0", "coil 0x0012 OFF tid=1" }, device.Lines);
                Assert.False(Listening(ListenPort));
            }
        }

        [Fact]
        public void FaceAlarmForAKnownGuidPulsesTheCoilForTheDwellAndOtherAlarmsDoNothing()
        {
            // A 1500 ms dwell, which the measured ON-to-OFF gap below must match within 1300 to
            // 3000 ms.
            Brk(1500);
            using (var device = new Device())
            using (var svc = new Service())
            {
                Assert.True(WaitFor(() => Listening(ListenPort), 30000), svc.Log());
                // None of these three alarms may produce a coil line within a second; only the
                // bare Send(Guid) further down is expected to pulse.
                Send(Guid, "01");
                Send(Guid, "FD", "2");
                Send("unknown-guid");
                Thread.Sleep(1000);
                Assert.Empty(device.Lines);

                Send(Guid);
                Assert.True(WaitFor(() => device.Lines.Count == 2, 10000), svc.Log());
                Assert.Equal(new[] { "coil 0x0012 ON tid=0", "coil 0x0012 OFF tid=1" }, device.Lines);
                // Times come from Device's Stopwatch, so this is the gap in ms between the two
                // lines arriving.
                Assert.InRange(device.Times[1] - device.Times[0], 1300, 3000);
            }
        }

        [Fact]
        public void ChangesOfEachTableAreFollowedAfterTheNextPollAlsoBesideRowsWithoutAnUpdateTime()
        {
            Brk(1500);
            // A deleted row without an update time in each table; the newest time must still be found.
            BrkSql($@"ALTER TABLE terminal_info ALTER update_datetime DROP NOT NULL;
                ALTER TABLE iounit_info ALTER update_datetime DROP NOT NULL;
                ALTER TABLE camera_info ALTER update_datetime DROP NOT NULL;
                ALTER TABLE iounit_action ALTER update_datetime DROP NOT NULL;
                INSERT INTO terminal_info (type, host, port, delete_flg, update_datetime) VALUES (999000001, '127.0.0.1', '{OtherPort}', 1, NULL);
                INSERT INTO iounit_info (ip_address, port, model_name, delete_flg, update_datetime) VALUES ('127.0.0.1', '{OtherDevicePort}', 'relay', 1, NULL);
                INSERT INTO camera_info (guid, delete_flg, update_datetime) VALUES ('{Guid}', 1, NULL);
                INSERT INTO iounit_action (camera_info_id, iounit_info_id, bitpos, dwell_time, delete_flg, update_datetime) VALUES (1, 1, 3, 1500, 1, NULL);");
            // The second device listens on the port that iounit_info is switched to partway
            // through.
            using (var device = new Device())
            using (var other = new Device(OtherDevicePort))
            using (var svc = new Service())
            {
                Assert.True(WaitFor(() => Listening(ListenPort), 30000), svc.Log());

                // Each update sets update_datetime to now() so the next poll sees a newer time;
                // WHERE delete_flg = 0 leaves the deleted rows with NULL times alone.
                BrkSql("UPDATE iounit_action SET bitpos = 4, update_datetime = now() WHERE delete_flg = 0");
                // The counts are totals over the whole log since the service started.
                Assert.True(WaitFor(() => Count(svc.Log(), "I/O action table reloaded.") == 1, 25000), svc.Log());
                Send(Guid);
                Assert.True(WaitFor(() => device.Lines.Contains("coil 0x0013 ON tid=0"), 10000), svc.Log());

                BrkSql("UPDATE camera_info SET guid = 'cam-guid-2', update_datetime = now() WHERE delete_flg = 0");
                Assert.True(WaitFor(() => Count(svc.Log(), "Camera table reloaded.") == 2, 25000), svc.Log());
                Send("cam-guid-2");
                // The transaction id keeps counting on the same unit: the previous pulse used 0
                // and 1, so this ON is 2.
                Assert.True(WaitFor(() => device.Lines.Contains("coil 0x0013 ON tid=2"), 10000), svc.Log());

                BrkSql($"UPDATE iounit_info SET port = '{OtherDevicePort}', update_datetime = now() WHERE delete_flg = 0");
                Assert.True(WaitFor(() => Count(svc.Log(), "Restarted with the new configuration.") == 2, 25000), svc.Log());
                Send("cam-guid-2");
                // On the newly configured unit the id starts again at 0.
                Assert.True(WaitFor(() => other.Lines.Contains("coil 0x0013 ON tid=0"), 10000), svc.Log());

                BrkSql($"UPDATE terminal_info SET port = '{OtherPort}', update_datetime = now() WHERE delete_flg = 0");
                // Changing terminal_info's port moves the listener, and the old port must then
                // refuse connections.
                Assert.True(WaitFor(() => Listening(OtherPort), 25000), svc.Log());
                Assert.False(Listening(ListenPort));
            }
        }

        [Fact]
        public void HeartbeatAdvancesWhileTheDatabaseAnswersAndStopsWhenItFails()
        {
            Brk(1500);
            using (var svc = new Service())
            {
                Assert.True(WaitFor(() => Listening(ListenPort), 30000), svc.Log());
                var first = svc.MarkerTime("IOManWorking.txt");
                // The heartbeat marker must get a newer time within 25 s while the database
                // answers.
                Assert.True(WaitFor(() => svc.MarkerTime("IOManWorking.txt") > first, 25000), svc.Log());

                // Renaming a table makes the service's queries on it fail; after 1 s to settle,
                // the marker time must not change over the next 12 s.
                BrkSql("ALTER TABLE iounit_action RENAME TO iounit_action_gone");
                Thread.Sleep(1000);
                var last = svc.MarkerTime("IOManWorking.txt");
                Thread.Sleep(12000);
                Assert.Equal(last, svc.MarkerTime("IOManWorking.txt"));
            }
        }

        // The BRK database from db/BRK.sql, owned by BRK_USER: one listener terminal, one I/O unit
        // (the device stand-in), one camera and one action (bit 3 of the unit for dwell ms).
        static void Brk(int dwell)
        {
            // Creates the login role only when it is absent, because CREATE ROLE fails for an
            // existing role, then sets the password that Service writes to the registry.
            Pg.Sql("postgres", "DO $$BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'BRK_USER') THEN CREATE ROLE \"BRK_USER\" LOGIN; END IF; END$$");
            Pg.Sql("postgres", $"ALTER ROLE \"BRK_USER\" PASSWORD '{Service.Password}'");
            Pg.Recreate("BRK", "BRK_USER");
            // Statements run under SET ROLE, so the tables that BRK.sql creates belong to
            // BRK_USER.
            BrkSql(File.ReadAllText(Path.Combine(Repo.Root, "db", "BRK.sql")));
            BrkSql($@"INSERT INTO terminal_info (type, host, port) VALUES (999000001, '127.0.0.1', '{ListenPort}');
                INSERT INTO iounit_info (ip_address, port, model_name) VALUES ('127.0.0.1', '{DevicePort}', 'relay');
                INSERT INTO camera_info (guid) VALUES ('{Guid}');
                INSERT INTO iounit_action (camera_info_id, iounit_info_id, bitpos, dwell_time) VALUES (1, 1, 3, {dwell});");
        }

        static void BrkSql(string sql) => Pg.Sql("BRK", "SET ROLE \"BRK_USER\";\n" + sql);

        static void Send(string guid, params string[] categoryAndMessage)
        {
            // Arguments are host, ListenPort and GUID, then any category and message; a nonzero
            // exit fails with r's text as the message.
            var r = Proc.Mono(Repo.Stubs("AlarmSender", "bin", Repo.Configuration, "AlarmSender.exe"), Path.GetTempPath(), null,
                new[] { "127.0.0.1", ListenPort.ToString(), guid }.Concat(categoryAndMessage).ToArray());
            Assert.True(r.ExitCode == 0, r.ToString());
        }

        static bool Listening(int port)
        {
            // A completed TCP connect counts as listening, and a refused connect surfaces as
            // SocketException.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        /// <summary>
        /// Splitting yields one more piece than there are matches; for example, "a,b,c" split on
        /// "," gives 3 pieces, so the count is 2.
        /// </summary>
        static int Count(string text, string part) => text.Split(new[] { part }, StringSplitOptions.None).Length - 1;

        /// <summary>
        /// The condition is checked before any sleep, so one that is already true returns at once;
        /// false comes back only after more than ms has passed.
        /// </summary>
        static bool WaitFor(Func<bool> done, int ms)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.ElapsedMilliseconds > ms) return false;
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>A copy of the built service with its settings pointed at a temp folder, started by mono-service.</summary>
        class Service : IDisposable
        {
            public const string Password = "BRK_test_pw";
            /// <summary>
            /// One Repo.TempDir per instance holds the app copy, the fvc marker folder, the
            /// registry and the lock file.
            /// </summary>
            readonly string dir = Repo.TempDir(), app, lockFile;

            public Service()
            {
                app = Path.Combine(dir, "app");
                lockFile = Path.Combine(dir, "ASF950IOManager.lock");
                Directory.CreateDirectory(Path.Combine(dir, "fvc"));
                Directory.CreateDirectory(app);
                foreach (var f in Directory.GetFiles(Path.GetDirectoryName(Repo.Exe("003_ASF950IOManager", "ASF950IOManager.exe"))))
                    File.Copy(f, Path.Combine(app, Path.GetFileName(f)));
                var config = Path.Combine(app, "ASF950IOManager.exe.config");
                // Replace hits every match: the Windows marker path becomes dir/fvc, and every
                // <value>30000</value> becomes 10000.
                File.WriteAllText(config, File.ReadAllText(config)
                    .Replace(@"C:\ASF900\FvCheck", Path.Combine(dir, "fvc"))
                    .Replace("<value>30000</value>", "<value>10000</value>"));
                // The password goes into a registry folder that MONO_REGISTRY_PATH points the
                // service to, under value name pq1.
                MonoRegistry.WriteKey(Path.Combine(dir, "registry"), @"SOFTWARE\WOW6432Node\Lorvolin\ASF950", "pq1", Password);

                var env = new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = Path.Combine(dir, "registry") };
                // -l names the lock file that receives the service's pid, which Stop kills; the
                // file can exist before the pid is written, so the wait below requires non-empty
                // text.
                var r = Proc.Run("mono-service", dir, env, 30000, "-l:" + lockFile, "-d:" + app, Path.Combine(app, "ASF950IOManager.exe"));
                Assert.True(r.ExitCode == 0, r.ToString());
                Assert.True(WaitFor(() => File.Exists(lockFile) && File.ReadAllText(lockFile).Trim() != "", 10000));
            }

            public string Marker(string name) => Path.Combine(dir, "fvc", name);

            // The service rewrites a marker in place, so a read can meet it empty: read it again then.
            public DateTime MarkerTime(string name)
            {
                // Up to 10 FormatExceptions are retried 20 ms apart, and the 11th or any other
                // exception propagates; the UTF-8 byte-order mark is trimmed before parsing the
                // UTC time.
                for (int i = 0; ; i++)
                    try
                    {
                        return DateTime.ParseExact(File.ReadAllText(Marker(name)).Trim('\uFEFF'), "yyyy-MM-dd HH:mm:ss.fff",
                            CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                    }
                    catch (FormatException) when (i < 10) { Thread.Sleep(20); }
            }

            public string Log()
            {
                var f = Path.Combine(app, "ASF950IOManager.log");
                // The result serves as an assertion message, so a missing log gives text instead
                // of an exception.
                return File.Exists(f) ? File.ReadAllText(f) : "(no log)";
            }

            /// <summary>Stops the service as the README says (kill the pid in the lock file) and waits for it to end.</summary>
            public void Stop()
            {
                // Makes a second Stop, such as Dispose after an explicit Stop, a no-op once the
                // lock file is gone.
                if (!File.Exists(lockFile)) return;
                Proc.Run("kill", dir, null, 10000, File.ReadAllText(lockFile).Trim());
                // The service counts as ended when mono-service removes its lock file.
                Assert.True(WaitFor(() => !File.Exists(lockFile), 20000), Log());
            }

            public void Dispose() => Stop();
        }

        /// <summary>The Modbus device stand-in (on DevicePort unless told); its output lines and when they came (ms).</summary>
        class Device : IDisposable
        {
            readonly Process p;
            readonly Stopwatch sw = Stopwatch.StartNew();
            public readonly List<string> Lines = new List<string>();
            public readonly List<long> Times = new List<long>();

            public Device(int port = DevicePort)
            {
                // The process prints a line not starting with "coil" when ready, and one "coil"
                // line per write.
                p = Proc.Start("mono", Path.GetTempPath(), null, Repo.Stubs("ModbusDevice", "bin", Repo.Configuration, "ModbusDevice.exe"), port.ToString());
                bool ready = false;
                p.OutputDataReceived += (s, e) =>
                {
                    if (e.Data == null) return;
                    // The time and the line are added together under a lock, so Times[i] stays
                    // paired with Lines[i].
                    if (!e.Data.StartsWith("coil")) ready = true;
                    else lock (Lines) { Times.Add(sw.ElapsedMilliseconds); Lines.Add(e.Data); }
                };
                p.BeginOutputReadLine();
                // The process is killed before throwing, because a constructor that throws is
                // never disposed by the caller's using.
                if (!WaitFor(() => ready, 10000))
                {
                    Dispose();
                    throw new InvalidOperationException("the Modbus device stand-in did not start");
                }
            }

            public void Dispose()
            {
                // Kill throws InvalidOperationException if the process has already exited, and
                // that case is ignored.
                try { p.Kill(); } catch (InvalidOperationException) { }
                p.WaitForExit();
                p.Dispose();
            }
        }
    }

    /// <summary>003's camera alarm frame parser.</summary>
    public class AlarmFrameTests
    {
        [Fact]
        public void AWholeFaceAlarmFrameParsesWithItsTextAndACutOneDoesNot()
        {
            // Parse must accept the whole frame and expose a face-matching extension whose text
            // carries the GUID, and it must reject the same frame minus its last byte.
            var frame = AlarmSender.Frame("g-1", 0xFD, 1);
            var alm = new MelbetecAlarm();
            Assert.True(alm.Parse(frame));
            Assert.True(alm.HasExtended() && alm.extended.IsFaceMatchingAlarm());
            Assert.Equal("FaceMatching GUID=g-1", alm.extended.ext_mes);

            Assert.False(new MelbetecAlarm().Parse(frame.Take(frame.Length - 1).ToArray()));
        }
    }
}
