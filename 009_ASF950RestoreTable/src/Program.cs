/*
 * Restores up to three PostgreSQL databases from dump files in a fixed backup folder by writing a
 * batch script and running it. Main may take a config file path as its first argument. It then
 * gets the database password into the shared field p through an A9EK object and returns -1 if the
 * backup folder is missing. Otherwise it prefixes pg_restore with the PostgreSQL bin path and
 * calls tableRestore. tableRestore reads the wait time, writes one pg_restore line per dump file
 * found, runs the script through cmdExecuteWait with p supplied as PGPASSWORD, and deletes the
 * script only if it finished within the wait.
 */
using log4net;
using Microsoft.Win32;
using A9EKM_SME_XT01;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ASF950RestoreTable {
    class Program {
        /// <summary>
        /// FaceVer stays -1 until passwordCheck sets it to 1 or 2.
        /// </summary>
        private static Int16 FaceVer = -1;
        /// <summary>
        /// passwordCheck may fill p, and cmdExecuteWait later reads it; it starts empty.
        /// </summary>
        private static String p = "";
        private static String postgresPath = "C:\\PostgreSQL\\10\\bin";
        private static String restoreCmd = "pg_restore.exe";
        private static String confFilePath = @"C:\ASF900\tool\ASF950Tool\ASF950BackupConfig.xml";
        private static String bkupPath = @"C:\ASF900\db\backup";
        private static String mmBkupFname = "MM_backup.dat";
        private static String ommBkupFname = "OMM_backup.dat";
        private static String brkBkupFname = "BRK_backup.dat";
        private static String restoreBatch = "rrrrr.bat";
        /// <summary>
        /// This is the wait in milliseconds for the script. It is replaced by RestoreExecWaitTime
        /// when the config file parses.
        /// </summary>
        private static int execWaitTime = 1800000;
        private static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        static int Main(string[] args)
        {
            //  Argument Check
            if (args.Length != 0) {
                // Only the first argument is used, and confFileRead reads the path later.
                confFilePath = args[0];
            }

            //  Password Check
            passwordCheck();

            //  Backup Path Directory Exitstence Check
            if (backupPathCheck() != 0) {
                return -1;
            }
            // This runs after the checks, so every generated line calls
            // C:\PostgreSQL\10\bin\pg_restore.exe.
            restoreCmd = Path.Combine(postgresPath, restoreCmd);
            //  Restore Table Datas
            tableRestore();
            // tableRestore reports no outcome, so 0 is returned even if the script never started
            // or ran past the wait.
            return 0;
         }

        private static void passwordCheck()
        {
            RegistryKey registryKeyData = Registry.LocalMachine;

            try
            {
                // The key is opened read-only (no administrator rights needed), and its presence
                // alone selects FaceVer 2; otherwise FaceVer is 1.
                registryKeyData = registryKeyData.OpenSubKey("Software\\WOW6432Node\\Lorvolin", false);
                if (registryKeyData != null)
                {
                    FaceVer = 2;
                }
                else
                {
                    FaceVer = 1;
                }
                // The A9EK object is initialised before either call that can write into p or the
                // key strings.
                A9EK commonFunction = new A9EK();
                commonFunction.init();
                String priv = String.Empty;
                String pub = string.Empty;
                if (FaceVer == 1)
                {
                    // For FaceVer 1, mkpq gets p as it stands; priv and pub come back by reference
                    // and are not read afterwards.
                    commonFunction.mkpq(p, "p", FaceVer, ref priv, ref pub);
                }
                else
                {
                    // selpq may fill p by reference. A nonzero return falls back to mkpq with the
                    // version number 1 rather than FaceVer.
                    int retVal = commonFunction.selpq("p", 1, ref p);
                    if (retVal != 0 )
                    {
                        commonFunction.mkpq(p, "p", 1, ref priv, ref pub);
                    }
                }
            }
            finally
            {
                // This closes whatever the variable holds: the opened subkey, or LocalMachine
                // itself if OpenSubKey threw. It is null when the subkey was absent.
                if (registryKeyData != null)
                {
                    registryKeyData.Close();
                }
            }
        }

        private static Boolean confFileRead()
        {
            Boolean sRet = false;
            try
            {   XmlDocument xd = new XmlDocument();
                // A load failure, a missing RestoreExecWaitTime node, or a non-numeric value all
                // land in the catch. That leaves execWaitTime unchanged and returns false.
                xd.Load(confFilePath);

                execWaitTime = Int32.Parse(xd.SelectSingleNode("BackupTableList/RestoreExecWaitTime").InnerText);
                sRet = true;
            }
            catch (Exception ex)
            {   Console.WriteLine(ex.Message);
            }
            return sRet;
        }

        private static Int16 backupPathCheck()
        {
            // The result is 0 when bkupPath exists and 1 otherwise; Main treats any nonzero value
            // as failure.
            Int16 sRet = 1;
            if (Directory.Exists(bkupPath)) { sRet = 0; }
            return sRet;
        }

        private static void tableRestore()
        {
            // The result is ignored, so a failed read keeps the default wait.
            confFileRead();

            /*
                Batch Make
            */
            string batchPath = Directory.GetCurrentDirectory() + "\\" + restoreBatch;
            // The script turns echo off, clears the screen, moves to its own folder through %~dp0,
            // and puts the PostgreSQL bin folder first on PATH.
            String batchData = "@echo off" + Environment.NewLine;
            batchData = batchData + "cls" + Environment.NewLine;
            batchData = batchData + "cd /d %~dp0" + Environment.NewLine;
            batchData = batchData + "set path=C:\\PostgreSQL\\10\\bin;%PATH%" + Environment.NewLine;
            String strArguments = "";
            
            /*
             *  BRK Back
             */
            string backupFilePath = bkupPath + "\\" + brkBkupFname;
            // Each dump file is optional, so the script may end up with no restore line at all.
            if (File.Exists(backupFilePath))
            {
                // The dump reaches pg_restore through stdin redirection, connecting as postgres.
                // The restore order is BRK, then OMM, then MM.
                strArguments = restoreCmd + " -d BRK -U postgres < " + backupFilePath;
                logger.Debug(strArguments);
                batchData = batchData + strArguments + Environment.NewLine;
            }

            /*
             *  OMM Back
             */
            backupFilePath = bkupPath + "\\" + ommBkupFname;
            if (File.Exists(backupFilePath))
            {
                strArguments = restoreCmd + " -d OMM -U postgres < " + backupFilePath;
                logger.Debug(strArguments);
                batchData = batchData + strArguments + Environment.NewLine;
            }

            /*
             *  MM Back
             */
            backupFilePath = bkupPath + "\\" + mmBkupFname;
            if (File.Exists(backupFilePath))
            {
                strArguments = restoreCmd + " -d MM -U postgres < " + backupFilePath;
                logger.Debug(strArguments);
                batchData = batchData + strArguments + Environment.NewLine;
            }
            batchData = batchData + "exit /b" + Environment.NewLine;

            // Any existing rrrrr.bat in the current folder is overwritten.
            StreamWriter writer = new StreamWriter(batchPath);
            writer.Write(batchData);
            writer.Close();
            //  Run Batch
            if (cmdExecuteWait(restoreBatch, "") == false)
            {
                // Not started, or still running when the wait ended: a running script is not
                // deleted under cmd, which reads it line by line.
                return;
            }

            //  Batch Delete
            try
            {
                // The relative name resolves against the current folder, the same one batchPath
                // was built from.
                File.Delete(restoreBatch);
            }
            catch(Exception ex)
            {
                // A failed delete is logged, not rethrown.
                logger.Fatal("Delete Batch ... " + ex.Message);
            }
        }

        private static Boolean cmdExecuteWait(string cmd, string para)
        {
            try
            {
                Console.WriteLine(cmd);
                Console.WriteLine(para);
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = cmd;
                startInfo.CreateNoWindow = true;
                startInfo.UseShellExecute = false;
                // pg_restore reads PGPASSWORD from the environment, so it does not stop at a password
                // prompt. The password is handed to the script here and never written into it.
                startInfo.EnvironmentVariables["PGPASSWORD"] = p;
                startInfo.Verb = "RunAs";
                // An empty para means no arguments; tableRestore always passes "".
                if (para != "")
                {
                    startInfo.Arguments = para;
                }
                // WaitForExit returns false once the timeout elapses without stopping the script, so
                // a restore may still be running after this returns. The default 1800000 ms is 30
                // minutes.
                return Process.Start(startInfo).WaitForExit(execWaitTime);
            }
            catch (Exception ex)
            {
                // Start failures, such as the script not being found, are printed and become
                // false.
                Console.WriteLine(ex.Message);
            }
            return false;
        }
    }
}
