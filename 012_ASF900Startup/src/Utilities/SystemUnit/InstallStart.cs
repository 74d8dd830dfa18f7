/*
 * Holds the wizard's install plan in a DataTable with seven string columns, one row per component,
 * runs each row's batch files, and prepares the PostgreSQL 10 server. installTableRegist must add
 * the columns before installTableSet fills the rows. Callers then read the rows by index with
 * installTableGet until it returns false, and pass the paths to ProgramInstall. The PostgreSQL
 * helpers work on fixed folders under Program Files and a fixed service name. They log their
 * errors instead of throwing or returning them, so the caller cannot tell from them whether they
 * succeeded.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using ASF900Startup.Utilities.CommonUnit;

namespace ASF900Startup.Utilities.SystemUnit
{
    /// <summary>
    /// The list of components the wizard installs, their install runs, and the PostgreSQL set-up
    /// (configuration, library, client addresses, restart).
    /// </summary>
    internal class InstallStart
    {
        private const string PG_SERVICE_NAME = "postgresql-x64-10";
        private const string PG_DATA_DIR = @"C:\Program Files\PostgreSQL\10\data";
        private const string PG_LIB_DIR = @"C:\Program Files\PostgreSQL\10\lib";
        /// <summary>
        /// This is the limit for each wait in postgreRestart. When it passes, WaitForStatus throws
        /// a timeout exception, and the exception is logged.
        /// </summary>
        private static readonly TimeSpan PG_WAIT = TimeSpan.FromSeconds(60);

        public const string INS_MAIN_TITLE = "MainTitle";
        public const string INS_UNINST_PATH = "UninstallPath";
        public const string INS_INST_PATH = "InstallPath";
        public const string INS_DISP_TITLE = "DispTitle";
        public const string INS_SUB_TITLE = "SubTitle";
        public const string INS_DISP_MSG = "DispMsg";
        public const string INS_STARTED_MSG = "StartedMsg";

        private static InstallStart instance = null;

        public static InstallStart Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InstallStart();
                }
                return (instance);
            }
        }

        public void installTableRegist(DataTable dt)
        {
            dt.Columns.Add(INS_MAIN_TITLE, typeof(string));
            dt.Columns.Add(INS_UNINST_PATH, typeof(string));
            dt.Columns.Add(INS_INST_PATH, typeof(string));
            dt.Columns.Add(INS_DISP_TITLE, typeof(string));
            dt.Columns.Add(INS_SUB_TITLE, typeof(string));
            dt.Columns.Add(INS_DISP_MSG, typeof(string));
            dt.Columns.Add(INS_STARTED_MSG, typeof(string));
        }

        /// <summary>
        /// Fills the install rows in install order: PostgreSQL, the server software (the broker
        /// only on a master), then the environment row, at which the databases are built. The
        /// batch files lie under install\ of the folder above the wizard's.
        /// </summary>
        public bool installTableSet(DataTable dt, bool master, string lang, string lang2, ref string emsg)
        {
            // Only the exact, case-sensitive text "ja-jp" selects the Japanese progress and
            // completion messages; any other value gives English.
            bool ja = (lang == "ja-jp");
            string dispMsg = ja ? "インストール中" : "Installing";
            string startedMsg = ja ? "インストール完了" : "Installed";
            try
            {
                // Only the rows are cleared and the columns are kept, so installTableRegist must
                // have run first. Calling this again rebuilds the plan.
                dt.Rows.Clear();
                dt.Rows.Add("Middleware", @"install\PostgreSQL\uninstall.bat", @"install\PostgreSQL\install.bat", "PostgreSQL", "PostgreSQL 10", dispMsg, startedMsg);
                // A master gets four rows (PostgreSQL, broker, face match, environment) and any
                // other PC gets three, so the row indexes after 0 differ between the two.
                if (master)
                {
                    dt.Rows.Add("ASF950 Server Software", @"install\BRK\uninstall.bat", @"install\BRK\install.bat", "ASF950 Broker", "BRK", dispMsg, startedMsg);
                }
                dt.Rows.Add("ASF950 Server Software", @"install\FM\uninstall.bat", @"install\FM\install.bat", "ASF950 Face Match", "FM", dispMsg, startedMsg);
                dt.Rows.Add(Properties.Settings.Default.INSTALL_ENVIRONMENT, @"install\Environment\uninstall.bat", @"install\Environment\install.bat", "ASF950 Environment", "Environment", dispMsg, startedMsg);
                return true;
            }
            catch (Exception e)
            {
                emsg = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Row i of the table; false after the last row.
        /// </summary>
        public bool installTableGet(DataTable dt, short i, ref string mainTitle, ref string uninstPath, ref string instPath, ref string dispTitle, ref string subTitle, ref string dispMsg, ref string startedMsg, ref string emsg)
        {
            // Indexes start at 0. With four rows, i = 4 returns false and leaves every ref
            // argument unchanged, which is how a caller's loop ends.
            if (i < 0 || i >= dt.Rows.Count)
            {
                return false;
            }
            DataRow dr = dt.Rows[i];
            mainTitle = (string)dr[INS_MAIN_TITLE];
            uninstPath = (string)dr[INS_UNINST_PATH];
            instPath = (string)dr[INS_INST_PATH];
            dispTitle = (string)dr[INS_DISP_TITLE];
            subTitle = (string)dr[INS_SUB_TITLE];
            dispMsg = (string)dr[INS_DISP_MSG];
            startedMsg = (string)dr[INS_STARTED_MSG];
            return true;
        }

        /// <summary>
        /// Runs the uninstall batch (when present), then the install batch, from the current
        /// folder. A nonzero exit code fails.
        /// </summary>
        public bool ProgramInstall(string uninstPath, string instPath, ref string msg)
        {
            try
            {
                // The exit code of the uninstall batch is not checked; only the exit code of the
                // install batch decides the result.
                if (File.Exists(uninstPath))
                {
                    BatchRun(uninstPath);
                }
                // Example: if install\FM\install.bat ends with exit code 3, msg becomes
                // "install\FM\install.bat exit code 3" and the method returns false.
                int code = BatchRun(instPath);
                if (code != 0)
                {
                    msg = instPath + " exit code " + code;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                msg = e.Message;
                return false;
            }
        }

        private int BatchRun(string path)
        {
            // cmd /c runs the batch and exits with the batch's exit code. The path is quoted so
            // that folders containing spaces work.
            ProcessStartInfo psi = new ProcessStartInfo("cmd.exe", "/c \"" + path + "\"");
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            using (Process proc = Process.Start(psi))
            {
                proc.WaitForExit();
                return proc.ExitCode;
            }
        }

        /// <summary>
        /// Replaces the server's postgresql.conf with the given one.
        /// </summary>
        public void postgreProcConfigFileCopy(string confPath)
        {
            try
            {
                // Overwrites any existing postgresql.conf. If the copy fails, the error is only
                // logged and the old file may remain.
                File.Copy(confPath, Path.Combine(PG_DATA_DIR, "postgresql.conf"), true);
            }
            catch (Exception e)
            {
                LogWrite.logWrite(LogNo.Error, "[postgreProcConfigFileCopy] " + e.Message);
            }
        }

        /// <summary>
        /// Copies every file of the given folder into the server's lib folder.
        /// </summary>
        public void postgreProcLibraryCopy(string libPath)
        {
            try
            {
                // Only top-level files are copied, not subfolders. An error ends the loop, so
                // files copied before it stay and the rest are skipped.
                foreach (string file in Directory.GetFiles(libPath))
                {
                    File.Copy(file, Path.Combine(PG_LIB_DIR, Path.GetFileName(file)), true);
                }
            }
            catch (Exception e)
            {
                LogWrite.logWrite(LogNo.Error, "[postgreProcLibraryCopy] " + e.Message);
            }
        }

        /// <summary>
        /// Lets the face-match address connect, with a password, to every database.
        /// </summary>
        public void postgreConfigAppend(string ip)
        {
            try
            {
                // Each call appends one line that lets the single address ip/32 reach all
                // databases as any user, checked with md5 passwords. Calling twice with the same
                // ip adds the same line twice.
                File.AppendAllText(Path.Combine(PG_DATA_DIR, "pg_hba.conf"), Environment.NewLine + "host    all    all    " + ip + "/32    md5" + Environment.NewLine);
            }
            catch (Exception e)
            {
                LogWrite.logWrite(LogNo.Error, "[postgreConfigAppend] " + e.Message);
            }
        }

        public void postgreRestart()
        {
            try
            {
                using (ServiceController sc = new ServiceController(PG_SERVICE_NAME))
                {
                    // Stop is skipped when the service is already stopped, because
                    // ServiceController.Stop throws on a stopped service.
                    if (sc.Status != ServiceControllerStatus.Stopped)
                    {
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, PG_WAIT);
                    }
                    // If the stop timed out, the exception skips this start, and the service may
                    // stay down.
                    sc.Start();
                    sc.WaitForStatus(ServiceControllerStatus.Running, PG_WAIT);
                }
            }
            catch (Exception e)
            {
                LogWrite.logWrite(LogNo.Error, "[postgreRestart] " + e.Message);
            }
        }
    }
}
