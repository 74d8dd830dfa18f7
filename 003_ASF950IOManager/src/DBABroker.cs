/*
 * Reads settings for the broker database and polls its tables for the IO manager. A static
 * constructor builds connBRK from a password read from the registry, and each getter and timestamp
 * probe reads the registry again while ErrRegistoryAccess is true. The Get... methods replace the
 * caller's DataTable with a fresh result from DBAccess and copy its error flag into HasDBAError.
 * IsUpdated compares each table's newest update_datetime with the time kept from the previous call
 * and sets the matching Update... flag, so a caller can poll IsUpdated and then reload only the
 * flagged tables.
 */
using Microsoft.Win32;
using System;
using System.Data;
using System.Linq;

namespace ASF950IOManager
{
    /// <summary>
    /// DBブローカクラス
    /// </summary>
    public static class DBABroker
    {
        /// <summary>
    /// 接続文字列Format
    /// </summary>
        public const string connBRK_Fmt = "Server=127.0.0.1;Port=5432;User Id=BRK_USER{0};" + "Database=BRK;CommandTimeOut=60";
            // [### Server依存パラメータ ###]<--接続の安定性向上によりタイムアウトを延ばす

        /// <summary>
        /// invalid datetime
        /// </summary>
        private static DateTime _updateDttm_Terminal = DateTime.MinValue;

        /// <summary>
        /// invalid datetime
        /// </summary>
        private static DateTime _updateDttm_IOUnit = DateTime.MinValue;

        /// <summary>
        /// invalid datetime
        /// </summary>
        private static DateTime _updateDttm_IOAction = DateTime.MinValue;

        /// <summary>
        /// invalid datetime
        /// </summary>
        private static DateTime _updateDttm_Camera = DateTime.MinValue;

        /// <summary>
        ///　種別
        /// </summary>
        public const string TERM_TYPE_IOMGR = "999000001";

        /// <summary>
        /// 端末一覧更新？
        /// </summary>
        public static bool UpdateTerminal { get; internal set; } = false;

        /// <summary>
        /// IOUnit更新？
        /// </summary>
        public static bool UpdateIOUnit { get; internal set; } = false;

        /// <summary>
        /// IOAction更新？
        /// </summary>
        public static bool UpdateIOAction { get; internal set; } = false;

        /// <summary>
        /// camera更新？
        /// </summary>
        public static bool UpdateCamera { get; internal set; } = false;

        /// <summary>
        /// 設定取得エラー(true=ERROR)
        /// </summary>
        public static bool ErrRegistoryAccess { get; internal set; } = true;

        /// <summary>
        /// 接続文字列
        /// </summary>
        public static string connBRK = string.Empty;

        /// <summary>
        /// DBエラーステート
        /// </summary>
        public static bool HasDBAError { get; internal set; } = false;

        /// <summary>
        /// constructor
        /// </summary>
        static DBABroker()
        {
            // Runs once, before the first use of any member of the class, so connBRK and
            // ErrRegistoryAccess are set before any query runs.
            GetRegistryInfo();

            HasDBAError = false;
        }

        /// <summary>
        /// 設定情報取得
        /// </summary>
        private static void GetRegistryInfo()
        {
            try
            {
                string subKeyPath = @"SOFTWARE\WOW6432Node\Lorvolin\ASF950";
                // The default is made unique with the current time down to fractions of a second,
                // so a match against it separates a missing value from any real stored password.
                string defstr = "error" + DateTime.Now.ToString("yyyyMMddHHmmssfffff");
                // Registry.GetValue returns null when the key is missing and returns the given
                // default when only the value name is missing, and both cases are handled below. A
                // stored value that is not a string makes the cast throw, which lands in the
                // catch.
                string password = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + subKeyPath, "pq1", defstr);

                if (password == null || password == defstr)
                {
                    // password read error
                    connBRK = string.Format(connBRK_Fmt, "");
                    // With no password the string is still built, with nothing after User
                    // Id=BRK_USER. The error flag stays set, so the next getter reads the registry
                    // again.
                    ErrRegistoryAccess = true;
                    return;
                }

                // set password
                connBRK = string.Format(connBRK_Fmt, ";Password=" + password);
                // Worked example: a password p gives "...User
                // Id=BRK_USER;Password=p;Database=BRK;...", because {0} sits right after the user
                // name.
                ErrRegistoryAccess = false;
            }
            catch
            {
                // An exception here leaves connBRK unchanged. It stays empty until a read succeeds
                // or the no-password branch runs.
                ErrRegistoryAccess = true;
            }
        }

        /// <summary>
        /// 端末一覧(EQUIPMENTでない物全て) - IOMGR用。データの全置き換えでOKの前提
        /// </summary>
        /// <param name="dtTable"></param>
        /// <returns></returns>
        public static bool GetTerminalInfoForIOMgr(ref DataTable dtTable)
        {
            // レジストリ再取得
            if (ErrRegistoryAccess)
            {
                // This is the retry: while the last registry read failed, each query method reads
                // it again first. Once a password has been read, the flag stays false and this
                // step is skipped.
                GetRegistryInfo();
            }

            bool fRet = false;

            // table clear
            ClearDataTable(ref dtTable);

            // Only rows of the IO manager type that are not logically deleted are returned.
            // TERM_TYPE_IOMGR is appended as it stands, without quotes.
            string query = "SELECT * FROM terminal_info";

            // 条件
            query += " WHERE type = " + TERM_TYPE_IOMGR;
            query += " AND delete_flg = 0";

            // The caller's previous table was already disposed above. On a false return the ref
            // holds only what ExecQuery gave back, and the old rows are gone.
            DBAccess dba = new DBAccess(DBABroker.connBRK);
            dtTable = dba.ExecQuery(query);
            HasDBAError = dba.fHasError;
            fRet = !dba.fHasError;

            // A null table also counts as a failure, even when no error flag was set.
            if (fRet && dtTable == null)
            {
                fRet = false;
            }

            return fRet;
        }

        /// <summary>
        /// DataTableVariable 初期化
        /// </summary>
        /// <param name="dtTable"></param>
        private static void ClearDataTable(ref DataTable dtTable)
        {
            // Clear drops the rows before Dispose. Setting the ref to null means the caller's
            // variable no longer points at the disposed table.
            if (dtTable != null)
            {
                dtTable.Clear();
                dtTable.Dispose();
            }
            dtTable = null;
        }

        /// <summary>
        /// IO情報一覧取得
        /// </summary>
        /// <param name="dtTable"></param>
        /// <returns></returns>
        public static bool GetIOUnitInfo(ref DataTable dtTable)
        {
            // レジストリ再取得
            if (ErrRegistoryAccess)
            {
                GetRegistryInfo();
            }

            bool fRet = false;

            ClearDataTable(ref dtTable);

            string query = "SELECT * FROM iounit_info";

            // 条件
            query += " WHERE delete_flg = 0";

            // Ordering by id keeps the row order the same across reloads.
            query += " ORDER BY iounit_info_id";

            DBAccess dba = new DBAccess(DBABroker.connBRK);
            dtTable = dba.ExecQuery(query);
            HasDBAError = dba.fHasError;
            fRet = !dba.fHasError;

            if (fRet && dtTable == null)
            {
                fRet = false;
            }

            return fRet;
        }

        /// <summary>
        /// cam情報一覧取得
        /// </summary>
        /// <param name="dtTable"></param>
        /// <returns></returns>
        public static bool GetCamInfo(ref DataTable dtTable)
        {
            // レジストリ再取得
            if (ErrRegistoryAccess)
            {
                GetRegistryInfo();
            }

            bool fRet = false;

            ClearDataTable(ref dtTable);

            // Only the id and guid columns are read, while the other getters select every column.
            string query = "SELECT camera_info_id, guid FROM camera_info";

            // 条件
            query += " WHERE delete_flg = 0";

            query += " ORDER BY camera_info_id";

            DBAccess dba = new DBAccess(DBABroker.connBRK);
            dtTable = dba.ExecQuery(query);
            HasDBAError = dba.fHasError;
            fRet = !dba.fHasError;

            if (fRet && dtTable == null)
            {
                fRet = false;
            }

            return fRet;
        }

        /// <summary>
        /// IOAction一覧取得
        /// </summary>
        /// <param name="dtTable"></param>
        /// <returns></returns>
        public static bool GetIOAction(ref DataTable dtTable)
        {
            // レジストリ再取得
            if (ErrRegistoryAccess)
            {
                GetRegistryInfo();
            }

            bool fRet = false;

            ClearDataTable(ref dtTable);

            string query = "SELECT * FROM iounit_action";

            // 条件
            query += " WHERE delete_flg = 0";

            // Same flow as GetIOUnitInfo, run over iounit_action and ordered by its id.
            query += " ORDER BY iounit_action_id";

            DBAccess dba = new DBAccess(DBABroker.connBRK);
            dtTable = dba.ExecQuery(query);
            HasDBAError = dba.fHasError;
            fRet = !dba.fHasError;

            if (fRet && dtTable == null)
            {
                fRet = false;
            }

            return fRet;
        }

        /// <summary>
        /// 各テーブルの最終UpdateDttmを取得し、更新があればUPDATE FLAGを立てる。
        /// </summary>
        /// <returns></returns>
        public static bool IsUpdated()
        {
            bool fRet = false;

            // The flags are reset first, so after this call each Update... flag reports only the
            // changes seen in this pass.
            ClearUpdated();

            // ターミナル一覧
            DateTime dt = GetTerminalLastDttm();
            // Worked example: on the first call the stored time is DateTime.MinValue, so any table
            // with a non-null update_datetime is flagged. If that table stays at 10:00, later
            // calls test 10:00 < 10:00 and flag nothing.
            if (_updateDttm_Terminal < dt)
            {
                UpdateTerminal = true;
                fRet = true;
            }

            // A failed query, an empty table or an all-null column gives MinValue. That value
            // never raises a flag and is not stored. If it were stored, the next successful read
            // would look like a change.
            if (dt != DateTime.MinValue)
            {
                // Newer times are stored, and so are older ones. If the newest row falls from
                // 10:00 to 09:00, no flag is raised but 09:00 is kept, so a later 09:30 is
                // reported as a change.
                _updateDttm_Terminal = dt;
            }

            // cam情報
            dt = GetCameraLastDttm();
            // Camera, IO unit and IO action go through the same compare-then-store steps. The four
            // probes run in sequence, so HasDBAError ends up holding the result of the last one.
            if (_updateDttm_Camera < dt)
            {
                UpdateCamera = true;
                fRet = true;
            }

            if (dt != DateTime.MinValue)
            {
                _updateDttm_Camera = dt;
            }

            // IO Units
            dt = GetIOUnitLastDttm();
            if (_updateDttm_IOUnit < dt)
            {
                UpdateIOUnit = true;
                fRet = true;
            }

            if (dt != DateTime.MinValue)
            {
                _updateDttm_IOUnit = dt;
            }

            // IO Action
            dt = GetIOActionLastDttm();
            if (_updateDttm_IOAction < dt)
            {
                UpdateIOAction = true;
                fRet = true;
            }

            if (dt != DateTime.MinValue)
            {
                _updateDttm_IOAction = dt;
            }

            // True when at least one of the four flags was set in this pass.
            return fRet;
        }

        /// <summary>
        /// ターミナル一覧の最終UpdateDttmを取得する。
        /// </summary>
        /// <returns></returns>
        private static DateTime GetTerminalLastDttm()
        {
            // レジストリ再取得
            if (ErrRegistoryAccess)
            {
                GetRegistryInfo();
            }

            DateTime retDttm = DateTime.MinValue;

            DataTable dtTable = null;

            // Unlike GetTerminalInfoForIOMgr, there is no delete_flg condition here. Logically
            // deleted rows of this type also count toward the newest time.
            string query = "SELECT update_datetime FROM terminal_info";

            // 条件
            query += " WHERE type = " + TERM_TYPE_IOMGR;

            // DESC NULLS LAST with LIMIT 1 picks the newest non-null update_datetime. A null comes
            // back only when every matching row is null, and it maps to MinValue below.
            query += " ORDER BY update_datetime DESC NULLS LAST";

            query += " LIMIT 1 OFFSET 0";

            DBAccess dba = new DBAccess(DBABroker.connBRK);
            dtTable = dba.ExecQuery(query);
            HasDBAError = dba.fHasError;
            if (!dba.fHasError)
            {
                // An empty result has no first row and leaves MinValue.
                var firstRow = dtTable.AsEnumerable().FirstOrDefault();
                if (firstRow != null)
                {
                    // Reading the column as DateTime? lets a DBNull come back as null instead of
                    // throwing.
                    var dttm = firstRow.Field<DateTime?>("update_datetime");
                    retDttm = dttm.HasValue ? dttm.GetValueOrDefault() : DateTime.MinValue;
                }
            }

            return retDttm;
        }

        /// <summary>
        /// camera情報の最終UpdateDttmを取得する。
        /// </summary>
        /// <returns></returns>
        private static DateTime GetCameraLastDttm()
        {
            // レジストリ再取得
            if (ErrRegistoryAccess)
            {
                GetRegistryInfo();
            }

            DateTime retDttm = DateTime.MinValue;

            DataTable dtTable = null;

            // There is no WHERE clause, so every camera row, deleted or not, is considered.
            string query = "SELECT update_datetime FROM camera_info";

            query += " ORDER BY update_datetime DESC NULLS LAST";

            query += " LIMIT 1 OFFSET 0";

            DBAccess dba = new DBAccess(DBABroker.connBRK);
            dtTable = dba.ExecQuery(query);
            HasDBAError = dba.fHasError;
            if (!dba.fHasError)
            {
                var firstRow = dtTable.AsEnumerable().FirstOrDefault();
                if (firstRow != null)
                {
                    var dttm = firstRow.Field<DateTime?>("update_datetime");
                    retDttm = dttm.HasValue ? dttm.GetValueOrDefault() : DateTime.MinValue;
                }
            }

            return retDttm;
        }

        /// <summary>
        /// IOUnitの最終UpdateDttmを取得する。
        /// </summary>
        /// <returns></returns>
        private static DateTime GetIOUnitLastDttm()
        {
            // レジストリ再取得
            if (ErrRegistoryAccess)
            {
                GetRegistryInfo();
            }

            DateTime retDttm = DateTime.MinValue;

            DataTable dtTable = null;

            // As with cameras, every IO unit row counts, whatever its delete_flg.
            string query = "SELECT update_datetime FROM iounit_info";

            query += " ORDER BY update_datetime DESC NULLS LAST";

            query += " LIMIT 1 OFFSET 0";

            DBAccess dba = new DBAccess(DBABroker.connBRK);
            dtTable = dba.ExecQuery(query);
            HasDBAError = dba.fHasError;
            if (!dba.fHasError)
            {
                var firstRow = dtTable.AsEnumerable().FirstOrDefault();
                if (firstRow != null)
                {
                    var dttm = firstRow.Field<DateTime?>("update_datetime");
                    retDttm = dttm.HasValue ? dttm.GetValueOrDefault() : DateTime.MinValue;
                }
            }

            return retDttm;
        }

        /// <summary>
        /// 　IOActionの最終UpdateDttmを取得する。
        /// </summary>
        /// <returns></returns>
        private static DateTime GetIOActionLastDttm()
        {
            // レジストリ再取得
            if (ErrRegistoryAccess)
            {
                GetRegistryInfo();
            }

            DateTime retDttm = DateTime.MinValue;

            DataTable dtTable = null;

            // Every IO action row counts here too, including logically deleted ones.
            string query = "SELECT update_datetime FROM iounit_action";

            query += " ORDER BY update_datetime DESC NULLS LAST";

            query += " LIMIT 1 OFFSET 0";

            DBAccess dba = new DBAccess(DBABroker.connBRK);
            dtTable = dba.ExecQuery(query);
            HasDBAError = dba.fHasError;
            if (!dba.fHasError)
            {
                var firstRow = dtTable.AsEnumerable().FirstOrDefault();
                if (firstRow != null)
                {
                    var dttm = firstRow.Field<DateTime?>("update_datetime");
                    retDttm = dttm.HasValue ? dttm.GetValueOrDefault() : DateTime.MinValue;
                }
            }

            return retDttm;
        }

        /// <summary>
        /// 各テーブルUpdDttm保持変数　初期化
        /// </summary>
        public static void InitUpdateDttm()
        {
            // With every stored time at MinValue, the next IsUpdated flags each table that has a
            // non-null update_datetime, which forces a full reload.
            _updateDttm_Terminal = DateTime.MinValue;
            _updateDttm_IOUnit = DateTime.MinValue;
            _updateDttm_IOAction = DateTime.MinValue;
            _updateDttm_Camera = DateTime.MinValue;
        }

        /// <summary>
        /// cam情報UpdDttm保持変数　初期化
        /// </summary>
        public static void InitUpdateDttmCam()
        {
            // Only the camera table is forced to be flagged on the next IsUpdated. The other
            // tables keep their stored times.
            _updateDttm_Camera = DateTime.MinValue;
        }

        /// <summary>
        /// IOActionUpddttm情報UpdDttm保持変数　初期化
        /// </summary>
        public static void InitUpdateDttmIOAction()
        {
            // Forces only IO actions to be flagged on the next IsUpdated.
            _updateDttm_IOAction = DateTime.MinValue;
        }

        /// <summary>
        /// UPDATE FLAG情報クリア
        /// </summary>
        public static void ClearUpdated()
        {
            // Only the flags are reset. The stored times stay, so this alone does not force a
            // reload.
            UpdateTerminal = false;
            UpdateIOUnit = false;
            UpdateIOAction = false;
            UpdateCamera = false;
        }
    }
}
