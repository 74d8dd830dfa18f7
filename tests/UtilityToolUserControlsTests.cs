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
        static readonly object EnvLock = new object();

        /// <summary>The stand-ins and Mono read these folders from the environment, which all tests share: one for the whole run.</summary>
        static string EnvDir(string name)
        {
            lock (EnvLock)
            {
                var dir = Environment.GetEnvironmentVariable(name);
                if (dir == null)
                {
                    dir = Repo.TempDir();
                    Environment.SetEnvironmentVariable(name, dir);
                }
                return dir;
            }
        }

        [Fact]
        public void ScheduleStartEnablesAndScheduleStopStopsAndDisablesTheMonitorTask()
        {
            var name = "ASF950 check " + Guid.NewGuid().ToString("N");
            var record = Path.Combine(EnvDir("ASF_TASKS_DIR"), name);
            File.WriteAllLines(record, new[] { "Enabled=False", "State=Ready" });

            Assert.True(SchTaskControl.Instance.ScheduleStart(name));
            Assert.Contains("Enabled=True", File.ReadAllLines(record));

            File.WriteAllLines(record, new[] { "Enabled=True", "State=Running" });
            Assert.True(SchTaskControl.Instance.ScheduleStop(name));
            Assert.Equal(new[] { "Enabled=False", "State=Ready" }, File.ReadAllLines(record));
        }

        [Collection("servers")]
        public class Licence
        {
            [Fact]
            public void NoPpsLicenceOnADatabaseWithoutOne()
            {
                EnvDir("MONO_REGISTRY_PATH");
                const string password = "mm-test-pw";
                Pg.Sql("postgres", "DO $$ BEGIN CREATE ROLE \"MM_USER\" LOGIN; EXCEPTION WHEN duplicate_object THEN NULL; END $$");
                Pg.Sql("postgres", "ALTER ROLE \"MM_USER\" LOGIN PASSWORD '" + password + "'");
                Pg.Recreate("MM", "MM_USER");
                Pg.Sql("MM", File.ReadAllText(Path.Combine(Repo.Root, "db", LicenceScript)) + "; ALTER TABLE license_info OWNER TO \"MM_USER\"");
                Assert.Equal(0, new A9EKM_SME_XT01.A9EK().regpq(password, "m", 2));

                var output = new StringWriter();
                var console = Console.Out;
                Console.SetOut(output);
                try { Assert.False(DBLicenseInfo.Instance.IsEnablePPSLicense()); }
                finally { Console.SetOut(console); }
                Assert.Equal("", output.ToString()); // connected and queried: no error logged
            }

            const string LicenceScript = "MM.sql";
        }
    }
}
