/*
 * Reports whether the local MM database holds an activated PPS licence. It counts license_info
 * rows whose product matches the pattern and whose state is 1. A failed connection, a query error
 * and a zero count all return false, so callers cannot tell "no licence" from "could not check".
 */
using System;
using Npgsql;
using ASF900Startup.Utilities.DataBaseUnit;

namespace ASF900UtilityTool.Utility.DataBaseUnit
{
    /// <summary>
    /// ライセンス情報 (singleton): the licences registered in table license_info of the local MM
    /// database, reached through 012's DbConnect.
    /// </summary>
    public class DBLicenseInfo
    {
        /// <summary>
        /// The surrounding percent signs make LIKE match any product name that contains PPS
        /// anywhere.
        /// </summary>
        private const string PPS_PRODUCT = "%PPS%";      //PPSライセンスの製品名
        private const short LIC_STATE_ACTIVE = 1;        //有効化済み

        private static DBLicenseInfo instance = null;

        public static DBLicenseInfo Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DBLicenseInfo();
                }

                return (instance);
            }
        }

        //==================================================
        //処理概要: PPSライセンス有無チェック
        //戻り値  : true: 有効なPPSライセンスあり false: なし・接続エラー
        //==================================================
        public bool IsEnablePPSLicense()
        {
            NpgsqlConnection conn = null;
            // When the connection fails, nothing has been opened here, so the method returns
            // before the using block.
            if (!DbConnect.Instance.ConnectPostgre("127.0.0.1", "MM", ref conn))
            {
                return false;
            }
            try
            {
                // The using disposes the connection on every exit, including an exception thrown
                // by the query before the catch runs.
                using (conn)
                {
                    string sql = "SELECT count(*) FROM license_info WHERE product LIKE @product AND license_key_state = @state;";
                    using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("product", PPS_PRODUCT);
                        cmd.Parameters.AddWithValue("state", LIC_STATE_ACTIVE);
                        // Any count of 1 or more gives true. For example, two active PPS rows
                        // still return true.
                        return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
                    }
                }
            }
            catch (Exception e)
            {
                // The error goes only to the console. The caller sees plain false.
                Console.WriteLine("IsEnablePPSLicense: " + e.Message);
                return false;
            }
        }
    }
}
