/*
 * Backs up chosen tables of the BRK, OMM and MM PostgreSQL databases with pg_dump, one
 * custom-format archive per database. Main can take a settings path, calls passwordCheck to set
 * FaceVer and the A9EK calls that can change p, makes sure the backup folder exists, and builds
 * the pg_dump path before tableDump runs. tableDump gets the table lists and wait time from
 * confFileRead, which quotes each table name with batchArg. It then writes a batch file of three
 * pg_dump lines into the current directory and runs it through cmdExecuteWait, which hands p to it
 * as PGPASSWORD. The static fields are the state all these steps share, and the exit code is 0 or
 * -1.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Reflection;   // Assembly,MethodBase
using System.Text;
using log4net;
using Microsoft.Win32;
using A9EKM_SME_XT01;

namespace ASF950BackupTable
{
    class Program
    {
        /// <summary>
        /// Stays -1 until passwordCheck sets it to 1 or 2, which picks the A9EK call sequence used
        /// there.
        /// </summary>
        static short FaceVer = -1;              // Ver1: less than 9.6FP4  Ver2:9.6FP4 later
        /// <summary>
        /// Starts empty and is passed by ref only to selpq, so any later value comes from there.
        /// </summary>
        static string p="";                     // password for pg_Dump

        /// <summary>
        /// Combined with dumpCmd in Main. The batch also puts this same folder at the front of
        /// PATH.
        /// </summary>
        static string postgresPath = "C:\\PostgreSQL\\10\\bin";
        static string dumpCmd = "pg_dump.exe";                          // pg_Dump.exe path
        /// <summary>
        /// Replaced by the first command-line argument when one is given.
        /// </summary>
        static string confFilePath = "C:\\ASF900\\tool\\ASF950Tool\\ASF950BackupConfig.xml";
        
        // Backupフォルダパス
        static string bkupPath = "C:\\ASF900\\db\\backup";

        // Backupファイル名
        static string mmBkupFname = "MM_backup.dat";
        /// <summary>
        /// Each backup file name is joined to bkupPath to form the pg_dump -f target, for example
        /// C:\ASF900\db\backup\OMM_backup.dat.
        /// </summary>
        static string ommBkupFname = "OMM_backup.dat";
        static string brkBkupFname = "BRK_backup.dat";

        // pg_dump実行バッチファイル名
        static string dumpBatch = "ddddd.bat";

        // dump実行待ち時間
        static int execWaitTime = 1800000;
        
        /// <summary>
        /// log4net object
        /// </summary>
        private static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The order matters. p must be set before tableDump hands it to the batch it runs, and the
        /// backup folder must exist before pg_dump writes its output files there.
        /// </summary>
        static int Main(string[] args)
        {
            // Only args[0] is read, and any further arguments are ignored.
            if (0 < args.Length)
            {
                confFilePath = args[0];
            }

            // パスワード取出し
            passwordCheck();

            // Backupフォルダが無ければ作る
            backupPathCheck();

            // pg_Dump.exeパスを作る
            dumpCmd = Path.Combine(postgresPath, dumpCmd);

            // pg_dump起動
            return tableDump();
        }

        private static void passwordCheck()
        {
            // The variable starts as the HKLM root and is reassigned. If the subkey is missing it
            // becomes null, so the finally block has nothing to close.
            RegistryKey localMachineKey = Microsoft.Win32.Registry.LocalMachine;
            try
            {
                // The version is decided only by whether this key opens. Its contents are never
                // read, so it is opened read-only, which needs no administrator rights.
                localMachineKey = localMachineKey.OpenSubKey("Software\\WOW6432Node\\Lorvolin", false);
                if (localMachineKey != null)
                {
                    // regkey,solutionにWOW6432Node有(9.6FP4,10以降：Ver2)
                    FaceVer = 2;
                }
                else
                {
                    // regkey,solutionにWOW6432Node無(9.6FP4 less than：Ver1)
                    FaceVer = 1;
                }

                A9EK crypt = new A9EK();
                crypt.init();
                string str1 = String.Empty;
                string str2 = String.Empty;
                string str3 = String.Empty;

                if (FaceVer == 1)
                {
                    int retVal = crypt.mkpq(p, "p", FaceVer, ref str2, ref str3);
                }
                else
                {
                    // On Ver2, selpq gets p by ref, and mkpq runs with version 1 only when selpq
                    // returns nonzero.
                    if (crypt.selpq("p", 1, ref p) != 0)
                    {
                        int retVal = crypt.mkpq(p, "p", 1, ref str2, ref str3);
                    }
                }
            }
            finally
            {
                if (localMachineKey != null)
                    localMachineKey.Close();
            }
        }

        /// <summary>
        /// 設定ファイル取出し
        /// </summary>
        private static bool confFileRead(ref string brkParm,ref string ommParm,ref string mmParm)
        {
            // Stays false if Load or any node query throws, and tableDump then returns -1 without
            // writing a batch.
            bool retVal = false;
            try
            {
                // XMLファイル読込
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(confFilePath);

                // Dump(BackUp)実行待ち時間
                try
                {
                    // Has its own try, so a missing node (NullReferenceException) or non-numeric
                    // text keeps the earlier value (1800000 ms, 30 minutes) and the table lists
                    // are still read.
                    execWaitTime = Int32.Parse(xmlDocument.SelectSingleNode("BackupTableList/DumpExecWaitTime").InnerText);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                
                // BRKバックアップ対象テーブルを指定するパラメタを作る
                XmlNodeList nodeListBrkPrm = xmlDocument.SelectNodes("BackupTableList/BRK/BackupTable");
                // Reset before appending so no earlier value carries over. With no BackupTable
                // nodes it stays empty, pg_dump gets no -t, and the whole database is dumped.
                brkParm = "";
                foreach (XmlNode node in nodeListBrkPrm)
                {
                    // Example: table orders becomes " -t ^"orders^"". cmd drops the carets, and
                    // pg_dump receives orders.
                    brkParm += " -t " + batchArg(node.InnerText);
                }

                // OMMバックアップ対象テーブルを指定するパラメタを作る
                XmlNodeList nodeListOMMPrm = xmlDocument.SelectNodes("BackupTableList/OMM/BackupTable");
                ommParm = "";
                foreach (XmlNode node in nodeListOMMPrm)
                {
                    ommParm += " -t " + batchArg(node.InnerText);
                }

                // MMバックアップ対象テーブルを指定するパラメタを作る
                XmlNodeList nodeListMMPrm = xmlDocument.SelectNodes("BackupTableList/MM/BackupTable");
                mmParm = "";
                foreach (XmlNode node in nodeListMMPrm)
                {
                    mmParm += " -t " + batchArg(node.InnerText);
                }

                retVal = true;

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// バッチファイルの1行に書くコマンド引数を作る
        /// </summary>
        private static string batchArg(string value)
        {
            // コマンドライン引数としてのクォート
            StringBuilder quoted = new StringBuilder("\"");
            // Counts a run of backslashes whose output depends on the next character. Before a
            // quote they are doubled plus one, so a\"b becomes "a\\\"b". Before any other
            // character they are kept as they are.
            int backslashes = 0;
            foreach (char c in value)
            {
                // A line break would split the batch line into a second command, so CR and LF are
                // dropped.
                if (c == '\r' || c == '\n')
                {
                    continue;
                }
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }
                if (c == '"')
                {
                    quoted.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    quoted.Append('\\', backslashes);
                }
                quoted.Append(c);
                backslashes = 0;
            }
            // A trailing run is doubled so the closing quote stays a quote: ab\ becomes "ab\\".
            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');

            // cmd の特殊文字をエスケープ
            StringBuilder result = new StringBuilder();
            foreach (char c in quoted.ToString())
            {
                // cmd expands %...% in batch files, and %% yields a literal percent sign.
                if (c == '%')
                {
                    result.Append("%%");
                    continue;
                }
                // The caret makes cmd treat the next character literally. This includes the quotes
                // added above, so they reach pg_dump unchanged.
                if ("()!^\"<>&|".IndexOf(c) >= 0)
                {
                    result.Append('^');
                }
                result.Append(c);
            }
            return result.ToString();
        }

        /// <summary>
        /// Backupフォルダが無ければ作る
        /// </summary>
        /// <returns>1:作成 0:既存</returns>
        private static short backupPathCheck()
        {
            short retVal = 1;
            // Creates missing parent folders as well, since pg_dump writes straight into bkupPath.
            if (!Directory.Exists(bkupPath))
            {
                Directory.CreateDirectory(bkupPath);
            }
            else
            {
                retVal = 0;
            }

            return retVal;
        }

        /// <summary>
        /// pg_dump実行
        /// </summary>
        /// <returns>0:success -1:NG</returns>
        static int tableDump()
        {
            // The batch file is written here, run by its bare name and deleted by it, so the
            // current directory must not change in between.
            string batchPath = Directory.GetCurrentDirectory() +  "\\" + dumpBatch;

            // cd /d %~dp0 moves into the batch's own folder, and set path lets pg_dump find the
            // PostgreSQL DLLs.
            string batchData = "@echo off" + Environment.NewLine;
            batchData += "cls" + Environment.NewLine;
            batchData += "cd /d %~dp0" + Environment.NewLine;
            batchData += "set path=C:\\PostgreSQL\\10\\bin;%PATH%" + Environment.NewLine;


            string brkParm="";
            string ommParm="";
            string mmParm="";

            if (confFileRead(ref brkParm,ref ommParm,ref mmParm) == true)
            {
                // BRK
                string args = " -Fc -U postgres -d BRK -f " + bkupPath + "\\" + brkBkupFname + brkParm;
                // The logged line has no password, because it travels only in the environment.
                logger.Debug(dumpCmd + args);
                batchData += dumpCmd + args + Environment.NewLine;

                // OMM
                args = " -Fc -U postgres -d OMM -f " + bkupPath + "\\" + ommBkupFname + ommParm;
                logger.Debug(dumpCmd + args);
                batchData += dumpCmd + args + Environment.NewLine;

                // MM
                args = " -Fc -U postgres -d MM -f " + bkupPath + "\\" + mmBkupFname + mmParm;
                logger.Debug(dumpCmd + args);
                batchData += dumpCmd + args + Environment.NewLine;

                // Close below flushes the whole text before cmd reads the file.
                batchData += "exit /b" + Environment.NewLine;

                // バッチファイル作成
                StreamWriter sw = new StreamWriter(batchPath);
                sw.Write(batchData);
                sw.Close();

                // confFileRead has already run at this point, so the wait uses the wait time read
                // from the settings file. A batch that did not start, or is still running when the
                // wait ends, is a failure, and a running batch file is not deleted under cmd.
                if (cmdExecuteWait(dumpBatch, "") == false)
                {
                    // The batch file is left on disk in this case.
                    return -1;
                }

                // バッチファイル削除
                try
                {
                    // A failed delete is only logged, and the run still counts as success.
                    File.Delete(dumpBatch);
                }
                catch (Exception ex)
                {
                    logger.Fatal("Delete Batch ... " + ex.Message);
                }

                // 0 means only that the batch ended within the wait. pg_dump exit codes are not
                // examined.
                return 0;
            }

            // Reached when the settings file could not be read, so no batch is written.
            return -1;
        }

        //
        // コマンド実行 (true: 待ち時間内に終了した)
        //
        static bool cmdExecuteWait(string cmd,string para)
        {
            // Any exception, such as the batch failing to start, is printed and returns false.
            try
            {
                Console.WriteLine(cmd);
                Console.WriteLine(para);

                var psi = new ProcessStartInfo();
                psi.FileName = cmd;

                // ウィンドウを表示しないようにする。
                psi.CreateNoWindow = true;

                // シェルを使用しないようにする。
                psi.UseShellExecute = false;

                // pg_dump reads PGPASSWORD from the environment, so it does not prompt. The password
                // is handed to the batch here and never written into the batch file.
                psi.EnvironmentVariables["PGPASSWORD"] = p;

                // UseShellExecuteがfalseのとき、Verbプロパティの値は常に"open"になるので
                //設定しても無視される。
                psi.Verb = "RunAs";
                
                // 引数があれば引数を追加
                if(para != "")
                {
                    // tableDump passes "", so no arguments are set for the batch.
                    psi.Arguments = para;
                }
                // ProcessStartInfo を渡して、外部アプリケーションを起動する。
                // この時点で、外部のアプリケーションは、起動する。
                var process = Process.Start(psi);
                
                // 外部アプリケーションが終了するまで待つ。
                return process.WaitForExit(execWaitTime);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return false;
        }



    }
}
