/*
 * Reads per-minute counts from a Redis database for the last few whole minutes and appends them as
 * "time,count" lines to a text file. Main takes an optional minute count from the command line.
 * LimitedDataGet then builds the lines from Redis, and LimitedFileMake writes them only when
 * something was found. Before writing, LimitedFileMake checks the file size; if it is too large,
 * it calls BackupFile to shift numbered copies and starts a fresh file.
 */
using System;
using System.IO;
using TeamDev.Redis;
using System.Net.NetworkInformation;

namespace ASF950Monitoring
{
    class Program
    {
        /// <summary>
        /// 何分間分のデータを取得してファイルに書き込むか
        /// </summary>
        private static int executeIntervalMinute = 5;

        /// <summary>
        /// 何分間分のデータを取得してファイルに書き込むかの最小値
        /// </summary>
        private static int executeIntervalMin = 1;

        /// <summary>
        /// 何分間分のデータを取得してファイルに書き込むかの最大値
        /// </summary>
        private static int executeIntervalMax = 10;

        /// <summary>
        /// 制限時間データファイル
        /// </summary>
        private static string bestShotLimtedFile = @"C:\ASF900\htdocs\ASF900\BestShotLimited.txt";
        
        /// <summary>
        /// 制限時間データファイルの最大サイズKバイト単位
        /// </summary>
        private static int maxFileSize = 1024;

        /// <summary>
        /// 制限時間データファイルの履歴数
        /// </summary>
        private static int maxFileHistory = 10;

        /// <summary>
        /// 接続先IPアドレス
        /// </summary>
        private static string conIP = "127.0.0.1";

        /// <summary>
        /// 接続先ポート番号
        /// </summary>
        private static int conPort = 6379;

        /// <summary>
        /// 接続先DBのインデックス
        /// </summary>
        private static string dbIndex = "4";
        
        /// <summary>
        /// 制限時間キーの接尾辞
        /// </summary>
        private static string limitedSuffix = "_L";
        static void Main(string[] args)
        {
            // The first argument sets the minute count only if it parses as an integer between
            // executeIntervalMin and executeIntervalMax inclusive; otherwise the default of 5
            // stays.
            if (args.Length > 0)
            {
                int optionValue = executeIntervalMinute;
                if (Int32.TryParse(args[0], out optionValue))
                {
                    if(optionValue >= executeIntervalMin && optionValue <= executeIntervalMax)
                    {
                        executeIntervalMinute = optionValue;
                    }
                }
            }
            
            string data = LimitedDataGet();
            // An empty string means no key had a nonzero value, or Redis failed before any line
            // was built, so the file is left untouched.
            if(data != "")
            {
                LimitedFileMake(data);
            }
        }

        /// <summary>
        /// リミッタデータ取得
        /// </summary>
        /// <returns>取得したデータ</returns>
        private static string LimitedDataGet()
        {
            RedisDataAccessProvider redis = null;
            string mLogData = "";
            try{
                //Redisデータベースインスタンス作成
                redis = new RedisDataAccessProvider();

                //Redis接続情報変更
                redis.Configuration.LogUnbalancedCommands = true;
                redis.Configuration.Host = conIP;
                redis.Configuration.Port = conPort;

                try{
                    //接続してDBを選択
                    redis.Connect();
                    // The database must be selected, and its reply awaited, before the reads, or
                    // the keys would be looked up in the default database.
                    redis.WaitComplete(redis.SendCommand(RedisCommand.SELECT, dbIndex));

                    // The window starts N minutes back and covers N keys, so the current,
                    // unfinished minute is excluded; for N=5 at 10:07:30 UTC the keys run from
                    // "…10:02_L" to "…10:06_L".
                    DateTime baseTime = DateTime.UtcNow.AddMinutes(-executeIntervalMinute);
                    for(int t = 0;t < executeIntervalMinute;t++)
                    {
                        string strBaseTime = baseTime.ToString("yyyy-MM-dd HH:mm");
                        string limitedKey = strBaseTime + limitedSuffix;
                        string value = redis.Strings[limitedKey].Get();
                        // Missing keys and zero counts produce no line, so minutes with no
                        // activity leave no trace in the file.
                        if (value != null && value != "0")
                        {
                            // Lines are joined without a trailing newline, because WriteLine in
                            // LimitedFileMake adds the last one.
                            if(mLogData != "")
                            {
                                mLogData += Environment.NewLine;
                            }
                            mLogData += strBaseTime + "," + value; //yyyy-MM-dd HH:mm (UTC),カウント値
                        }
                        baseTime = baseTime.AddMinutes(1);
                    }
                } catch (Exception){
                }
            }
            finally{
                if (redis != null){
                    redis.Close();
                }
            }

            // If Redis throws partway through, the inner catch swallows the error and the lines
            // gathered so far are still returned.
            return mLogData;
        }

        /// <summary>
        /// 制限時間データをファイルへ出力
        /// </summary>
        /// <param name="data">書き込むデータ</param>
        private static void LimitedFileMake(string data)
        {
            // 追記モード設定
            bool append = true;
            try
            {
                // ファイルサイズをチェックして指定以上なら既存ファイルを移動する
                FileInfo fileInfo = new FileInfo(bestShotLimtedFile);
                // The limit is in kilobytes, so 1024 means 1,048,576 bytes; a missing file makes
                // Length throw FileNotFoundException, so append stays true and the writer creates
                // the file.
                if (fileInfo.Length >= (maxFileSize * 1024))
                {
                    // サイズオーバーの場合は新しいファイルで書き込む
                    append = false;
                    // Passing maxFileHistory - 1 keeps numbered copies .1 to .9; with the live
                    // file that makes 10 generations.
                    BackupFile(bestShotLimtedFile, maxFileHistory - 1, ".");
                }
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception)
            {
            }

            // With append false the writer truncates the file, whose old contents BackupFile has
            // just copied to ".1".
            StreamWriter sw = null;
            try
            {
                //指定したファイルを書き込み用に開く
                sw = new StreamWriter(bestShotLimtedFile, append);
                //ファイルに書き込む
                sw.WriteLine(data);
            }
            catch (Exception)
            {
            }
            finally
            {
                //閉じる
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// fileを移動する
        /// </summary>
        /// <param name="path">対象ファイルのパス</param>
        /// <param name="maxBackup">対象ファイルの最大移動数</param>
        /// <param name="backupsuffix">バックアップファイル用のサフィックス</param>
        private static void BackupFile(string path, int maxBackup, string backupsuffix)
        {
            if (!File.Exists(path) || maxBackup < 1)
            {
                //指定したファイルがない場合、
                //またはバックアップ数の最大値が1未満なら何もしない
                return;
            }

            string lastBackupFile;
            // Shifting from the highest index downward means each Move targets a name that was
            // just vacated, for example .9 to .10, then .8 to .9, down to .1 to .2.
            for (int backupindex = maxBackup; backupindex > 0; backupindex--)
            {
                // 移動するファイルのパス
                string beforeBackupFile = path + backupsuffix + backupindex.ToString();
                // 移動先のファイルのパス
                string afterBackupFile = path + backupsuffix + (backupindex + 1).ToString();
                if (File.Exists(beforeBackupFile))
                {
                    // ファイル移動
                    File.Move(beforeBackupFile, afterBackupFile);
                }
            }

            // 移動先のパスが存在して最大履歴数を過ぎていたら削除する
            lastBackupFile = path + backupsuffix + (maxBackup + 1).ToString();
            // After the shift, anything at index maxBackup + 1 is beyond the history limit and is
            // dropped.
            if (File.Exists(lastBackupFile))
            {
                File.Delete(lastBackupFile);
            }

            //対象ファイルを最新の履歴としてコピーする
            string topBackupFile = path + backupsuffix + "1";
            // The original is copied rather than moved, so it still exists when LimitedFileMake
            // reopens it for overwriting.
            File.Copy(path, topBackupFile);
        }
    }
}
