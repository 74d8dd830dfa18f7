/*
 * Reads camera, parameter and face-registration data from the local OMM PostgreSQL database
 * through DBAccess. Each public query first builds the OMM connection string from a registry
 * value. If the query then reports an error, the method rebuilds the string with a password from
 * AE9K.mkpq and runs the same query once more on a new DBAccess. Both connection strings live in
 * shared static fields that these helpers overwrite, so a query uses whichever string was set
 * last. The BRK string has its own registry and mkpq helpers built the same way.
 */
using System;
using System.Data;
using Microsoft.Win32;

namespace ASFCheckFv
{
    /// <summary>
    /// PgSqlサーバー操作用クラス
    /// </summary>
    public static class DBAPgSql
    {
        /// <summary>
        /// The {0} placeholder receives the ";Password=..." fragment, so a password p gives "User
        /// Id=BRK_USER;Password=p;Database=BRK;CommandTimeOut=60"; connOMM_Fmt fills in the same
        /// way.
        /// </summary>
        public const string connBRK_Fmt = "Server=127.0.0.1;Port=5432;User Id=BRK_USER{0};Database=BRK;CommandTimeOut=60";
        public const string connOMM_Fmt = "Server=127.0.0.1;Port=5432;User Id=OMM_USER{0};Database=OMM;CommandTimeOut=60";

        public const string TERM_TYPE_IOMGR = "999000001";

        /// <summary>
        /// Shared by every caller and replaced each time a helper rebuilds it; it stays empty until
        /// a registry helper or a Ver1 fallback has run.
        /// </summary>
        public static string connBRK = string.Empty;
        public static string connOMM = string.Empty;

        static DBAPgSql()
        {
            connBRK = string.Empty;
            connOMM = string.Empty;
        }

        private static void GetRegistryInfo()
        {
            // DBインスタンス生成用の接続文字列準備
            GetRegistryInfoBRK();
            GetRegistryInfoOMM();
        }

        private static void GetRegistryInfoBRK()
        {
            try
            {
                string subKey = @"SOFTWARE\WOW6432Node\Lorvolin\ASF950";
                // The timestamped string is passed as the default value, so getting it back means
                // the value is missing, while null means the key itself does not exist; either
                // case sends control to the fallback.
                string errorStr = "error" + DateTime.Now.ToString("yyyyMMddHHmmssfffff");

                // If the registry value is not a string, the cast throws, the empty catch below
                // takes it, and connBRK keeps its previous contents.
                string password = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + subKey, "pq1", errorStr);
                if ((password == null) || (password == errorStr))
                {
                    GetVer1ConnBRK();
                    return;
                }
                connBRK = string.Format(connBRK_Fmt, ";Password=" + password);

            }
            catch (Exception)
            {
            }
        }

        private static void GetVer1ConnBRK()
        {
            string message;
            string password;
            // Only the password output is used in the connection string; the message output is not
            // read.
            A9EKM_SME_XT02.AE9K.mkpq("SSD", 0x62, 1, out password, out message);
            connBRK = string.Format(connBRK_Fmt, ";Password=" + password);
        }

        private static void GetRegistryInfoOMM()
        {
            try
            {
                string subKey = @"SOFTWARE\WOW6432Node\Lorvolin\ASF950";
                string errorStr = "error" + DateTime.Now.ToString("yyyyMMddHHmmssfffff");

                // Same lookup as the BRK side, but it reads the value "pq3", and a missing value
                // or key falls back to GetVer1ConnOMM.
                string password = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + subKey, "pq3", errorStr);
                if ((password == null) || (password == errorStr))
                {
                    GetVer1ConnOMM();
                    return;
                }
                connOMM = string.Format(connOMM_Fmt, ";Password=" + password);

            }
            catch (Exception)
            {
            }
        }

        private static void GetVer1ConnOMM()
        {
            string message;
            string password;
            A9EKM_SME_XT02.AE9K.mkpq("BAT", 0x6F, 1, out password, out message);
            connOMM = string.Format(connOMM_Fmt, ";Password=" + password);
        }

        /// <summary>
        /// datatableオブジェクト破棄
        /// </summary>
        /// <param name="dtTable"></param>
        private static void ClearDataTable(ref DataTable dtTable)
        {
            // Because dtTable is passed by ref, the caller's variable is set to null once the rows
            // are cleared and the table is disposed.
            if (dtTable != null)
            {
                dtTable.Clear();
                dtTable.Dispose();
                dtTable = null;
            }
        }

        /// <summary>
        /// カメラ情報一覧取得(DB-OMM)
        /// </summary>
        /// <param name="dtTable">カメラ情報テーブル</param>
        /// <returns></returns>
        public static bool GetCamInfoOMM(ref DataTable dtTable)
        {
            bool rc = false;
            // Any table the caller passed in is released first, so on return dtTable refers only
            // to this query's result.
            ClearDataTable(ref dtTable);
            // SQL判定
            string query;
            query = "SELECT camera_id, guid, mac_address, ip_address FROM camera_info";
            query += " ORDER BY camera_id";
            // Rebuilding connOMM before every query means a registry password set after an earlier
            // fallback is picked up again.
            GetRegistryInfoOMM();
            DBAccess dbCon = new DBAccess(connOMM);
            dtTable = dbCon.ExecQuery(query);
            rc = !dbCon.fHasError;
            if (rc)
            {
                if (dtTable == null)
                {
                    rc = false;
                }
            }
            else
            {
                // This branch runs only after an error. connOMM is replaced with the mkpq-based
                // string, and the retry's error flag alone decides rc. That string stays in
                // connOMM until a later registry read succeeds.
                GetVer1ConnOMM();
                dbCon = new DBAccess(connOMM);
                dtTable = dbCon.ExecQuery(query);
                rc = !dbCon.fHasError;
                if (rc && dtTable == null)
                {
                    rc = false;
                }
            }
            return rc;
        }

        /// <summary>
        /// エンコードのキー取得
        /// </summary>
        /// <param name="dtTable">パラメータテーブル</param>
        /// <returns></returns>
        public static bool GetEncryptParamsOMM(ref DataTable dtTable)
        {
            bool rc = false;
            ClearDataTable(ref dtTable);

            string query;
            // Matches three fixed key1/key2 pairs; with no ORDER BY, the rows come back in
            // whatever order the server returns them.
            query = "SELECT key1, key2, value FROM parameter_info";
            query += " WHERE (";
                query += "(key1 = 'request' AND key2 = 'encrypt_key')";
                query += " OR (key1 = 'server' AND key2 = 'version')";
                query += " OR (key1 = 'request' AND key2 = 'unregist_func')";
            query += ")";
            query += ";";

            GetRegistryInfoOMM();
            DBAccess dbCon = new DBAccess(connOMM);
            dtTable = dbCon.ExecQuery(query);
            rc = !dbCon.fHasError;
            if (rc)
            {
                if (dtTable == null)
                {
                    rc = false;
                }
            }
            else
            {
                GetVer1ConnOMM();
                dbCon = new DBAccess(connOMM);
                dtTable = dbCon.ExecQuery(query);
                rc = !dbCon.fHasError;
                if (rc && dtTable == null)
                {
                    rc = false;
                }
            }
            return rc;
        }

        /// <summary>
        /// 顔認証登録の有無チェック
        /// </summary>
        /// <returns></returns>
        public static bool CheckExistFaceRegOMM(out bool fExists)
        {
            bool rc = false;
            fExists = false;
            // EXISTS returns one boolean row: true when at least one rt_alarm_matching_info row
            // has delete_flg = 0.
            string query = "SELECT EXISTS ( SELECT rt_alarm_matching_info_id FROM rt_alarm_matching_info WHERE delete_flg = 0 );";

            GetRegistryInfoOMM();
            DBAccess dbCon = new DBAccess(connOMM);
            Boolean rtnBool = dbCon.ExecScalarBool(query);
            rc = !dbCon.fHasError;
            if (rc)
            {
                // fExists is set only when the query succeeds, so on failure the caller gets false
                // for both rc and fExists.
                fExists = rtnBool;
            }
            else
            {
                GetVer1ConnOMM();
                DBAccess dbCon2 = new DBAccess(connOMM);
                rtnBool = dbCon2.ExecScalarBool(query);
                rc = !dbCon2.fHasError;
                if (rc)
                {
                    fExists = rtnBool;
                }
            }
            return rc;
        }
    }
}
