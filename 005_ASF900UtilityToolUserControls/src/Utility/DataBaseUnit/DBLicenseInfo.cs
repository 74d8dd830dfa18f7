using System;
using Npgsql;
using A9EKM_SME_XT01;

namespace ASF900UtilityTool.Utility.DataBaseUnit
{
    /// <summary>
    /// ライセンス情報 (singleton): the licences registered in table license_info of the local MM
    /// database, reached as MM_USER with the password of the key store (selector "m").
    /// </summary>
    public class DBLicenseInfo
    {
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
            try
            {
                string password = string.Empty;
                A9EK a9ek = new A9EK();
                a9ek.init();
                if (a9ek.selpq("m", 2, ref password) != 0)
                {
                    return false;
                }
                NpgsqlConnectionStringBuilder csb = new NpgsqlConnectionStringBuilder();
                csb.Host = "127.0.0.1";
                csb.Port = 5432;
                csb.Username = "MM_USER";
                csb.Password = password;
                csb.Database = "MM";
                using (NpgsqlConnection conn = new NpgsqlConnection(csb.ConnectionString))
                {
                    conn.Open();
                    string sql = "SELECT count(*) FROM license_info WHERE product LIKE @product AND license_key_state = @state;";
                    using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
                    {
                        cmd.Parameters.AddWithValue("product", PPS_PRODUCT);
                        cmd.Parameters.AddWithValue("state", LIC_STATE_ACTIVE);
                        return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("IsEnablePPSLicense: " + e.Message);
                return false;
            }
        }
    }
}
