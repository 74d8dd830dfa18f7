using System;
using System.IO;
using ASF900UtilityTool.Utility.DataBaseUnit;
using ASF900UtilityTool.Utility.ProcessUnit;
using Xunit;

namespace ASF.Tests
{
    /// <summary>005 ASF900UtilityToolUserControls: the non-WPF classes the process control calls.</summary>
    public class UtilityToolUserControlsTests
    {
        /// <summary>Runs a check with an environment variable (read by the stand-ins and Mono) set to a folder of its own.</summary>
        static void WithEnvDir(string name, Action<string> check)
        {
            // saved may be null; setting the variable back to null removes it.
            var saved = Environment.GetEnvironmentVariable(name);
            var dir = Repo.TempDir();
            Environment.SetEnvironmentVariable(name, dir);
            try { check(dir); }
            finally { Environment.SetEnvironmentVariable(name, saved); }
        }

        [Fact]
        public void ScheduleStartEnablesAndScheduleStopStopsAndDisablesTheMonitorTask()
        {
            WithEnvDir("ASF_TASKS_DIR", dir =>
            {
                var record = Path.Combine(dir, "ASF950 check BRK01");
                File.WriteAllLines(record, new[] { "Enabled=False", "State=Ready" });

                Assert.True(SchTaskControl.Instance.ScheduleStart("ASF950 check BRK01"));
                Assert.Contains("Enabled=True", File.ReadAllLines(record));

                // The record is rewritten as running, so ScheduleStop has a running task to stop.
                File.WriteAllLines(record, new[] { "Enabled=True", "State=Running" });
                Assert.True(SchTaskControl.Instance.ScheduleStop("ASF950 check BRK01"));
                // Stopping must both disable the task and return its state to Ready, with no other
                // lines left.
                Assert.Equal(new[] { "Enabled=False", "State=Ready" }, File.ReadAllLines(record));
            });
        }

        [Collection("servers")]
        public class Licence
        {
            [Fact]
            public void NoPpsLicenceOnADatabaseWithoutOne()
            {
                WithEnvDir("MONO_REGISTRY_PATH", registry =>
                {
                    const string password = "mm-test-pw";
                    // The duplicate_object handler lets reruns pass once the role exists, and the
                    // next statement resets its password each time.
                    Pg.Sql("postgres", "DO $$ BEGIN CREATE ROLE \"MM_USER\" LOGIN; EXCEPTION WHEN duplicate_object THEN NULL; END $$");
                    Pg.Sql("postgres", "ALTER ROLE \"MM_USER\" LOGIN PASSWORD '" + password + "'");
                    Pg.Recreate("MM", "MM_USER");
                    // The schema script runs as postgres, so license_info is handed to MM_USER
                    // afterward.
                    Pg.Sql("MM", File.ReadAllText(Path.Combine(Repo.Root, "db", "MM.sql")) + "; ALTER TABLE license_info OWNER TO \"MM_USER\"");
                    Assert.Equal(0, new A9EKM_SME_XT01.A9EK().regpq(password, "m", 2));

                    var output = new StringWriter();
                    var console = Console.Out;
                    // Console output is captured so the check below can tell that nothing was
                    // written while the licence was read.
                    Console.SetOut(output);
                    try { Assert.False(DBLicenseInfo.Instance.IsEnablePPSLicense()); }
                    finally { Console.SetOut(console); Npgsql.NpgsqlConnection.ClearAllPools(); } // leaves MM free to drop
                    Assert.Equal("", output.ToString()); // connected and queried: no error logged
                });
            }
        }
    }
}
