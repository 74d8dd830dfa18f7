/*
 * Shared helpers for logging, file handling and number parsing. DBGTrace is the common sink: it
 * prints a timestamped line to the console and passes the message, the caller's file name, line
 * and member on to LogUtil. The file helpers and the RedisAccess methods log through it. Each file
 * helper turns any exception into a logged false return instead of throwing, and the Get*
 * converters return a caller-chosen default whenever parsing fails.
 */
using System;
using System.Timers;
using System.IO;

namespace ASFCheckFv
{
    public static class Utils
    {

        /// <summary>
        /// デバッグログ
        /// </summary>
        /// <param name="mes"></param>
        /// <param name="logLevel"></param>
        /// <param name="filePath"></param>
        /// <param name="lineNum"></param>
        /// <param name="memberName"></param>
        public static void DBGTrace(
            string mes,
            LibLog.LogW.LVL logLevel = LibLog.LogW.LVL.DBG,
            [System.Runtime.CompilerServices.CallerFilePath] string filePath = "",
            [System.Runtime.CompilerServices.CallerLineNumber] int lineNum = 0,
            [System.Runtime.CompilerServices.CallerMemberName] string memberName = ""
            )
        {
            //メモ: 引数にアトリビュートを付加すると、未指定の時にそのアトリビュートに該当する値が代入される

            //ファイル名の取得
            string fileName = System.IO.Path.GetFileName(filePath);

            //メソッド名の取得
            string meth = string.Format("[{0}] {1}", memberName, mes);

            // The console line uses local time and prefixes the message with the member name. The
            // log call gets only the file name, not the full filePath.
            Console.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + " " + meth);

            // ログ出力
            LogUtil.LogWrite(logLevel, mes, fileName, lineNum, memberName);
        }

        // ファイル削除(読取専用ファイルも削除対応)
        public static bool ForceDeleteFile(string filePath)
        {
            try
            {
                FileInfo file = new FileInfo(filePath);
                // Deleting a read-only file throws, so the flag is cleared first. Assigning Normal
                // also clears any other attributes the file had.
                if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    file.Attributes = FileAttributes.Normal;
                }
                file.Delete();
                DBGTrace("Success File Delete:" + filePath);
                return true;
            }
            catch (Exception exp)
            {
                DBGTrace("Exception:" + exp);
            }

            return false;
        }


        // ディレクトリ作成(すでに存在する時は作成しない)
        public static bool CreateDirectory(string dirPath)
        {
            try
            {
                if (Directory.Exists(dirPath))
                {
                    DBGTrace("OK. Directory already exists." + dirPath);
                    return true;
                }

                // Directory.CreateDirectory also creates any missing parent directories, and it
                // does not fail when the directory already exists, so the Exists check above
                // changes only what gets logged.
                Directory.CreateDirectory(dirPath);
                DBGTrace("Success Create Directory:" + dirPath);
                return true;
            }
            catch (Exception exp)
            {
                DBGTrace("Exception:" + exp);
            }

            return false;
        }


        // ファイルコピー
        public static bool FileCopy(string srcFile, string dstFile)
        {
            try
            {
                // Without the overwrite flag, File.Copy throws when dstFile already exists, so an
                // existing target makes this return false.
                File.Copy(srcFile, dstFile);
                DBGTrace("Success File Copy:" + srcFile + " --> " + dstFile);
                return true;
            }
            catch (Exception exp)
            {
                DBGTrace("Exception:" + exp);
            }

            return false;
        }

        // Conver string to int
        public static int GetInt(string intStr, int defaultVal = 0)
        {
            int ret = defaultVal;

            // TryParse sets ret to 0 when it fails, so the default has to be restored afterwards:
            // GetInt("abc", 5) returns 5, and GetInt(null) returns 0.
            if (!int.TryParse(intStr, out ret))
            {
                // 情報未設定
                ret = defaultVal;
            }

            return ret;
        }

        // Conver string to long
        public static long GetLong(string longStr, long defaultVal = 0)
        {
            long ret = defaultVal;

            // Same fallback rule as GetInt. GetLong("12x", -1) returns -1, and values outside the
            // long range also fail and yield the default.
            if (!long.TryParse(longStr, out ret))
            {
                // 情報未設定
                ret = defaultVal;
            }

            return ret;
        }

        // Conver string to float
        public static float GetFloat(string floatStr, float defaultVal = 0)
        {
            float ret = defaultVal;

            // TryParse without a culture uses the current culture, so whether "1.5" parses depends
            // on the machine's decimal separator; GetDouble below behaves the same way.
            if (!float.TryParse(floatStr, out ret))
            {
                // 情報未設定
                ret = defaultVal;
            }

            return ret;
        }

        // Conver string to double
        public static double GetDouble(string doubleStr, double defaultVal = 0)
        {
            double ret = defaultVal;

            if (!double.TryParse(doubleStr, out ret))
            {
                // 情報未設定
                ret = defaultVal;
            }

            return ret;
        }
    }
}
