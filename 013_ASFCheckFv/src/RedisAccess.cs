/*
 * Writes, removes and size-checks data on a Redis server reached at svIpa on port 6379, the
 * standard Redis port, opening a new connection in each public method and closing it in finally.
 * The two write methods build one record key from the camera id, the given start time and the
 * current UTC time. Inside one MULTI/EXEC transaction they push that key onto the testrcv list,
 * trim the list to that one key, fill a hash named rcvdat:<key> field by field through RedisHSet,
 * and give the hash a 600 second expiry. DeleteFaceRecvCamInfo drops only the testrcv list in
 * database 4. GetInfoRedisAndFlushAll reads INFO memory, extracts used_memory with
 * GetUsedMemeoryFromResult, and runs FLUSHALL when usage exceeds the caller's limit. Every public
 * method catches and logs its exceptions and then returns false.
 */
using System;
using System.Globalization;

namespace ASFCheckFv
{
    /// <summary>
    /// Keeps no connection or other state between calls, so the public methods can be called in any
    /// order.
    /// </summary>
    public class RedisAccess
    {
        // キャッシュキー
        // 検知情報(Hash)
        private const string CASHE_KEY_TESTRCV = "testrcv";
        /// <summary>
        /// Prefix of every record hash: for camera 7 the hash key is rcvdat:7_0_0_&lt;start
        /// stamp&gt;_&lt;receive stamp&gt;_1.
        /// </summary>
        private const string CASHE_KEY_RCVDAT = "rcvdat";


        /// <summary>
        /// 顔認証用、カメラ情報を設定
        /// </summary>
        /// <param name="svIpa"></param>
        /// <param name="camId"></param>
        /// <param name="camMacAddr"></param>
        /// <param name="camGuid"></param>
        /// <param name="thumbnailFilePath"></param>
        /// <param name="startDttm"></param>
        /// <returns></returns>
        public bool WriteFaceRecvCamInfo(string svIpa, int camId, string camMacAddr, string camGuid, string thumbnailFilePath,
            DateTime startDttm)
        {
            // ASFでの認証チェック重要情報のみ対応する
            bool isSuccess = false;
            // Declared outside the try so that finally can close it; it stays null if construction
            // throws, which the null check in finally allows for.
            TeamDev.Redis.RedisDataAccessProvider redis = null;
            try
            {
                // カメラ情報の登録
                redis = new TeamDev.Redis.RedisDataAccessProvider();
                // Host is taken from svIpa exactly as given, and the port is fixed at 6379.
                redis.Configuration.LogUnbalancedCommands = true;
                redis.Configuration.Host = svIpa;
                redis.Configuration.Port = 6379;

                Utils.DBGTrace("Connect to Redis server...");
                // A failed connect throws into the catch below, so the method returns false, and
                // finally still disposes the provider.
                redis.Connect();

                #region Redis情報更新

                Utils.DBGTrace("Connected.");

                // selectはパイプラインで実行するとその後の状態が更新できないため
                // 非パイプラインで実行する必要がある
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.SELECT, "4"));
                Utils.DBGTrace("SELECT 4");

                // パイプラインを開始
                // |=> 1. MULTIコマンド送信
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.MULTI));
                Utils.DBGTrace("MULTI");

                // |=> 2. 引数値の設定
                string startDt
                    = startDttm.ToString(@"yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
                string startDttmStr
                    = startDttm.ToString(@"yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                // Read once, so the recvDt in the key and the send_time, create_datetime and
                // update_datetime fields all carry exactly the same instant.
                DateTime createDttm = DateTime.UtcNow;
                string recvDt = createDttm.ToString(@"yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
                string createDttmStr = createDttm.ToString(@"yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                string wCamId = camId.ToString();
                // The single "0" is used for the port and sensor parts of the key and also for the
                // area_id and human_count_id fields.
                string wPort = "0";
                string wSensatNo = wPort;
                string contentNumber = "1";

                #region 検知情報

                // keyの生成
                string tKey
                    = wCamId + "_" + wPort + "_" + wSensatNo + "_" + startDt
                      + "_" + recvDt + "_" + contentNumber;

                // For camId 7 this gives tKey 7_0_0_<startDt>_<recvDt>_1 and tHashKey
                // rcvdat:7_0_0_<startDt>_<recvDt>_1. Two calls for the same camera and start time
                // within the same millisecond produce the same key, and the later HSETs overwrite
                // the earlier values.
                string tHashKey = CASHE_KEY_RCVDAT + ":" + tKey;

                // LPUSHで左から追加し、左から見て新しい順で格納がされる
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.LPUSH, CASHE_KEY_TESTRCV, tKey));
                Utils.DBGTrace("LPUSH testrcv " + tKey);

                // LTRIM 0 0 keeps only index 0, the key just pushed, so a list [new, old] becomes
                // [new], and after EXEC testrcv holds only this call's key.
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.LTRIM, CASHE_KEY_TESTRCV, "0", "0"));
                Utils.DBGTrace("LTRIM testrcv 0 0");

                // key = rcvdat:1_0_0_20210224145015106_20210224145616405_1 (数値_数値_数値_日時_日時_数値)
                // 1_0_0_20210224145015106_20210224145616405_1
                redis.WaitComplete(RedisHSet(redis, tHashKey, "camera_id", wCamId));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "guid", camGuid));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "mac_address", camMacAddr));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "adjust_threshold", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "sensor_kind", "9000"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "sensor_data", "1"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "setting_data_face_sens", "1"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "setting_data_thumbnail_size", "3"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "header_setting_data_surplus_area", "3"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "setting_data_thumbnail_quality", "1"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "send_time", createDttmStr));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "tz", "63"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "st", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "content_number", contentNumber));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "human_count_id", wSensatNo));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "start_time", startDttmStr));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "start_frame", "79,55,56,56"));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "last_frame", "78,55,58,58"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "last_chase_time", "2"));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_frame", "78,55,58,58"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_chase_time", "2"));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_thumbnail_frame_info", "24,24,80,80"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_face_frame_info", "15,1,1770"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_total_score", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_score_1", "2500"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_score_2", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_score_3", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_send_premise", "11000000"));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "area_id", wPort));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_history_1", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_history_2", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_history_3", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_history_4", ""));
                // The only field taken from thumbnailFilePath; WriteFaceRecvCamInfo2 writes this
                // field empty instead.
                redis.WaitComplete(RedisHSet(redis, tHashKey, "thumbnail_file_path", thumbnailFilePath));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "is_required_to_decrypt", "0"));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "delete_flag", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "create_user", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "create_datetime", createDttmStr));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "update_user", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "update_datetime", createDttmStr));

                #endregion

                // 生存期間を設定
                string rsExpiredTime = "600";
                // EXPIRE is counted in seconds, so the hash disappears 10 minutes after EXEC. It
                // is queued after the HSETs so that it applies to the hash they create. The
                // testrcv list gets no expiry, so its key can outlive the hash it names.
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.EXPIRE, tHashKey, rsExpiredTime));
                Utils.DBGTrace("EXPIRE " + tHashKey + " " + rsExpiredTime);

                // Exec
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.EXEC));
                // EXEC has now applied the queued commands as one unit. Its reply is waited for
                // but not inspected, so isSuccess means only that no exception was thrown along
                // the way.
                Utils.DBGTrace("EXEC");

                #endregion

                // 正常終了を返す
                isSuccess = true;
            }
            catch (Exception exp)
            {
                // Any failure from connect through EXEC lands here and leaves isSuccess false. If
                // MULTI went out but EXEC did not, closing the connection in finally makes Redis
                // discard the queued commands, so nothing from this call is stored.
                Utils.DBGTrace("Exception:" + exp);
            }
            finally
            {
                // Redis と接続解除
                if (redis != null)
                {
                    // Runs on both success and failure; clearing the variable affects only this
                    // local.
                    redis.Close();
                    redis.Dispose();
                    redis = null;
                }
            }

            return isSuccess;
        }


        /// <summary>
        /// 顔認証用、カメラ情報を設定
        /// </summary>
        /// <param name="svIpa"></param>
        /// <param name="camId"></param>
        /// <param name="camMacAddr"></param>
        /// <param name="camGuid"></param>
        /// <param name="thumbnailFilePath"></param>
        /// <param name="startDttm"></param>
        /// <returns></returns>
        public bool WriteFaceRecvCamInfo2(string svIpa, int camId, string camMacAddr, string camGuid, string thumbnailFilePath,
            DateTime startDttm)
        {
            // ASFでの認証チェック重要情報のみ対応する
            bool isSuccess = false;
            // Follows the same connection, transaction, key, trimming and expiry steps as
            // WriteFaceRecvCamInfo. Only some field values differ: the best-shot frame info and
            // scores, thumbnail_file_path and is_required_to_decrypt are written empty, and
            // bs_send_premise gets a different constant.
            TeamDev.Redis.RedisDataAccessProvider redis = null;
            try
            {
                // カメラ情報の登録
                redis = new TeamDev.Redis.RedisDataAccessProvider();
                redis.Configuration.LogUnbalancedCommands = true;
                redis.Configuration.Host = svIpa;
                redis.Configuration.Port = 6379;

                Utils.DBGTrace("Connect to Redis server...");
                redis.Connect();

                #region Redis情報更新

                Utils.DBGTrace("Connected.");

                // selectはパイプラインで実行するとその後の状態が更新できないため
                // 非パイプラインで実行する必要がある
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.SELECT, "4"));
                Utils.DBGTrace("SELECT 4");

                // パイプラインを開始
                // |=> 1. MULTIコマンド送信
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.MULTI));
                Utils.DBGTrace("MULTI");

                // |=> 2. 引数値の設定
                string startDt
                    = startDttm.ToString(@"yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
                string startDttmStr
                    = startDttm.ToString(@"yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                // One UTC reading shared by the key and all timestamp fields, as in the first
                // writer.
                DateTime createDttm = DateTime.UtcNow;
                string recvDt = createDttm.ToString(@"yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
                string createDttmStr = createDttm.ToString(@"yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                string wCamId = camId.ToString();
                string wPort = "0";
                string wSensatNo = wPort;
                string contentNumber = "1";

                #region 検知情報

                // keyの生成
                string tKey
                    = wCamId + "_" + wPort + "_" + wSensatNo + "_" + startDt
                      + "_" + recvDt + "_" + contentNumber;

                string tHashKey = CASHE_KEY_RCVDAT + ":" + tKey;

                // LPUSHで左から追加し、左から見て新しい順で格納がされる
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.LPUSH, CASHE_KEY_TESTRCV, tKey));
                Utils.DBGTrace("LPUSH testrcv " + tKey);

                // Keeps testrcv at the single key just pushed, exactly as the first writer does.
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.LTRIM, CASHE_KEY_TESTRCV, "0", "0"));
                Utils.DBGTrace("LTRIM testrcv 0 10");

                // key = rcvdat:1_0_0_20210224145015106_20210224145616405_1 (数値_数値_数値_日時_日時_数値)
                // 1_0_0_20210224145015106_20210224145616405_1
                redis.WaitComplete(RedisHSet(redis, tHashKey, "camera_id", wCamId));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "guid", camGuid));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "mac_address", camMacAddr));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "adjust_threshold", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "sensor_kind", "9000"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "sensor_data", "1"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "setting_data_face_sens", "1"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "setting_data_thumbnail_size", "3"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "header_setting_data_surplus_area", "3"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "setting_data_thumbnail_quality", "1"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "send_time", createDttmStr));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "tz", "63"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "st", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "content_number", contentNumber));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "human_count_id", wSensatNo));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "start_time", startDttmStr));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "start_frame", "79,55,56,56"));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "last_frame", "78,55,58,58"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "last_chase_time", "2"));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_frame", "78,55,58,58"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_chase_time", "2"));

                // ベストショットのときNGになった情報を削る
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_thumbnail_frame_info", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_face_frame_info", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_total_score", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_score_1", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_score_2", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_score_3", ""));
                // A different fixed constant from the one the first writer stores in this field.
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_send_premise", "10000000"));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "area_id", wPort));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_history_1", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_history_2", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_history_3", ""));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "bs_history_4", ""));

                // ベストショットのときNGになった情報を削る
                redis.WaitComplete(RedisHSet(redis, tHashKey, "thumbnail_file_path", ""));
                // Written empty here, whereas the first writer stores "0".
                redis.WaitComplete(RedisHSet(redis, tHashKey, "is_required_to_decrypt", ""));

                redis.WaitComplete(RedisHSet(redis, tHashKey, "delete_flag", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "create_user", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "create_datetime", createDttmStr));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "update_user", "0"));
                redis.WaitComplete(RedisHSet(redis, tHashKey, "update_datetime", createDttmStr));

                #endregion

                // 生存期間を設定
                string rsExpiredTime = "600";
                // Same 600 second lifetime as the first writer; the list key is again left without
                // an expiry.
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.EXPIRE, tHashKey, rsExpiredTime));
                Utils.DBGTrace("EXPIRE " + tHashKey + " " + rsExpiredTime);

                // Exec
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.EXEC));
                Utils.DBGTrace("EXEC");

                #endregion

                // 正常終了を返す
                isSuccess = true;
            }
            catch (Exception exp)
            {
                // A failure before EXEC leaves nothing stored, because Redis drops the pending
                // transaction when the connection closes.
                Utils.DBGTrace("Exception:" + exp);
            }
            finally
            {
                // Redis と接続解除
                if (redis != null)
                {
                    redis.Close();
                    redis.Dispose();
                    redis = null;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Redis Hset送信
        /// </summary>
        /// <param name="redis"></param>
        /// <param name="hashKey"></param>
        /// <param name="field"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        private int RedisHSet(TeamDev.Redis.RedisDataAccessProvider redis, string hashKey, string field, string val)
        {
            // Sends HSET without waiting and returns SendCommand's result, which every caller
            // passes to WaitComplete. Inside MULTI the reply to each HSET is QUEUED rather than a
            // count of added fields.
            int ret = redis.SendCommand(TeamDev.Redis.RedisCommand.HSET, hashKey, field, val);
            Utils.DBGTrace("HSET " + hashKey + " " + field + " " + val);
            return ret;
        }


        /// <summary>
        /// 前回の情報を削除
        /// </summary>
        /// <param name="svIpa"></param>
        /// <returns></returns>
        public bool DeleteFaceRecvCamInfo(string svIpa)
        {
            // ASFでの認証チェック重要情報のみ対応する
            bool isSuccess = false;
            // Uses the same connect, SELECT 4 and close pattern as the writers, but sends a single
            // command and no transaction.
            TeamDev.Redis.RedisDataAccessProvider redis = null;
            try
            {
                redis = new TeamDev.Redis.RedisDataAccessProvider();
                // Set to false here, while the other three methods set it to true.
                redis.Configuration.LogUnbalancedCommands = false;
                redis.Configuration.Host = svIpa;
                redis.Configuration.Port = 6379;

                Utils.DBGTrace("Connect to Redis server...");
                redis.Connect();

                #region Redis情報更新

                Utils.DBGTrace("Connected.");

                // selectはパイプラインで実行するとその後の状態が更新できないため
                // 非パイプラインで実行する必要がある
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.SELECT, "4"));
                Utils.DBGTrace("SELECT 4");

                #region 顔認証用リストデリート

                // DEL removes only the testrcv list. The rcvdat hashes stay until their 600 second
                // expiry runs out. Redis does not treat DEL of a missing key as an error, so this
                // call still returns true when no write came before it.
                redis.WaitComplete(redis.SendCommand(TeamDev.Redis.RedisCommand.DEL, CASHE_KEY_TESTRCV));
                Utils.DBGTrace("DEL testrcv");

                #endregion

                #endregion

                // 正常終了を返す
                isSuccess = true;
            }
            catch (Exception exp)
            {
                Utils.DBGTrace("Exception:" + exp);
            }
            finally
            {
                // Redis と接続解除
                if (redis != null)
                {
                    redis.Close();
                    redis.Dispose();
                    redis = null;
                }
            }

            return isSuccess;
        }


        /// <summary>
        /// Redis情報取得と FLUSHALL処理
        /// </summary>
        /// <param name="svIpa"></param>
        /// <param name="memLimit"></param>
        /// <returns></returns>
        public bool GetInfoRedisAndFlushAll(string svIpa, long memLimit)
        {
            // ASFでの認証チェック重要情報のみ対応する
            bool isSuccess = false;
            // Returns true when usage is within memLimit, either at once or after a flush. It
            // returns false when usage is still over the limit after flushing, when the second
            // reading cannot be parsed, or when an exception occurs.
            TeamDev.Redis.RedisDataAccessProvider redis = null;
            try
            {
                redis = new TeamDev.Redis.RedisDataAccessProvider();
                redis.Configuration.LogUnbalancedCommands = true;
                redis.Configuration.Host = svIpa;
                redis.Configuration.Port = 6379;

                Utils.DBGTrace("Connect to Redis server...");
                redis.Connect();

                #region Redis情報更新

                // No SELECT is sent here, because INFO and FLUSHALL act on the whole server, not
                // on one database.
                Utils.DBGTrace("Connected.");

                // 非パイプラインで実行する必要があるため、応答を待つ
                redis.SendCommand(TeamDev.Redis.RedisCommand.INFO, "memory");
                Utils.DBGTrace("INFO memory");
                // 応答を受け取る
                string retStr = redis.ReadString();
                // ReadString takes the INFO reply as text: name:value lines separated by CRLF,
                // which GetUsedMemeoryFromResult scans.
                Utils.DBGTrace(retStr);
                long usedMem = GetUsedMemeoryFromResult(retStr);
                // -1 means the reply could not be parsed. The flush decision is then skipped, and
                // the second INFO below settles the result.
                if (usedMem >= 0) // 取得できたとき
                {
                    // With memLimit 1000, a reading of 1500 leads to FLUSHALL, while 800 returns
                    // true straight away.
                    if (usedMem > memLimit) // 制限を超えているとき
                    {
                        Utils.DBGTrace("# Memory usage exceeded limit.");
                        // 全てのデータを削除する
                        redis.SendCommand(TeamDev.Redis.RedisCommand.FLUSHALL);
                        // FLUSHALL empties every database on the server, not only database 4, so
                        // the testrcv list and all rcvdat hashes go as well.
                        redis.WaitComplete(0); // 時間の制限なしでレスポンス待ち
                        Utils.DBGTrace("FLUSHALL");
                    }
                    else
                    {
                        // This early return still passes through finally, so the connection is
                        // closed.
                        return true;
                    }
                }

                // 非パイプラインで実行する必要があるため、応答を待つ
                redis.SendCommand(TeamDev.Redis.RedisCommand.INFO, "memory");
                // A second reading measures usage after the flush, or after a first reply that
                // could not be parsed.
                Utils.DBGTrace("INFO memory");
                // 応答を受け取る
                retStr = redis.ReadString();
                Utils.DBGTrace(retStr);
                usedMem = GetUsedMemeoryFromResult(retStr);
                // If this reading also fails to parse, isSuccess stays false.
                if (usedMem >= 0) // 取得できたとき
                {
                    if (usedMem > memLimit) // 制限を超えているとき
                    {
                        // Still over the limit after flushing, for example 1200 against a limit of
                        // 1000, so the method reports false.
                        Utils.DBGTrace("# Memory usage exceeded limit after flushall.");
                        isSuccess = false;
                    }
                    else
                    {
                        isSuccess = true;
                    }
                }

                #endregion
            }
            catch (Exception exp)
            {
                Utils.DBGTrace("Exception:" + exp);
            }
            finally
            {
                // Redis と接続解除
                if (redis != null)
                {
                    redis.Close();
                    redis.Dispose();
                    redis = null;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Returns the used_memory value from an INFO reply. It returns 0 when no such line exists
        /// or the value does not parse as a long, and -1 only when an exception occurs, for example
        /// when result is null. The prefix includes the colon, so lines such as used_memory_human:
        /// or used_memory_rss: do not match. For the line "used_memory:1048576" it returns 1048576.
        /// </summary>
        private long GetUsedMemeoryFromResult(string result)
        {
            long usedMem = -1;
            try
            {
                string[] lines = result.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                // Reset to 0 once splitting succeeds, so only an exception can leave -1, and
                // callers use -1 to tell a failed reading from a real one.
                usedMem = 0;
                foreach (string line in lines)
                {
                    if (line.StartsWith("used_memory:"))
                    {
                        string[] parts = line.Split(new string[] { ":" }, StringSplitOptions.None);
                        // Requires exactly one colon; a matching line with more colons is skipped
                        // and the search goes on to the next line.
                        if (parts.Length == 2)
                        {
                            // GetLong falls back to 0 when the text after the colon is not a
                            // number.
                            usedMem = Utils.GetLong(parts[1]);
                            Utils.DBGTrace("usedMemoryBytes=" + usedMem);
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Utils.DBGTrace("Exception:" + exp);
            }

            return usedMem;
        }
    }
}
