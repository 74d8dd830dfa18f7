/*
 * Carries work items to the MainProc instance held in a static field and creates or deletes three
 * marker files in the folder set by FVC_PATH. EnqueMainProc delivers only after MainProcInstance
 * has been assigned. Each public marker method builds its path from settings, then calls
 * WriteFileCommon or DeleteFileCommon. Both make up to FVC_FILE_RETRY attempts with a 100 ms pause
 * after each failed one, and delete attempts go through ForceDeleteFile. Errors are logged, not
 * thrown, and the marker methods return nothing, so the log is the only record of a failure.
 */
using System;
using System.IO;
using System.Threading;

namespace ASF950IOManager
{
    /// <summary>
    /// 共通クラス。
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// ファイル書き込みリトライ回数
        /// </summary>
        public const int     FVC_FILE_RETRY     = 3;

        /// <summary>
        /// MainProcクラスのインスタンス
        /// </summary>
        public static MainProc MainProcInstance;

        #region EnqueMainProc メインストアキューエンキュー

        /// <summary>
        /// MainProcクラスのキューにデータを追加する。
        /// </summary>
        /// <param name="qitem"></param>
        /// <returns></returns>
        public static bool EnqueMainProc(CtrlQueItem qitem)
        {
            // With no MainProc assigned the item is dropped, and false tells the caller it was not
            // queued.
            if( MainProcInstance == null){
                return false;
            }

            MainProcInstance.Enqueue(qitem);

            return true;
        }
        #endregion

        #region WriteStartingFile 開始中ファイル作成・削除

        /// <summary>
        /// A true flag creates or overwrites the marker, and false deletes it. The outer catch also
        /// covers failures while building the path, for example Path.Combine throwing on a null
        /// setting.
        /// </summary>
        public static void WriteStartingFile(bool fCreate)
        {
            try
            {
                // 対象ファイルの生成・削除
                string fullPath = Path.Combine( Properties.Settings.Default.FVC_PATH, Properties.Settings.Default.FVC_FN_STARTING );
                if( fCreate ){
                    // The bool result is discarded here, so a failed write shows only in the log.
                    WriteFileCommon( fullPath );
                }
                else{
                    DeleteFileCommon( fullPath );
                }

            }
            catch( Exception ex )
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
            }
        }
        #endregion

        #region WriteStartedFile 開始完了ファイル作成・削除
        /// <summary>
        /// Same create-or-delete pattern as WriteStartingFile, applied to the FVC_FN_STARTED file
        /// name.
        /// </summary>
        public static void WriteStartedFile(bool fCreate)
        {
            try
            {
                // 対象ファイルの生成・削除
                string fullPath = Path.Combine( Properties.Settings.Default.FVC_PATH, Properties.Settings.Default.FVC_FN_STARTED );
                if( fCreate ){
                    WriteFileCommon( fullPath );
                }
                else{
                    DeleteFileCommon( fullPath );
                }

            }
            catch( Exception ex )
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
            }
        }
        #endregion

        #region WriteWorkingFile 動作中ファイル作成・削除
        /// <summary>
        /// Same create-or-delete pattern, applied to the FVC_FN_WORKING file name.
        /// </summary>
        public static void WriteWorkingFile(bool fCreate)
        {
            try
            {
                // 対象ファイルの生成・削除
                string fullPath = Path.Combine( Properties.Settings.Default.FVC_PATH, Properties.Settings.Default.FVC_FN_WORKING );
                if( fCreate ){
                    WriteFileCommon( fullPath );
                }
                else{
                    DeleteFileCommon( fullPath );
                }

            }
            catch( Exception ex )
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
            }
        }
        #endregion

        #region WriteFileCommon ファイル作成共通
        /// <summary>
        /// Returns true on the first write that succeeds. If all three attempts fail, the log gets
        /// three error lines, the method sleeps 3 × 100 ms = 300 ms, and then returns false.
        /// </summary>
        private static bool WriteFileCommon(string fileFullPath)
        {
            try
            {
                // 新規作成として登録
                for (int j = 0; j < FVC_FILE_RETRY; j++)
                {
                    try
                    {
                        // The file content is the current UTC time to the millisecond. Invariant
                        // culture keeps the format the same on every machine locale, and
                        // WriteAllText replaces any earlier content.
                        string strNow = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        File.WriteAllText(fileFullPath, strNow, System.Text.Encoding.UTF8);
                        LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + "Write File:" + fileFullPath);

                        return true;
                    }
                    catch (Exception ex2)
                    {
                        LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.ERRLOG_EXCEPTION + ex2.ToString());
                    }
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
            }
            return false;
        }
        #endregion

        #region DeleteFileCommon ファイル削除共通
        private static bool DeleteFileCommon(string fileFullPath)
        {
            bool blnRet = false;
            try
            {
                // A file that is already absent counts as deleted at once, with no retry and no
                // log line.
                if (!File.Exists(fileFullPath))
                    return true;

                for (int j = 0; j < FVC_FILE_RETRY; j++)
                {
                    // ForceDeleteFile logs its own exception, so each failed attempt adds one
                    // error line before the 100 ms pause.
                    if (ForceDeleteFile(fileFullPath))
                    {
                        blnRet = true;
                        break;

                    }
                    Thread.Sleep(100);
                }

            }
            catch (Exception ex)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
            }
            return blnRet;

        }
        #endregion

        #region method ForceDeleteFile 強制ファイル削除
        /// <summary>
        /// Clears a read-only flag before deleting, so such files can still be removed. Setting
        /// Normal drops every other attribute as well. Returns false and logs the exception when
        /// anything throws.
        /// </summary>
        public static bool ForceDeleteFile(string filePath)
        {
            try
            {

                FileInfo fileInfo = new FileInfo(filePath);
                // Bitmask test: true only when the ReadOnly bit is set among the file's
                // attributes.
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    fileInfo.Attributes = FileAttributes.Normal;
                fileInfo.Delete();
                LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + "Delete File:" + filePath);

                return true;
            }
            catch (Exception ex)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT) + Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
            }
            return false;
        }
        #endregion

    }
}
