/*
 * Reads and writes rows of the parameter_info table, each addressed by a key1/key2 pair, over an
 * NpgsqlConnection that the caller supplies; the class neither opens nor closes it. Each database
 * command runs inside a try block, and the outcome becomes a bool, with the error either printed
 * to the console or returned through an emsg argument. Groups of methods cover the encryption key
 * row, the face-match save flag, image save paths, the unregistered-person function, GPU
 * information, and the scheme and port of stored URIs. SslParameterUpdate works through the
 * private ParameterInfoGet and ParameterInfoUpdate helpers, which bind the keys as parameters; the
 * other methods write their key names into the SQL text.
 */
using System;
using Npgsql;

using log4net;
using ASF900Startup.Utilities.FileUnit;

namespace ASF900Startup.Utilities.DataBaseUnit
{
    /// <summary>
    /// DB情報を管理するクラス
    /// </summary>
    class DbParameterInfo
    {
        //接続文字列
        private const String OMM_CONNECT_SQL1 = "Server=";            //サーバを指定

        //ローカルサーバーを指す
        private const String OMM_LOCAL_SERVER = "127.0.0.1";
        private const String BRK_MNG_PORT = "20001";
        private const String BRK_PORT = "80";
        private const String FACE_PORT = "80";

        /// <summary>
        /// シングルトン:インスタンス物
        /// </summary>
        private static DbParameterInfo instance;

        /// <summary>
        /// シングルトン:インスタンスのアクセサロジック
        /// </summary>
        public static DbParameterInfo Instance
        {
            get
            {
                if (instance == null)
                {
                    // The class has no instance fields, so this object only serves as the entry
                    // point to the methods.
                    instance = new DbParameterInfo();
                }
                return instance;
            }
        }

        //接続ファイルキー文
        ///管理系PC接続情報 KEY文
        private const string KEY1_BASIC_MESSAGE = "basic_Message";          //管理(WEB)系PCのメッセージ情報
        private const string KEY1_IMAGE_PATH = "img_save_path";             //管理(WEB)系PC画像パス
        private const string KEY1_RT_ALARM = "rt_alarm";                    //管理系PCの登録確認要求の格納先
        private const string KEY1_SERVER = "server";                        //サーバタイム用のキー
        private const string KEY1_NODE = "node";                            //管理系PCの登録確認要求の格納先
        private const string KEY1_BROKER1 = "broker_1";                     //ブローカ(プライマリ)
        private const string KEY1_BROKER2 = "broker_2";                     //ブローカ(セカンダリ)
        private const string KEY1_FM_NODE = "pair_fm_node";                 //顔照合ノード
        private const string KEY1_REQUEST = "request";                      //顔照合ノード
        private const string KEY1_FACESAVE = "srh01_save_flag";             //顔照合ノード
        /// <summary>
        /// Holds the same text as KEY1_IMAGE_PATH, so methods using either constant address the
        /// same key1 rows.
        /// </summary>
        private const string KEY1_SAVEPATH = "img_save_path";              //顔照合ノード
        private const string KEY1_CGI = "cgi";                              //顔照合Web
        private const string KEY1_GPU = "gpu";                              //GPU情報

        ///管理系PCのkey2文
        private const string KEY2_IP_ADR = "ip_address";                        //IPアドレスのキー
        private const string KEY2_PORT = "port";                                //ポート番号のキー
        private const string KEY2_MAC_ADR = "mac_address";                      //MACアドレスのキー
        private const string KEY2_URI = "URI";                                  //URIのキー
        private const string KEY2_ID = "id";                                    //IDのキー
        private const string KEY2_NODE_NO = "no";                               //ノード番号のキー
        private const string KEY2_MANAGE_IPA = "brokermanager_ip_address";   //ブローカマネージャIPのキー
        private const string KEY2_MANAGE_PORT = "brokermanager_port";        //ブローカマネージャポートのキー
        private const string KEY2_IMAGE_PATH = "img_save_path_uri";             //画像保存パスのキー(URI)
        private const string KEY2_ALARM_PATH = "img_save_path_alarm";           //画像保存パスのキー(ALARM)
        private const string KEY2_ENCRYPT = "encrypt_key";                      //暗号鍵
        private const string KEY2_FACESAVE = "srh01_save_flag";                 //顔照合結果登録保存
        private const string KEY2_ALARM = "alarm";                              //警報
        private const string KEY2_ALARMHISTORY = "alarm_history";               //顔照合履歴
        private const string KEY2_CAMERA = "camera";                            //カメラ機能(警報ログ)
        private const string KEY2_TEMP = "temp";                                //TEMP
        
        private const string KEY2_UNREG_STS = "unregist_status";            //未登録有無ステータス
        private const string KEY2_UNREG_FUNC = "unregist_func";             //未登録通知機能
        private const string KEY2_UNREG_PERSON = "unregist_person";         //未登録通知人物画像の格納先
        private const string KEY2_SYSTEM = "system";                        //仕様
        private const string KEY2_PRODUCT_NAME = "product_name";            //GPU製品名
        private const string KEY2_MAXRECEIVE_CNT = "max_receive_count";     //最大リクエスト数
        private const string KEY2_MAXAVERAGE_CNT = "max_avg_receive_count"; //最大リクエスト数(平均)
        /// <summary>
        /// Written as-is into both request receive-count rows by GpuInfoUpdate when minimal is "1".
        /// </summary>
        private const string MINIMAL_MAXRECEIVE = "45";
        /// <summary>
        /// These folder names are appended to the base path by the two save-path update methods;
        /// PATH_FACEMATCH is used only by faceSavePathUpdate.
        /// </summary>
        private const string PATH_ALARM = "alarm";
        private const string PATH_ALARM_HISTORY = "alarmHistory";
        private const string PATH_CAMERA = "thumbnail";
        private const string PATH_TEMP = "temp";
        private const string PATH_FACEMATCH = "FMNode";
        /// <summary>
        /// Appended after each folder so that dirNameGet receives a path that ends in a file name
        /// under that folder.
        /// </summary>
        private const string DUMMY_FILE = "dummy.jpg";

        /// <summary>
        /// (管理系)ブローカのIPアドレスを取得する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="brIpAddress">取得したIPアドレス</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool brokerIpAddressGet(NpgsqlConnection conn, ref string brIpAddress)
        {
            bool ret = false;

            try
            {
                string sql = "SELECT value FROM parameter_info " +
                             " WHERE key1='" + KEY1_BROKER1 + "'" +
                             " AND key2='" + KEY2_IP_ADR + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);

                // Every returned row overwrites brIpAddress, so with duplicate key rows the last
                // one read wins. With no row, brIpAddress keeps the caller's value and the result
                // stays false.
                using (NpgsqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                while (sqlDataReader.Read())
                {
                    // A NULL column comes back as DBNull, which this cast rejects with an
                    // exception; the catch then prints it and the method returns false.
                    brIpAddress = (String)sqlDataReader.GetValue(0);      //IPアドレス
                    ret = true;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 顔照合ノードのIPアドレスを取得する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="fmIpAddress">取得したIPアドレス</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool faceMatchIpAddressGet(NpgsqlConnection conn, ref string fmIpAddress)
        {
            bool ret = false;

            try
            {
                // Looks up key1 server / key2 ip_address. Rows are handled as in
                // brokerIpAddressGet: the last row wins, and no row leaves fmIpAddress untouched
                // and returns false.
                string sql = "SELECT value FROM parameter_info " +
                             " WHERE key1='" + KEY1_SERVER + "'" +
                             " AND key2='" + KEY2_IP_ADR + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);

                using (NpgsqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                while (sqlDataReader.Read())
                {
                    fmIpAddress = (String)sqlDataReader.GetValue(0);      //IPアドレス
                    ret = true;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 暗号鍵の有無を確認する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool encryptKeyCheck(NpgsqlConnection conn, out string regKey)
        {
            bool ret = false;
            // Set before the query so the out parameter is defined even when no row matches or the
            // query throws; in both cases the result is false.
            regKey = string.Empty;

            try
            {
                string sql = "SELECT value FROM parameter_info " +
                             " WHERE key1='" + KEY1_REQUEST + "'" +
                             " AND key2='" + KEY2_ENCRYPT + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);

                using (NpgsqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                while (sqlDataReader.Read())
                {
                    regKey = (String)sqlDataReader.GetValue(0);
                    ret = true;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 暗号鍵からDBを更新する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="encKey">XMLの暗号鍵</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool encryptKeySet(NpgsqlConnection conn, string encKey)
        {
            bool ret = false;

            try
            {
                // Adds a new row with synchronism_flg 1 and delete_flg 0, 'system' as creator and
                // updater, and both timestamps from the database's now(). Nothing here checks for
                // an existing request/encrypt_key row first.
                string sql = "INSERT INTO parameter_info (use_class, key1, key2, value, " +
                             " synchronism_flg, delete_flg, " +
                             " create_user, create_datetime, update_user, update_datetime) " +
                             " VALUES " +
                             "(1,'request','encrypt_key',@value,1,0,'system',now(),'system',now())";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                // A null key is bound as DBNull.Value, so it is stored as SQL NULL.
                sqlCommand.Parameters.AddWithValue("@value", (object)encKey ?? DBNull.Value);

                sqlCommand.ExecuteNonQuery();
                // Success means only that the command ran without an exception; the affected-row
                // count is discarded.
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 暗号鍵からDBを更新する。(警報ディレクトリ登録用)
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="encKey">XMLの暗号鍵</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool encryptKeyOmmSet(NpgsqlConnection conn, string encKey)
        {
            bool ret = false;

            try
            {
                // Same insert as encryptKeySet, except that synchronism_flg and delete_flg are
                // left out of the column list, so the table supplies whatever it gives omitted
                // columns.
                string sql = "INSERT INTO parameter_info (use_class, key1, key2, value, " +
                             " create_user, create_datetime, update_user, update_datetime) " +
                             " VALUES " +
                             "(1,'request','encrypt_key',@value,'system',now(),'system',now())";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", (object)encKey ?? DBNull.Value);

                sqlCommand.ExecuteNonQuery();
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 暗号鍵からDBを更新する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="encKey">XMLの暗号鍵</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool encryptKeyUpdate(NpgsqlConnection conn, string encKey)
        {
            bool ret = false;

            try
            {
                // Besides the new value, this resets delete_flg to 0, which undoes the mark set by
                // encryptKeyDelete. If no request/encrypt_key row exists, nothing changes and the
                // method still returns true.
                string sql = "UPDATE parameter_info SET value=@value, " +
                             "delete_flg = 0, update_datetime='now()' " +
                             "WHERE key1='request' AND key2='encrypt_key';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", (object)encKey ?? DBNull.Value);

                //SQL文を実行する。
                sqlCommand.ExecuteNonQuery();
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 暗号鍵からDBを更新する。(警報ディレクトリ登録用)
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="encKey">XMLの暗号鍵</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool encryptKeyOmmUpdate(NpgsqlConnection conn, string encKey)
        {
            bool ret = false;

            try
            {
                // Unlike encryptKeyUpdate, this leaves delete_flg untouched, so a row marked by
                // encryptKeyDelete stays marked while its value is replaced.
                string sql = "UPDATE parameter_info SET value=@value, " +
                             "update_datetime='now()' " +
                             "WHERE key1='request' AND key2='encrypt_key';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", (object)encKey ?? DBNull.Value);

                //SQL文を実行する。
                sqlCommand.ExecuteNonQuery();
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 暗号鍵からDBを更新（削除）する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool encryptKeyDelete(NpgsqlConnection conn)
        {
            bool ret = false;

            try
            {
                // The row is not removed: its value is blanked to an empty string and delete_flg
                // is set to 1. The row stays in place, and encryptKeyUpdate later clears the mark
                // on the same row.
                string sql = "UPDATE parameter_info SET value='', " +
                             "delete_flg = 1, update_datetime='now()' " +
                             "WHERE key1='request' AND key2='encrypt_key';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);

                //SQL文を実行する。
                sqlCommand.ExecuteNonQuery();
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
            return ret;
        }

        /// <summary>
        /// 顔照合結果登録保存を確認する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <returns>true:顔照合結果登録保存が1 / false:顔照合結果登録保存が0や次のエラーが出た場合</returns>
        public bool faceSaveCheck(NpgsqlConnection conn)
        {
            bool ret = false;

            try
            {
                string sql = "SELECT value FROM parameter_info " +
                             " WHERE key1='" + KEY1_FACESAVE + "'" +
                             " AND key2='" + KEY2_FACESAVE + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);

                using (NpgsqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                while (sqlDataReader.Read())
                {
                    String getVal = (String)sqlDataReader.GetValue(0);      //顔照合結果登録保存が1
                    // Only the exact text "1" counts; "0", any other text, no row or an exception
                    // all give false. With several matching rows, any one equal to "1" makes the
                    // result true.
                    if (getVal == "1")
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 顔照合結果登録を有効化する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool faceSaveOn(NpgsqlConnection conn)
        {
            // Both faceSaveOn and faceSaveOff delegate to faceSaveUpdate and differ only in the
            // literal they pass.
            return faceSaveUpdate(conn, "1");
        }

        /// <summary>
        /// 顔照合結果登録を無効化する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool faceSaveOff(NpgsqlConnection conn)
        {
            return faceSaveUpdate(conn, "0");
        }

        /// <summary>
        /// 顔照合結果登録を更新する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="value">登録フラグの値</param>
        /// <returns>true:成功, false:失敗</returns>
        private bool faceSaveUpdate(NpgsqlConnection conn, string value)
        {
            bool ret = false;

            try
            {
                // value is one of the two literals from faceSaveOn and faceSaveOff and goes
                // directly into the SQL text. It targets the same key pair that faceSaveCheck
                // reads.
                string sql = "UPDATE parameter_info SET value='" + value + "', " +
                             "update_datetime='now()' " +
                             "WHERE key1='" + KEY1_FACESAVE + "' AND key2='" + KEY2_FACESAVE + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);

                //SQL文を実行する。
                sqlCommand.ExecuteNonQuery();
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 顔照合履歴保存パスを取得する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="pathName">保存パス</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool faceSavePathGet(NpgsqlConnection conn, out string pathName)
        {
            bool ret = false;

            // Stays empty until a row is read, so no row or an exception returns false with an
            // empty path.
            pathName = "";

            try
            {
                // KEY1_SAVEPATH has the same text as KEY1_IMAGE_PATH, so this reads the
                // alarm_history row. The two update methods below write that row from pathName +
                // "/alarmHistory" passed through dirNameGet.
                string sql = "SELECT value FROM parameter_info " +
                             " WHERE key1='" + KEY1_SAVEPATH + "'" +
                             " AND key2='" + KEY2_ALARMHISTORY + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);

                using (NpgsqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                while (sqlDataReader.Read())
                {
                    String alarmPath = (String)sqlDataReader.GetValue(0);

                    // With several rows, the last one read decides the returned path.
                    pathName = FileUtility.Instance.parentDirectoryGet(alarmPath);
                    ret = true;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 警報画像保存パスを更新する。（ASF-BRK用）
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="pathName">保存パス</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool faceSavePathBrkUpdate(NpgsqlConnection conn, string pathName)
        {
            bool ret = false;
            string pn = "";
            try
            {
                //img_save_path/alarm
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_ALARM + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");

                // This is the first of five updates run one after another on the same connection,
                // and no transaction is opened here. If one throws, the ones before it keep their
                // new values and the method returns false.
                string sql = "UPDATE parameter_info SET value=@value, " +
                             "update_datetime='now()' " +
                             "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_ALARM + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                //broker_1/img_save_path_alarm
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_ALARM + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");

                sql = "UPDATE parameter_info SET value=@value, " +
                      "update_datetime='now()' " +
                      "WHERE key1='" + KEY1_BROKER1 + "' AND key2='" + KEY2_ALARM_PATH + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                //img_save_path_alarm/alarmHistory
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_ALARM_HISTORY + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");


                sql = "UPDATE parameter_info SET value=@value, " +
                      "update_datetime='now()' " +
                      "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_ALARMHISTORY + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                //img_save_path/camera
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_CAMERA + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");


                sql = "UPDATE parameter_info SET value=@value, " +
                      "update_datetime='now()' " +
                      "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_CAMERA + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                //img_save_path/temp
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_TEMP + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");

                sql = "UPDATE parameter_info SET value=@value, " +
                      "update_datetime='now()' " +
                      "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_TEMP + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                // Reached only after all five updates ran without an exception, whether or not
                // they matched any rows.
                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 警報画像保存パスを更新する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="pathName">保存パス</param>
        /// <returns>true:成功 / false:失敗</returns>
        public bool faceSavePathUpdate(NpgsqlConnection conn, string pathName)
        {
            bool ret = false;
            string pn = "";
            try
            {
                //img_save_path/alarm/FMNode
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_ALARM + "/" + PATH_FACEMATCH + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");

                string sql = "UPDATE parameter_info SET value=@value, " +
                             "update_datetime='now()' " +
                             "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_ALARM + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                //broker_1/img_save_path_alarm
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_ALARM + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");

                sql = "UPDATE parameter_info SET value=@value, " +
                      "update_datetime='now()' " +
                      "WHERE key1='" + KEY1_BROKER1 + "' AND key2='" + KEY2_ALARM_PATH + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                //img_save_path_alarm/alarmHistory
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_ALARM_HISTORY + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");

                sql = "UPDATE parameter_info SET value=@value, " +
                      "update_datetime='now()' " +
                      "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_ALARMHISTORY + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                //img_save_path/camera
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_CAMERA + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");

                sql = "UPDATE parameter_info SET value=@value, " +
                      "update_datetime='now()' " +
                      "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_CAMERA + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                //img_save_path/temp
                pn = FileUtility.Instance.dirNameGet(pathName + "/" + PATH_TEMP + "/" + DUMMY_FILE);
                pn = pn.Replace(@"\", @"/");

                sql = "UPDATE parameter_info SET value=@value, " +
                      "update_datetime='now()' " +
                      "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_TEMP + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", pn);
                _ = sqlCommand.ExecuteNonQuery();

                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 未登録機能の有効性をDBから取得する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="unreg">trueの時に有効化</param>
        /// <param name="emsg">失敗時のエラー内容</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool unregistFuncGet(NpgsqlConnection conn, ref bool unreg, ref string unregVal, ref string emsg)
        {
            bool ret = false;

            // These defaults are reported when no row exists: the function is off and the value is
            // "0". The method still returns true in that case, unlike the getters that need a row.
            unreg = false;
            emsg = "";
            unregVal = "0";

            try
            {
                string sql = "SELECT value FROM parameter_info " +
                             " WHERE key1='" + KEY1_REQUEST + "'" +
                             " AND key2='" + KEY2_UNREG_FUNC + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);

                using (NpgsqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                while (sqlDataReader.Read())
                {
                    unregVal = (String)sqlDataReader.GetValue(0);     //未登録機能フラグ
                    // Any stored text other than "0" turns unreg on, and nothing turns it back
                    // off. With several rows, any non-"0" row makes unreg true, while unregVal
                    // holds the last row read.
                    if (unregVal != "0") {
                        unreg = true;
                    }
                }

                ret = true;
            }
            catch (Exception e)
            {
                // Failures come back in emsg rather than on the console; unreg and unregVal keep
                // whatever was set before the exception.
                emsg = e.Message;
            }

            return ret;
        }

        /// <summary>
        /// 未登録機能の有効性をDBに設定する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="unregist">trueの時に有効化</param>
        /// <param name="emsg">失敗時のエラー内容</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool unregFuncSet(NpgsqlConnection conn, bool unregist, ref string emsg)
        {
            bool ret = false;

            // Enabling writes status "0" and function "1"; disabling writes status "2" and
            // function "0".
            string unregStatus = "0";
            string unregFunc = "1";

            if(!unregist) {
                unregStatus = "2";
                unregFunc = "0";
            }

            try
            {
                // The status row is written before the function row. If the second update throws,
                // the status keeps its new value and the method returns false.
                string sql = "UPDATE parameter_info SET " +
                      " value='" + unregStatus + "', " +
                      " update_datetime='now()' " +
                      " WHERE key1='" + KEY1_REQUEST + "' AND key2='" + KEY2_UNREG_STS + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                _ = sqlCommand.ExecuteNonQuery();

                sql = "UPDATE parameter_info SET " +
                     " value='" + unregFunc + "', " +
                     " update_datetime='now()' " +
                     " WHERE key1='" + KEY1_REQUEST + "' AND key2='" + KEY2_UNREG_FUNC + "';";
                sqlCommand = new NpgsqlCommand(sql, conn);
                _ = sqlCommand.ExecuteNonQuery();

                // Only when disabling does area_info row 1 get detect_status 1; enabling leaves
                // area_info as it is.
                if(!unregist)
                {
                    int areaidStatus = 1;

                    sql = "UPDATE area_info SET " +
                         " detect_status=" + areaidStatus.ToString() + ", " +
                         " update_datetime='now()' " +
                         " WHERE area_id=1;";
                    sqlCommand = new NpgsqlCommand(sql, conn);
                    _ = sqlCommand.ExecuteNonQuery();

                }

                ret = true;
            }
            catch (Exception e)
            {
                // Unlike the getter, this setter prints the error and does not touch emsg, so emsg
                // keeps the caller's value on failure.
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// 未登録通知人物照合画像の格納先をDBから取得する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="unregPath">未登録通知人物照合画像の格納先</param>
        /// <param name="emsg">失敗時のエラー内容</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool unregistPersonPathGet(NpgsqlConnection conn, ref string unregPath, ref string emsg)
        {
            bool ret = false;

            // This fallback path is returned through unregPath whenever no row is found or the
            // query throws, so callers always get a path. The bool tells whether it came from the
            // database.
            string path = "C:\\ASF900\\img\\alarm\\FMNode\\unregist\\person.jpg";

            try
            {
                string sql = "SELECT value FROM parameter_info " +
                             " WHERE key1='" + KEY1_IMAGE_PATH + "'" +
                             " AND key2='" + KEY2_UNREG_PERSON + "';";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                using (NpgsqlDataReader sqlDataReader = sqlCommand.ExecuteReader())
                while (sqlDataReader.Read())
                {
                    path = (String)sqlDataReader.GetValue(0);     //未登録通知人物画像の格納先
                    ret = true;
                }
            }
            catch (Exception e)
            {
                // emsg is written only here; on success it keeps the caller's value.
                emsg = e.Message;
            }

            unregPath = path;
            return ret;
        }

        /// <summary>
        /// 未登録通知人物照合画像の格納先をDBに設定する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="unregPath">未登録通知人物照合画像の格納先</param>
        /// <param name="emsg">失敗時のエラー内容</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool unregistPersonPathUpdate(NpgsqlConnection conn, string unregPath, ref string emsg)
        {
            bool ret = false;

            try
            {
                string sql = "UPDATE parameter_info SET " +
                             "value=@value, " +
                             "update_datetime='now()' " +
                             "WHERE key1='" + KEY1_IMAGE_PATH + "' AND key2='" + KEY2_UNREG_PERSON + "';";

                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                // A null path is stored as SQL NULL. A true result does not mean that a row was
                // matched.
                sqlCommand.Parameters.AddWithValue("@value", (object)unregPath ?? DBNull.Value);
                _ = sqlCommand.ExecuteNonQuery();

                ret = true;
            }
            catch (Exception e)
            {
                emsg = e.Message;
            }

            return ret;
        }


        /// <summary>
        /// GPU情報をを更新する
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="product_name">GPU製品名</param>
        /// <param name="minimal">最小仕様</param>
        /// <param name="emsg">失敗時のエラー内容</param>
        /// <returns></returns>
        public bool GpuInfoUpdate(NpgsqlConnection conn, string product_name, string minimal, ref string emsg)
        {
            bool ret = false;
            // Cleared first, so emsg is empty after a successful call.
            emsg = "";

            try
            {
                //GPU製品名
                string sql = "UPDATE parameter_info SET value = @value," +
                            "update_datetime='now()' " +
                            "WHERE key1='" + KEY1_GPU + "' AND key2='" + KEY2_PRODUCT_NAME + "';";

                // Runs two or four updates in sequence with no transaction opened here. A failure
                // stops the remaining updates and leaves the earlier ones applied.
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", (object)product_name ?? DBNull.Value);
                sqlCommand.ExecuteNonQuery();

                //最小仕様フラグを更新
                sql = "UPDATE parameter_info SET value = @value," +
                            "update_datetime='now()' " +
                            "WHERE key1='" + KEY1_SERVER + "' AND key2='" + KEY2_SYSTEM + "';";

                sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", (object)minimal ?? DBNull.Value);
                sqlCommand.ExecuteNonQuery();

                //最小仕様フラグで最大リクエスト数を更新
                if (minimal == "1")
                {
                    //reqeuest ブローカML - max_receive_count
                    sql = "UPDATE parameter_info SET value = '" + MINIMAL_MAXRECEIVE + "'," +
                        "update_datetime='now()' " +
                        "WHERE key1='" + KEY1_REQUEST + "' AND key2='" + KEY2_MAXRECEIVE_CNT + "';";

                    // Reached only when minimal is exactly "1". Both max_receive_count and
                    // max_avg_receive_count are then set to MINIMAL_MAXRECEIVE; for "0", null or
                    // any other text, both rows keep their current values.
                    sqlCommand = new NpgsqlCommand(sql, conn);
                    sqlCommand.ExecuteNonQuery();

                    //reqeuest ブローカML - max_avg_receive_count
                    sql = "UPDATE parameter_info SET value = '" + MINIMAL_MAXRECEIVE + "'," +
                        "update_datetime='now()' " +
                        "WHERE key1='" + KEY1_REQUEST + "' AND key2='" + KEY2_MAXAVERAGE_CNT + "';";

                    sqlCommand = new NpgsqlCommand(sql, conn);
                    sqlCommand.ExecuteNonQuery();
                }

                ret = true;
            }
            catch (Exception e)
            {
                emsg = e.Message;
            }

            return ret;
        }

        /// <summary>
        /// parameter_info テーブルの情報を取得する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="key1">パラメータ key1</param>
        /// <param name="key2">パラメータ key2</param>
        /// <param name="value">データ value</param>
        /// <returns>true:成功, false:失敗</returns>
        private bool ParameterInfoGet(NpgsqlConnection conn, String key1, String key2, ref string value)
        {
            bool ret = false;

            NpgsqlDataReader sqlDataReader = null;

            // Keys are bound as parameters here, unlike the public getters, which write them into
            // the SQL text.
            string sql = "SELECT value FROM parameter_info " +
                         " WHERE key1=@key1" + " AND key2=@key2;";
            try {
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@key1", (object)key1 ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@key2", (object)key2 ?? DBNull.Value);

                sqlDataReader = sqlCommand.ExecuteReader();

                // Reset only after the reader opens. If the command throws before this point,
                // value keeps whatever the caller passed in.
                value = String.Empty;
                while (sqlDataReader.Read())
                {
                    value = (String)sqlDataReader[0];        //値
                    // Only the first row is used, and any duplicates are ignored. A NULL value
                    // makes the cast throw, leaving value empty and the result false.
                    break;
                }
                sqlDataReader.Close();
                sqlDataReader = null;

                // An empty stored string counts as a failure just like no row: a row whose value
                // is "" returns false with value empty.
                if (value != String.Empty)
                {
                    ret = true;
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// parameter_info テーブルの情報を更新する。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="key1">パラメータ key1</param>
        /// <param name="key2">パラメータ key2</param>
        /// <param name="value">データ value</param>
        /// <returns>true:成功, false:失敗</returns>
        private bool ParameterInfoUpdate(NpgsqlConnection conn, String key1, String key2, string value)
        {
            bool ret = false;

            try
            {
                // All three inputs are bound as parameters. True means only that no exception
                // occurred, so an unknown key pair updates nothing yet still returns true.
                string sql = "UPDATE parameter_info SET value=@value," +
                             "update_datetime='now()' WHERE key1=@key1 AND key2=@key2;";
                NpgsqlCommand sqlCommand = new NpgsqlCommand(sql, conn);
                sqlCommand.Parameters.AddWithValue("@value", (object)value ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@key1", (object)key1 ?? DBNull.Value);
                sqlCommand.Parameters.AddWithValue("@key2", (object)key2 ?? DBNull.Value);
                sqlCommand.ExecuteNonQuery();

                ret = true;
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }

            return ret;
        }

        /// <summary>
        /// テーブルパラメーター。
        /// </summary>
        /// <param name="conn">データベース接続</param>
        /// <param name="ssl">true(https)= ssl有効 / false(http) = SSL無効</param>
        /// <param name="port">ポート番号</param>
        /// <returns>true:成功, false:失敗</returns>
        public bool SslParameterUpdate(NpgsqlConnection conn, Boolean ssl, string port)
        {
            bool ret = false;

            string url = string.Empty;
            string image_url = string.Empty;
            string alarm_url = string.Empty;

            ParameterInfoGet(conn, KEY1_BROKER1, KEY2_IMAGE_PATH, ref url);          // 照合結果イメージ格納URI
            ParameterInfoGet(conn, KEY1_IMAGE_PATH, KEY2_URI, ref image_url);        // 画像データ取得先URI
            ParameterInfoGet(conn, KEY1_CGI, KEY2_ALARM, ref alarm_url);              // 画像または照合結果画像

            // Each of the three values must contain a colon. An empty or colon-free value gives
            // false before any row is rewritten. A failed or missing read leaves the variable
            // empty, which hits exactly this case.
            string[] urlParts = url.Split(':');                 // 照合結果イメージ格納URI
            string[] imageUrlParts = image_url.Split(':');          // 画像データ取得先URI
            string[] alarmUrlParts = alarm_url.Split(':');          // 画像または照合結果画像
            if (urlParts.Length < 2 || imageUrlParts.Length < 2 || alarmUrlParts.Length < 2)
            {
                return ret;
            }

            // 接続先をSSLの有無に応じた切替
            if (ssl)
            {

                url = "https:" + urlParts[1] + ":" + port;
                image_url = "https:" + imageUrlParts[1] + ":" + port;
                alarm_url = "https:" + alarmUrlParts[1];
            }
            else
            {
                // Same rebuild with http. The stored scheme is discarded either way, so calling
                // again with the other flag switches it back.
                url = "http:" + urlParts[1] + ":" + port;
                image_url = "http:" + imageUrlParts[1] + ":" + port;
                alarm_url = "http:" + alarmUrlParts[1];
            }

            // Assigned rather than ANDed, so this first update sets the starting value of the
            // chain.
            ret = ParameterInfoUpdate(conn, KEY1_BROKER1, KEY2_IMAGE_PATH, url);           // 照合結果イメージ格納URI
            ret &= ParameterInfoUpdate(conn, KEY1_IMAGE_PATH, KEY2_URI, image_url);         // 画像データ取得先URI
            ret &= ParameterInfoUpdate(conn, KEY1_CGI, KEY2_ALARM, alarm_url);          // 画像または照合結果画像

            // 設定に応じてブローカのポートを更新
            if (ASF900Startup.Properties.Settings.Default.BRK_FM_HTTPS) 
            {
                // The broker's port row is rewritten only when the BRK_FM_HTTPS application
                // setting is on, regardless of the ssl argument.
                ret &= ParameterInfoUpdate(conn, KEY1_BROKER1, KEY2_PORT, port);                //ブローカ用ポート
            }

            // The result is true only when all three or four updates succeeded; a failed one
            // does not stop the others.
            return ret;
        }
    }
}
