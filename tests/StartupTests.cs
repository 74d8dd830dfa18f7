/*
 * Exercises the setup program's database, parameter-table, file, scheduled-task and install-table
 * helpers against the real PostgreSQL server and throwaway temp folders, reaching its types
 * through the startup extern alias. The database tests either let InitRdb connect as the superuser
 * through a password file, or build a fresh ASF012_PARAM database with ParamDb and pass its open
 * connection to the DbParameterInfo singleton. They then check the stored rows separately with
 * psql through Pg.Sql. Several tests drop databases and set process-wide environment variables
 * such as PGPASSFILE and ASF_TASKS_DIR, so the class sits in the servers collection and its tests
 * run one at a time.
 */
extern alias startup;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using startup::ASF900Startup.Utilities;
using startup::ASF900Startup.Utilities.DataBaseUnit;
using startup::ASF900Startup.Utilities.FileUnit;
using startup::ASF900Startup.Utilities.SystemUnit;
using Npgsql;
using Xunit;

namespace ASF.Tests
{
    /// <summary>012 ASF900Startup: the install wizard's classes that run without WPF.</summary>
    [Collection("servers")]
    public class StartupTests
    {
        /// <summary>InitRdb reaches the superuser through a password file, as on the installed server.</summary>
        static InitRdb Rdb()
        {
            // The libpq password-file line host:port:database:user:password uses wildcards, so the
            // password applies to user postgres on any host, port and database.
            var pgpass = Path.Combine(Repo.TempDir(), "pgpass");
            File.WriteAllText(pgpass, "*:*:*:postgres:" + Pg.Password + "\n");
            // PGPASSFILE is set for the whole process and is not restored, so each call points it
            // at a new file in a new temp folder.
            Environment.SetEnvironmentVariable("PGPASSFILE", pgpass);
            // InitRdb is given the folder of the built ASF900Startup.exe; the missing-script test
            // shows that an empty folder makes initilizeMM fail, so the initialise steps depend on
            // files found there.
            return new InitRdb(Path.GetDirectoryName(Repo.Exe("012_ASF900Startup", "ASF900Startup.exe")));
        }

        [Fact]
        public void InitRdbCreatesAndInitialisesTheDatabases()
        {
            var rdb = Rdb();
            string emsg;
            // emsg is passed as the assertion message, so a failing step shows the reason it
            // returned.
            Assert.True(rdb.CheckConnection(out emsg), emsg);
            // Each database is created before it is initialised, BRK, then MM, then OMM.
            Assert.True(rdb.CreateBRK(out emsg), emsg);
            Assert.True(rdb.initilizeBRK(out emsg), emsg);
            Assert.True(rdb.CreateMM(out emsg), emsg);
            Assert.True(rdb.initilizeMM(out emsg), emsg);
            Assert.True(rdb.CreateOMM(out emsg), emsg);
            Assert.True(rdb.initilizeOMM(out emsg), emsg);
            // The privilege and owner checks run in psql on separate connections, so they see only
            // what the initialise steps committed.
            Assert.Equal("t", Pg.Sql("OMM", "SELECT has_table_privilege('OMM_USER', 'parameter_info', 'UPDATE')"));
            Assert.Equal("t", Pg.Sql("BRK", "SELECT has_table_privilege('BRK_USER', 'parameter_info', 'UPDATE')"));
            Assert.Equal("t", Pg.Sql("MM", "SELECT has_table_privilege('MM_USER', 'license_info', 'INSERT')"));
            Assert.Equal("MM_USER", Pg.Sql("postgres", "SELECT pg_get_userbyid(datdba) FROM pg_database WHERE datname = 'MM'"));
        }

        [Fact]
        public void InitRdbReportsAMissingScript()
        {
            string emsg;
            // A fresh empty folder holds nothing for initilizeMM to read.
            Assert.False(new InitRdb(Repo.TempDir()).initilizeMM(out emsg));
            // A failure must carry a reason, not only a false result.
            Assert.NotEqual("", emsg);
        }

        /// <summary>
        /// A fresh ASF012_PARAM database with the given tables, and a connection to it as postgres
        /// (unpooled: recreating the database ends the connections of an earlier test).
        /// </summary>
        static NpgsqlConnection ParamDb(string sql)
        {
            Pg.Recreate("ASF012_PARAM");
            Pg.Sql("ASF012_PARAM", sql);
            var csb = new NpgsqlConnectionStringBuilder { Host = "127.0.0.1", Username = "postgres", Password = Pg.Password, Database = "ASF012_PARAM", Pooling = false };
            var conn = new NpgsqlConnection(csb.ConnectionString);
            // The connection is returned open; each caller disposes it with a using block.
            conn.Open();
            return conn;
        }

        [Fact]
        public void GpuInfoUpdateSetsTheProductAndLimitsTheMinimalOne()
        {
            using (var conn = ParamDb("CREATE TABLE parameter_info (key1 text, key2 text, value text, update_datetime timestamp);" +
                "INSERT INTO parameter_info VALUES ('gpu','product_name','',null),('server','system','',null)," +
                "('request','max_receive_count','90',null),('request','max_avg_receive_count','60',null)"))
            {
                string emsg = null;
                // string_agg sorted by key1 then key2 gives a fixed order: gpu/product_name,
                // request/max_avg_receive_count, request/max_receive_count, server/system.
                const string values = "SELECT string_agg(value, ',' ORDER BY key1, key2) FROM parameter_info";

                Assert.True(DbParameterInfo.Instance.GpuInfoUpdate(conn, "RTX A2000", "0", ref emsg), emsg);
                // RTX A2000 with "0" sets the product and the system value and leaves the counts
                // at 60 and 90.
                Assert.Equal("RTX A2000,60,90,0", Pg.Sql("ASF012_PARAM", values));

                Assert.True(DbParameterInfo.Instance.GpuInfoUpdate(conn, "T400", "1", ref emsg), emsg);
                // T400 with "1" lowers both counts to 45, so the second call also overrides the 90
                // and 60 seeded by the table.
                Assert.Equal("T400,45,45,1", Pg.Sql("ASF012_PARAM", values));
            }
        }

        [Fact]
        public void ParameterReadsLeaveTheConnectionFreeForTheUpdateThatFollows()
        {
            // The table carries a primary key on (key1, key2), and update_datetime is NOT NULL
            // with a default of now().
            using (var conn = ParamDb("CREATE TABLE parameter_info (use_class integer, key1 varchar(64) NOT NULL, key2 varchar(64) NOT NULL, value varchar(256)," +
                " synchronism_flg integer, delete_flg integer, create_user text, create_datetime timestamp, update_user text," +
                " update_datetime timestamp NOT NULL DEFAULT now(), PRIMARY KEY (key1, key2));" +
                "INSERT INTO parameter_info (key1, key2, value) VALUES ('broker_1','ip_address','192.168.0.10'),('server','ip_address','192.168.0.20')," +
                "('srh01_save_flag','srh01_save_flag','0'),('img_save_path','alarm_history','/var/asf/img/alarmHistory')," +
                "('request','unregist_status','2'),('request','unregist_func','0'),('img_save_path','unregist_person','/var/asf/person.jpg')"))
            {
                var p = DbParameterInfo.Instance;
                string ip = "", key, path, unregistValue = "", emsg = "";
                // unregist starts true, so the later false result shows that unregistFuncGet wrote
                // it.
                bool unregist = true;

                // Each read is followed by another command on the same connection.
                Assert.True(p.brokerIpAddressGet(conn, ref ip));
                Assert.Equal("192.168.0.10", ip);
                Assert.True(p.faceMatchIpAddressGet(conn, ref ip));
                Assert.Equal("192.168.0.20", ip);
                // No encryption-key row exists yet, so the check fails; encryptKeySet then adds
                // K1, and encryptKeyUpdate later replaces it with K2.
                Assert.False(p.encryptKeyCheck(conn, out key));
                Assert.True(p.encryptKeySet(conn, "K1"));
                Assert.True(p.encryptKeyCheck(conn, out key));
                Assert.Equal("K1", key);
                Assert.True(p.encryptKeyUpdate(conn, "K2"));
                // srh01_save_flag starts at '0', which reads as off; faceSaveOn turns it to 1.
                Assert.False(p.faceSaveCheck(conn));
                Assert.True(p.faceSaveOn(conn));
                Assert.True(p.faceSavePathGet(conn, out path));
                // The stored path /var/asf/img/alarmHistory comes back without its last segment,
                // and the update below writes /srv/img/alarmHistory.
                Assert.Equal("/var/asf/img", path);
                Assert.True(p.faceSavePathUpdate(conn, "/srv/img"));
                Assert.True(p.unregistFuncGet(conn, ref unregist, ref unregistValue, ref emsg), emsg);
                // unregist_func holds '0', which reads as false.
                Assert.False(unregist);
                Assert.True(p.unregFuncSet(conn, true, ref emsg), emsg);
                Assert.True(p.unregistPersonPathGet(conn, ref path, ref emsg), emsg);
                Assert.Equal("/var/asf/person.jpg", path);
                Assert.True(p.unregistPersonPathUpdate(conn, "/srv/person.jpg", ref emsg), emsg);

                // With the ip_address rows left out and rows in key order, the stored values are:
                // both paths, key K2, unregist_func 1 and unregist_status 0 after
                // unregFuncSet(true) (seeded as 0 and 2), then the save flag 1.
                Assert.Equal("/srv/img/alarmHistory,/srv/person.jpg,K2,1,0,1", Pg.Sql("ASF012_PARAM",
                    "SELECT string_agg(value, ',' ORDER BY key1, key2) FROM parameter_info WHERE key2 <> 'ip_address'"));
            }
        }

        [Fact]
        public void SslParameterUpdateSwitchesTheUrisAndReportsAMissingOne()
        {
            using (var conn = ParamDb("CREATE TABLE parameter_info (key1 text, key2 text, value text, update_datetime timestamp);" +
                "INSERT INTO parameter_info VALUES ('broker_1','img_save_path_uri','http://192.168.0.10:80',null)," +
                "('img_save_path','URI','http://192.168.0.10:80',null),('cgi','alarm','http://192.168.0.20/cgi/alarm',null)"))
            {
                // Key order puts broker_1/img_save_path_uri first, then cgi/alarm, then
                // img_save_path/URI.
                const string values = "SELECT string_agg(value, ',' ORDER BY key1, key2) FROM parameter_info";

                Assert.True(DbParameterInfo.Instance.SslParameterUpdate(conn, true, "443"));
                Assert.Equal("https://192.168.0.10:443,https://192.168.0.20/cgi/alarm,https://192.168.0.10:443", Pg.Sql("ASF012_PARAM", values));

                // Removing the cgi row leaves one of the URIs the update expects missing.
                Pg.Sql("ASF012_PARAM", "DELETE FROM parameter_info WHERE key1 = 'cgi'");
                Assert.False(DbParameterInfo.Instance.SslParameterUpdate(conn, false, "80"));
                // The remaining rows stay at https and 443, so the failed call changed none of
                // them.
                Assert.Equal("https://192.168.0.10:443,https://192.168.0.10:443", Pg.Sql("ASF012_PARAM", values));
            }
        }

        [Fact]
        public void FileCopyCopiesUnderTheCameraNumberAndReportsIt()
        {
            var src = Path.Combine(Repo.TempDir(), "face.jpg");
            File.WriteAllText(src, "jpeg");
            var dst = Repo.TempDir();

            Assert.True(FileUtility.Instance.fileCopy(7, src, dst));
            // Camera number 7 becomes the three-digit prefix 007_ on the copied file's name.
            Assert.Equal("jpeg", File.ReadAllText(Path.Combine(dst, "007_face.jpg")));
        }

        [Fact]
        public void TaskEnableEnablesTheNamedTasksAndReportsAMissingOne()
        {
            // The Task Scheduler stand-in reads its folder once per process, so a folder set by an
            // earlier test stays in use.
            var dir = Environment.GetEnvironmentVariable("ASF_TASKS_DIR") ?? Repo.TempDir();
            // The variable stays set for the rest of the process, unlike the save and restore in
            // WithEnvDir.
            Environment.SetEnvironmentVariable("ASF_TASKS_DIR", dir);
            string[] tasks = { "ASF012 check A", "ASF012 check B" };
            foreach (var task in tasks)
                File.WriteAllText(Path.Combine(dir, task), "Enabled=False\nState=Ready\n");
            string emsg = string.Empty;

            // The third name has no record, so it alone is listed in emsg, while the two existing
            // tasks are enabled.
            TaskSchedulerControl.TaskEnable(new[] { tasks[0], tasks[1], "ASF012 missing" }, 2, ref emsg);

            Assert.Equal("not enabled: ASF012 missing", emsg);
            foreach (var task in tasks)
                Assert.Contains("Enabled=True", File.ReadAllText(Path.Combine(dir, task)));
        }

        [Fact]
        public void LeftoverFolderIsRenamedWithItsTimestampAndContigIsNotInOne()
        {
            var dir = Path.Combine(Repo.TempDir(), "batch");
            Directory.CreateDirectory(dir);
            Assert.True(FileUtility.Instance.DirectoryRename(dir, dir + "_20250101000000"));
            // The rename moves the folder: the old path must be gone, not copied.
            Assert.False(Directory.Exists(dir));
            Assert.True(Directory.Exists(dir + "_20250101000000"));

            // Check 1 looks for Contig after check 0 has renamed the leftover folders: in the
            // built .config and in the settings' defaults.
            var config = XDocument.Load(Repo.Exe("012_ASF900Startup", "ASF900Startup.exe.config"));
            // Single throws unless exactly one setting element has the name, so a missing or
            // duplicated setting also fails the test.
            Func<string, string> setting = name => config.Descendants("setting").Single(e => (string)e.Attribute("name") == name).Element("value").Value;
            var defaults = startup::ASF900Startup.Properties.Settings.Default;
            // Each renamed folder in the comma-separated list is checked against the Contig path
            // from both the built .config and the compiled defaults.
            foreach (var (folders, contig) in new[] { (setting("ASF900_RENAME_FOLDER"), setting("DEFRAG_PROGRAM_PATH")), (defaults.ASF900_RENAME_FOLDER, defaults.DEFRAG_PROGRAM_PATH) })
                foreach (var folder in folders.Split(','))
                    Assert.False(contig.StartsWith(folder + @"\", StringComparison.OrdinalIgnoreCase), contig + " is renamed with " + folder);
        }

        [Fact]
        public void InstallRowsEndWithTheEnvironmentAndHoldTheBrokerOnlyOnAMaster()
        {
            // The same table is built once for a master and once for a non-master install.
            foreach (var master in new[] { true, false })
            {
                var table = new DataTable();
                // installTableRegist is called on the empty table before installTableSet fills it.
                InstallStart.Instance.installTableRegist(table);
                string emsg = "", main = "", uninst = "", inst = "", disp = "", sub = "", msg = "", started = "";
                Assert.True(InstallStart.Instance.installTableSet(table, master, "en-us", "ja-jp", ref emsg));
                short i = 0;
                bool broker = false;
                // Rows are read by index until installTableGet returns false, so after the loop
                // main holds the last row's value.
                while (InstallStart.Instance.installTableGet(table, i, ref main, ref uninst, ref inst, ref disp, ref sub, ref msg, ref started, ref emsg))
                {
                    // broker turns true if any row's sub value is BRK.
                    broker |= sub == "BRK";
                    i++;
                }
                Assert.Equal(startup::ASF900Startup.Properties.Settings.Default.INSTALL_ENVIRONMENT, main);
                // A BRK row must appear exactly when master is true.
                Assert.Equal(master, broker);
            }
        }
    }
}
