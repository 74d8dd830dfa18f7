using System.Collections.Generic;
using System.IO;
using Xunit;

namespace ASF.Tests
{
    /// <summary>001 ASF950BackupTable and 009 ASF950RestoreTable, run under Mono as the README starts
    /// them, against the real PostgreSQL, with the .bat runner stand-in on PATH.</summary>
    [Collection("servers")]
    public class BackupRestoreTests
    {
        static readonly string Backup = Repo.Exe("001_ASF950BackupTable", "ASF950BackupTable.exe");
        static readonly string Restore = Repo.Exe("009_ASF950RestoreTable", "ASF950RestoreTable.exe");
        const string BackupDir = @"C:\ASF900\db\backup";

        /// <summary>BRK, OMM and MM each with the tables backup_t1 (two rows) and backup_t2 (one row);
        /// a config listing only backup_t1 for BRK; the key store holding the postgres password when withKey.</summary>
        static string Prepare(bool withKey)
        {
            foreach (var db in new[] { "BRK", "OMM", "MM" })
            {
                if (Pg.Sql("postgres", $"SELECT count(*) FROM pg_database WHERE datname = '{db}'") == "0")
                    Pg.Sql("postgres", $"CREATE DATABASE \"{db}\"");
                Pg.Sql(db, "DROP TABLE IF EXISTS backup_t1, backup_t2; CREATE TABLE backup_t1 (id int PRIMARY KEY);"
                    + " INSERT INTO backup_t1 VALUES (1), (2); CREATE TABLE backup_t2 (x text); INSERT INTO backup_t2 VALUES ('x')");
            }
            var dir = Repo.TempDir();
            File.WriteAllText(Path.Combine(dir, "config.xml"), File.ReadAllText(Path.Combine(Repo.Root, "001_ASF950BackupTable", "ASF950BackupConfig.xml"))
                .Replace("<BRK />", "<BRK><BackupTable>backup_t1</BackupTable></BRK>"));
            if (withKey)
                MonoRegistry.WriteKey(Path.Combine(dir, "reg"), @"SOFTWARE\WOW6432Node\Lorvolin\ASF950", "pq0", Pg.Password);
            return dir;
        }

        static Dictionary<string, string> Env(string dir) => new Dictionary<string, string>
        {
            ["PATH"] = Repo.Stubs("bin") + Path.PathSeparator + System.Environment.GetEnvironmentVariable("PATH"),
            ["MONO_IOMAP"] = "all", ["MONO_REGISTRY_PATH"] = Path.Combine(dir, "reg"), ["PGHOST"] = "127.0.0.1", ["PGPORT"] = "5432",
        };

        /// <summary>Sets a wait time of the config that Prepare wrote, e.g. WaitTime(dir, "RestoreExecWaitTime", "1").</summary>
        static void WaitTime(string dir, string node, string ms)
        {
            var config = Path.Combine(dir, "config.xml");
            File.WriteAllText(config, File.ReadAllText(config).Replace("<" + node + ">1800000<", "<" + node + ">" + ms + "<"));
        }

        static string Dump(string dir, string db) => Path.Combine(dir, BackupDir + "\\" + db + "_backup.dat");

        static string TableList(string dump) => Proc.Run("pg_restore", Path.GetTempPath(), null, 60000, "-l", dump).Out;

        /// <summary>With a wait time of 1 ms the batch is still running when 001 stops waiting: it is left
        /// to finish (Proc.Mono returns once it has, as it holds 001's output) and 001 returns -1.</summary>
        [Theory]
        [InlineData("1800000", 0)]
        [InlineData("1", 255)]
        public void BackupDumpsTheListedTablesOfBrkAndAllOfAnUnlistedDatabase(string waitTime, int exitCode)
        {
            var dir = Prepare(true);
            WaitTime(dir, "DumpExecWaitTime", waitTime);

            var r = Proc.Mono(Backup, dir, Env(dir), "config.xml");

            Assert.Equal(exitCode, r.ExitCode);
            Assert.True(File.Exists(Dump(dir, "MM")), r.ToString());
            Assert.Contains("TABLE public backup_t1", TableList(Dump(dir, "BRK")));
            Assert.DoesNotContain("backup_t2", TableList(Dump(dir, "BRK")));
            Assert.Contains("TABLE public backup_t2", TableList(Dump(dir, "OMM")));
            Assert.Contains("TABLE public backup_t1", TableList(Dump(dir, "OMM")));
            var batch = Path.Combine(dir, "ddddd.bat");
            if (exitCode == 0)
                Assert.False(File.Exists(batch));
            else
                Assert.DoesNotContain("PGPASSWORD", File.ReadAllText(batch));
        }

        [Fact]
        public void BackupWithoutItsConfigMakesNoDumpAndReturnsMinusOne()
        {
            var dir = Repo.TempDir();

            var r = Proc.Mono(Backup, dir, Env(dir), "missing.xml");

            Assert.Equal(255, r.ExitCode);
            Assert.False(File.Exists(Dump(dir, "BRK")));
            Assert.False(File.Exists(Path.Combine(dir, "ddddd.bat")));
        }

        /// <summary>With a wait time of 1 ms the script is still running when 009 stops waiting, and is left to finish.</summary>
        [Theory]
        [InlineData("1800000")]
        [InlineData("1")]
        public void RestoreBringsBackADroppedTableAndDeletedRows(string waitTime)
        {
            var dir = Prepare(true);
            Assert.Equal(0, Proc.Mono(Backup, dir, Env(dir), "config.xml").ExitCode);
            Pg.Sql("BRK", "DROP TABLE backup_t1");
            Pg.Sql("OMM", "DELETE FROM backup_t2");
            WaitTime(dir, "RestoreExecWaitTime", waitTime);

            var r = Proc.Mono(Restore, dir, Env(dir), "config.xml");

            Assert.Equal(0, r.ExitCode);
            Assert.Equal("2", Pg.Sql("BRK", "SELECT count(*) FROM backup_t1"));
            Assert.Equal("1", Pg.Sql("OMM", "SELECT count(*) FROM backup_t2"));
            var batch = Path.Combine(dir, "rrrrr.bat");
            if (waitTime == "1800000")
                Assert.False(File.Exists(batch));
            else
                Assert.DoesNotContain("PGPASSWORD", File.ReadAllText(batch));
        }

        [Fact]
        public void RestoreWithoutTheBackupFolderReturnsMinusOneAndWritesNoBatch()
        {
            var dir = Repo.TempDir();

            var r = Proc.Mono(Restore, dir, Env(dir));

            Assert.Equal(255, r.ExitCode);
            Assert.False(File.Exists(Path.Combine(dir, "rrrrr.bat")));
        }

        [Fact]
        public void WithoutTheRegistryKeyThePasswordIsEmptyAndNoDumpIsMade()
        {
            var dir = Prepare(false);

            var r = Proc.Mono(Backup, dir, Env(dir), "config.xml");

            Assert.Equal(0, r.ExitCode);
            Assert.Equal(0, new FileInfo(Dump(dir, "BRK")).Length);
        }
    }
}
