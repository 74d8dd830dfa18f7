/*
 * Holds the fixed settings of the check as private constants and publishes them through paramArr,
 * a public two-column string table. Column 0 of each row is a key spelled exactly like a constant
 * name, and column 1 is its value. Numeric settings enter the table through ToString, so readers
 * of the table get decimal text such as "1000" and must parse it back. Units follow the trailing
 * comments: most _INTERVAL values are milliseconds, _INTERVAL_SEC values are seconds and _MIN
 * values are minutes. The initializer can name constants declared further down because const
 * values are fixed at compile time, not in field order.
 */
namespace ASFCheckFv
{
    /// <summary>
    /// コマンドパラメータクラス
    /// </summary>
    public static class ParamArr
    {
        // コマンドパラメータ配列
        public static string[,] paramArr = new string[,]{
            {"BASE_FILEPATH",              "C:\\ASF900\\FvCheck"},
            {"RESULT_FILENAME",            "FvCheckResult.txt"},
            {"TEST_PICTURE_FLIENAME",      "20190921143016_00000_00000.jpg"},
            {"MDDB_CLOSED_FILENAME",       "MddbFileClosed.txt"},
            {"ERROR_COUNT_FILENAME",       "ErrorCount.txt"},
            {"PCRESET_REQUEST_FILEPATH",   PCRESET_REQUEST_FILEPATH},
            {"PCRESET_FILENAME",           "PCResetRequest.txt"},
            {"REDIS_SERVER_IPA",           REDIS_SERVER_IPA},
            {"PROCESS_EXT01",              PROCESS_EXT01},
            {"PROCESS_MSM",                PROCESS_MSM},
            {"PROCESS_REDIS",              PROCESS_REDIS},
            {"PROCESS_BROKERMANAGER",      PROCESS_BROKERMANAGER},
            {"PROCESS_PPS",                PROCESS_PPS},
            {"SERVICE_MSM",                SERVICE_MSM},
            {"SERVICE_PPS",                SERVICE_PPS},
            {"SCH_START_BAT_FILENAME",     SCH_START_BAT_FILENAME},
            {"SCH_STOP_BAT_FILENAME",      SCH_STOP_BAT_FILENAME},
            {"ERROR_COUNT_PCRESET_MAX",    ERROR_COUNT_PCRESET_MAX.ToString()},
            {"INITFOLDER_RETRY",           INITFOLDER_RETRY.ToString()},
            {"INITFOLDER_INTERVAL",        INITFOLDER_INTERVAL.ToString()},           
            {"FILEDELETE_RETRY",           FILEDELETE_RETRY.ToString()},
            {"FILEDELETE_INTERVAL",        FILEDELETE_INTERVAL.ToString()},
            {"GETCAMINFO_RETRY",           GETCAMINFO_RETRY.ToString()},
            {"GETCAMINFO_INTERVAL",        GETCAMINFO_INTERVAL.ToString()},  
            {"WRITEREDIS_RETRY",           WRITEREDIS_RETRY.ToString()},
            {"WRITEREDIS_INTERVAL",        WRITEREDIS_INTERVAL.ToString()},   
            {"GETINFOREDIS_RETRY",         GETINFOREDIS_RETRY.ToString()},
            {"GETINFOREDIS_INTERVAL",      GETINFOREDIS_INTERVAL.ToString()}, 
            {"REDIS_USED_MEMORY_LIMIT",    REDIS_USED_MEMORY_LIMIT.ToString()},
            {"CHECKRESULT_RETRY",          CHECKRESULT_RETRY.ToString()},
            {"CHECKRESULT_INTERVAL",       CHECKRESULT_INTERVAL.ToString()},   
            {"PROCESSKILL_RETRY",          PROCESSKILL_RETRY.ToString()},
            {"PROCESSKILL_INTERVAL",       PROCESSKILL_INTERVAL.ToString()},   
            {"ERRCOUNT_RETRY",             ERRCOUNT_RETRY.ToString()},
            {"ERRCOUNT_INTERVAL",          ERRCOUNT_INTERVAL.ToString()},
            {"SERVICE_STOP_MSM_RETRY",     SERVICE_STOP_MSM_RETRY.ToString()},
            {"SERVICE_STOP_MSM_INTERVAL_SEC",   SERVICE_STOP_MSM_INTERVAL_SEC.ToString()},
            {"MSM_CLOSED_INTERVAL",        MSM_CLOSED_INTERVAL.ToString()},
            {"SERVICE_STOP_PPS_INTERVAL_SEC",   SERVICE_STOP_PPS_INTERVAL_SEC.ToString()},
            {"TOTAL_ERROR_COUNT",               TOTAL_ERROR_COUNT.ToString()},
            {"MSM_STARTING_FILENAME",      MSM_STARTING_FILENAME},                 // MSM起動中ファイル名
            {"MDDB_ERRDETECT_FILEPATH",    MDDB_ERRDETECT_FILEPATH},               // MDDB不整合検知ファイルパス
            {"MDDB_ERRDETECT_FILENAME",    MDDB_ERRDETECT_FILENAME},               // MDDB不整合検知ファイル名
            {"MSM_STARTING_WAIT_MIN",      MSM_STARTING_WAIT_MIN.ToString()},      // MSM起動中ファイル作成待機最大時間[分]
            {"SERVICE_RESTART_FILEPATH",   SERVICE_RESTART_FILEPATH},              // サービス再起動要求ファイルパス
            {"SERVICE_RESTART_FILENAME",   SERVICE_RESTART_FILENAME},              // サービス再起動要求ファイル名
            {"SERVICE_START_FILEPATH",     SERVICE_START_FILEPATH},                // サービス起動要求ファイルパス
            {"SERVICE_START_FILENAME",     SERVICE_START_FILENAME},                // サービス起動要求ファイル名
            {"MDDB_REPAIRSTART_FILEPATH",  MDDB_REPAIRSTART_FILEPATH},             // MDDB修復開始ファイルパス
            {"MDDB_REPAIRSTART_FILENAME",  MDDB_REPAIRSTART_FILENAME},             // MDDB修復開始ファイル名
            {"SERVICE_STARTED_WAIT_MIN",    SERVICE_STARTED_WAIT_MIN.ToString()},   // サービス起動完了ファイル作成待機最大時間
            {"MSM_STARTED_FILENAME",       MSM_STARTED_FILENAME},                  // MSM起動完了ファイル名
            {"EXT01_STARTED_FILENAME",     EXT01_STARTED_FILENAME},                // ext01起動完了ファイル名
            {"BM_STARTED_FILENAME",        BM_STARTED_FILENAME},                   // BM起動完了ファイル名
            {"BM_STARTING_FILENAME",       BM_STARTING_FILENAME},                  // BM起動中ファイル名
            {"EXT01_STARTING_FILENAME",    EXT01_STARTING_FILENAME},               // ext01起動中ファイル名
            {"BM_STARTING_WAIT_MIN",       BM_STARTING_WAIT_MIN.ToString()},       // BM起動中ファイル作成待機最大時間
            {"EXT01_STARTING_WAIT_MIN",    EXT01_STARTING_WAIT_MIN.ToString()},    // ext01起動中ファイル作成待機最大時間
            {"SERVICE_BM",                 SERVICE_BM},                            // サービス名(BM)
            {"SRH01_ERROR_STOP_FILENAME",  SRH01_ERROR_STOP_FILENAME},             // SRH01緊急全停止要求ファイル名
            {"MDDB_ACCESS_FILENAME",        MDDB_ACCESS_FILENAME},                 // MDDB読込状態ファイル名
            {"MDDB_ACCESS_TIMEOUT_MIN",     MDDB_ACCESS_TIMEOUT_MIN.ToString()},   // MDDB読込タイムアウト
            {"IOMAN_STARTED_FILENAME",      IOMAN_STARTED_FILENAME},               // IOMan起動完了ファイル名
            {"IOMAN_STARTING_FILENAME",     IOMAN_STARTING_FILENAME},              // IOMan起動中ファイル名
            {"IOMAN_STARTING_WAIT_MIN",     IOMAN_STARTING_WAIT_MIN.ToString()},   // IOMan起動中ファイル作成待機最大時間
            {"IOMAN_WORKING_FILENAME",      IOMAN_WORKING_FILENAME},               // IOMan認証WF継続中ファイル名
            {"IOMAN_WORKING_TIMEOUT_MIN",   IOMAN_WORKING_TIMEOUT_MIN.ToString()}, // IOMan認証WF継続タイムアウト
            {"SERVICE_IOMAN",               SERVICE_IOMAN},                        // サービス名(IOMan)
            {"IOMAN_ERROR_COUNT_FILENAME",  IOMAN_ERROR_COUNT_FILENAME},           // IOMan異常カウントファイル名
            {"IOMAN_ERROR_COUNT_PCRESET_MAX", IOMAN_ERROR_COUNT_PCRESET_MAX.ToString()}, // IOMan異常カウント最大値
            {"PROCESS_IOMAN",                 PROCESS_IOMAN},                            // プロセス名( IOMan)
            {"SERVICE_STOP_IOMAN_INTERVAL_SEC", SERVICE_STOP_IOMAN_INTERVAL_SEC.ToString()}, // サービス停止コマンド発行後の実際にサービスが停止状態になるまでの待機時間
           
            {"DB_ERRDETECT_FILEPATH",       DB_ERRDETECT_FILEPATH},                            // DB不整合検知ファイルパス
            {"DB_ERRDETECT_FILENAME",       DB_ERRDETECT_FILENAME},                            // DB不整合検知ファイル名
            {"MSM_STARTING_WAIT_MIN_DB",    MSM_STARTING_WAIT_MIN_DB.ToString()},              // MSM起動中ファイル作成待機最大時間[分]
            {"DB_REPAIRSTART_FILEPATH",     DB_REPAIRSTART_FILEPATH},                          // DB修復開始ファイルパス
            {"DB_REPAIRSTART_FILENAME",     DB_REPAIRSTART_FILENAME},                          // DB修復開始ファイル名
        };
        /// <summary>
        /// The paramArr row for this constant holds its own copy of the literal rather than naming
        /// the constant, and so do the rows for the next four constants and PCRESET_FILENAME. A new
        /// value must be written in both places or the table keeps the old one. The doubled
        /// backslashes are C# escapes that give C:\ASF900\FvCheck at run time.
        /// </summary>
        private const string BASE_FILEPATH = "C:\\ASF900\\FvCheck";
        private const string RESULT_FILENAME = "FvCheckResult.txt";
        /// <summary>
        /// The paramArr key keeps this same spelling, TEST_PICTURE_FLIENAME, so a lookup by any
        /// other spelling finds no row.
        /// </summary>
        private const string TEST_PICTURE_FLIENAME = "20190921143016_00000_00000.jpg";
        private const string MDDB_CLOSED_FILENAME = "MddbFileClosed.txt";
        private const string ERROR_COUNT_FILENAME = "ErrorCount.txt";
        /// <summary>
        /// The same directory string is repeated in the MDDB, DB, service start, service restart
        /// and repair-start path constants below. Each has its own key, so changing one leaves the
        /// others pointing here.
        /// </summary>
        private const string PCRESET_REQUEST_FILEPATH = "C:\\ASF900\\htdocs\\ASF900";
        private const string PCRESET_FILENAME = "PCResetRequest.txt";

        /// <summary>
        /// This is the IPv4 loopback address, so connections built from it reach a Redis server on
        /// this same machine only.
        /// </summary>
        private const string REDIS_SERVER_IPA = "127.0.0.1";

        /// <summary>
        /// Process names (PROCESS_*) and service names (SERVICE_*) are separate strings that do not
        /// match, e.g. msm versus ASF950_MSM and brokermanager versus ASF950_BrokerManager, so one
        /// cannot be passed where the other is expected.
        /// </summary>
        private const string PROCESS_EXT01 = "ext01";
        private const string PROCESS_MSM = "msm";
        private const string PROCESS_REDIS = "redis-server";         //redis-server
        private const string PROCESS_BROKERMANAGER = "brokermanager";
        private const string PROCESS_PPS = "pps";

        private const string SERVICE_MSM = "ASF950_MSM";
        private const string SERVICE_PPS = "ASF950_PPS";

        private const string SCH_START_BAT_FILENAME = "SchStart.bat";
        private const string SCH_STOP_BAT_FILENAME = "SchStop.bat";

        /// <summary>
        /// ERROR_COUNT_PCRESET_MAX, TOTAL_ERROR_COUNT and IOMAN_ERROR_COUNT_PCRESET_MAX are three
        /// keys that all hold 3 here. Each is set on its own, so raising one does not move the
        /// others.
        /// </summary>
        private const int ERROR_COUNT_PCRESET_MAX = 3;  /* 異常カウント最大値(PCリセット要求数)                */
        /// <summary>
        /// Each *_RETRY count is paired with the *_INTERVAL on the next line, and their product
        /// gives the rough total pause, e.g. 3 × 1000 ms ≈ 3 s here.
        /// </summary>
        private const int INITFOLDER_RETRY = 3;         /* フォルダ初期化 リトライ回数                         */
        private const int INITFOLDER_INTERVAL = 1000;   /* フォルダ初期化 リトライ間隔[msec]                   */
        private const int FILEDELETE_RETRY = 3;         /* ファイル削除 リトライ回数                           */
        /// <summary>
        /// At 3 × 3000 ms, file deletion has the longest of the three-try loops, about 9 s of
        /// pauses.
        /// </summary>
        private const int FILEDELETE_INTERVAL = 3000;   /* ファイル削除 リトライ間隔[msec]                     */
        private const int GETCAMINFO_RETRY = 3;         /* カメラ数読込 リトライ回数                           */
        private const int GETCAMINFO_INTERVAL = 1000;   /* カメラ数読込 リトライ間隔[msec]                     */
        /// <summary>
        /// This uses 10 tries rather than 3, so 10 × 1000 ms allows about 10 s for Redis writes.
        /// </summary>
        private const int WRITEREDIS_RETRY = 10;        /* Redisデータ挿入 リトライ回数                        */
        private const int WRITEREDIS_INTERVAL = 1000;   /* Redisデータ挿入 リトライ間隔[msec]                  */
        private const int GETINFOREDIS_RETRY = 3;       /* Redisデータ取得 リトライ回数                        */
        private const int GETINFOREDIS_INTERVAL = 1000; /* Redisデータ取得 リトライ間隔[msec]                  */
        /// <summary>
        /// 996147200 bytes equals 950 × 1048576, i.e. 950 MiB, used per its comment as the lower
        /// bound for free Redis memory. The type is int, whose maximum is 2147483647, so a bound
        /// above about 2 GiB will not compile as written and needs a wider type.
        /// </summary>
        private const int REDIS_USED_MEMORY_LIMIT = 996147200;      /* Redisメモリ空量チェック 基準値(下限値)[B]       */
        /// <summary>
        /// 60 tries at CHECKRESULT_INTERVAL's 1000 allow about 60 s for the result to arrive. That
        /// interval's comment names no unit, but its value matches the millisecond intervals around
        /// it.
        /// </summary>
        private const int CHECKRESULT_RETRY = 60;       /* チェック実行＆結果確認 リトライ回数(Send到達待ち)   */
        private const int CHECKRESULT_INTERVAL = 1000;  /* チェック実行＆結果確認 リトライ間隔(Send到達待ち)   */
        private const int PROCESSKILL_RETRY = 3;        /* プロセス停止 リトライ回数                           */
        private const int PROCESSKILL_INTERVAL = 1000;  /* プロセス停止 リトライ間隔[msec]                     */
        private const int ERRCOUNT_RETRY = 3;           /* 異常カウント更新 リトライ回数                       */
        private const int ERRCOUNT_INTERVAL = 1000;     /* 異常カウント更新 リトライ間隔[msec]                 */
        /// <summary>
        /// 120 checks every 5 seconds allow about 600 s, i.e. 10 minutes, for MSM to stop. This
        /// interval is in seconds, unlike the millisecond ones above, so it must be scaled by 1000
        /// before any millisecond wait.
        /// </summary>
        private const int SERVICE_STOP_MSM_RETRY = 120; /* MSM停止確認 リトライ回数                            */
        private const int SERVICE_STOP_MSM_INTERVAL_SEC = 5;    /* MSM停止確認 リトライ間隔[秒]                        */
        private const int MSM_CLOSED_INTERVAL = 1000; /* MSM起動中ファイル未作成確認 チェック間隔[msec]              */
        /// <summary>
        /// This is 120 seconds, i.e. 2 minutes; no PPS retry count exists in the table, unlike
        /// SERVICE_STOP_MSM_RETRY for MSM.
        /// </summary>
        private const int SERVICE_STOP_PPS_INTERVAL_SEC = 120;  /* PPS停止待機 リトライ間隔[秒]                        */
        private const int TOTAL_ERROR_COUNT = 3;        /* 異常カウント最大値(合計)                                */

        /// <summary>
        /// The starting, started, working and request names from here on are bare file names
        /// without a directory. The *_WAIT_MIN and *_TIMEOUT_MIN values are minutes, e.g. 30 min =
        /// 1800 s.
        /// </summary>
        private const string MSM_STARTING_FILENAME = "MSMStarting.txt";     // MSM起動中ファイル名
        private const string MDDB_ERRDETECT_FILEPATH = "C:\\ASF900\\htdocs\\ASF900";     // MDDB不整合検知ファイルパス
        private const string MDDB_ERRDETECT_FILENAME = "MddbErrorDetect.txt";     // MDDB不整合検知ファイル名
        /// <summary>
        /// MSM_STARTING_WAIT_MIN (30) and MSM_STARTING_WAIT_MIN_DB (5) are distinct keys sharing
        /// one comment text, and the _DB one sits with the DB constants at the end.
        /// </summary>
        private const int MSM_STARTING_WAIT_MIN = 30;       // MSM起動中ファイル作成待機最大時間[分]

        private const string SERVICE_RESTART_FILEPATH = "C:\\ASF900\\htdocs\\ASF900";     // サービス再起動要求ファイルパス
        private const string SERVICE_RESTART_FILENAME = "ServiceRestart.txt";     // サービス再起動要求ファイル名

        private const string SERVICE_START_FILEPATH = "C:\\ASF900\\htdocs\\ASF900";     // サービス起動要求ファイルパス
        private const string SERVICE_START_FILENAME = "ServiceStart.txt";     // サービス起動要求ファイル名

        private const string MDDB_REPAIRSTART_FILEPATH = "C:\\ASF900\\htdocs\\ASF900";     // MDDB修復開始ファイルパス
        private const string MDDB_REPAIRSTART_FILENAME = "MddbRepairStart.txt";     // MDDB修復開始ファイル名
        /// <summary>
        /// This is a single 5-minute value for started files. No per-service started-file wait
        /// exists in the table, unlike the separate 30-minute starting waits for MSM, BM, ext01 and
        /// IOMan.
        /// </summary>
        private const int SERVICE_STARTED_WAIT_MIN = 5;               // サービス起動完了ファイル作成待機最大時間
        private const string MSM_STARTED_FILENAME = "MSMStarted.txt";               // MSM起動完了ファイル名
        private const string EXT01_STARTED_FILENAME = "EXT01Started.txt";           // ext01起動完了ファイル名
        private const string BM_STARTED_FILENAME = "BMStarted.txt";                 // BM起動完了ファイル名
        private const string BM_STARTING_FILENAME = "BMStarting.txt";               // BM起動中ファイル名
        private const string EXT01_STARTING_FILENAME = "EXT01Starting.txt";         // ext01起動中ファイル名
        private const int BM_STARTING_WAIT_MIN = 30;                                // BM起動中ファイル作成待機最大時間
        private const int EXT01_STARTING_WAIT_MIN = 30;                             // ext01起動中ファイル作成待機最大時間
        private const string SERVICE_BM = "ASF950_BrokerManager";                                     // サービス名(BM)

        private const string SRH01_ERROR_STOP_FILENAME = "SRH01ErrorStop.txt";       // SRH01緊急全停止要求ファイル名
        private const string MDDB_ACCESS_FILENAME = "MDDBAccess.txt";           // MDDB読込状態ファイル名
        /// <summary>
        /// This is 20 minutes, the same as IOMAN_WORKING_TIMEOUT_MIN below, but it is a separate
        /// key.
        /// </summary>
        private const int MDDB_ACCESS_TIMEOUT_MIN = 20;           // MDDB読込タイムアウト

        private const string IOMAN_STARTED_FILENAME = "IOManStarted.txt";           // IOMan起動完了ファイル名
        private const string IOMAN_STARTING_FILENAME = "IOManStarting.txt";         // IOMan起動中ファイル名
        private const int IOMAN_STARTING_WAIT_MIN = 30;                             // IOMan起動中ファイル作成待機最大時間
        private const string IOMAN_WORKING_FILENAME = "IOManWorking.txt";           // IOMan認証WF継続中ファイル名
        private const int IOMAN_WORKING_TIMEOUT_MIN = 20;                           // IOMan認証WF継続タイムアウト
        /// <summary>
        /// This differs from PROCESS_IOMAN only by the underscore, ASF950_IOManager versus
        /// ASF950IOManager, so the two are easy to swap by mistake.
        /// </summary>
        private const string SERVICE_IOMAN = "ASF950_IOManager";                                    // サービス名(IOMan)
        private const string IOMAN_ERROR_COUNT_FILENAME = "IOManErrorCount.txt";    // IOMan異常カウントファイル名
        /// <summary>
        /// This is kept apart from ERROR_COUNT_PCRESET_MAX and paired with its own count file name,
        /// IOMAN_ERROR_COUNT_FILENAME, so the two maxima are configured separately.
        /// </summary>
        private const int IOMAN_ERROR_COUNT_PCRESET_MAX = 3;                        // IOMan異常カウント最大値
        private const string PROCESS_IOMAN = "ASF950IOManager";                                     // プロセス名( IOMan)
        /// <summary>
        /// This is 10 seconds, counted in seconds like the other _INTERVAL_SEC values, not in
        /// milliseconds.
        /// </summary>
        private const int SERVICE_STOP_IOMAN_INTERVAL_SEC = 10;                     // サービス停止コマンド発行後の実際にサービスが停止状態になるまでの待機時間


        /// <summary>
        /// The DB constants mirror the MDDB ones above (detect file, MSM starting wait,
        /// repair-start file) under their own keys, with a shorter 5-minute wait and the same
        /// directory.
        /// </summary>
        private const string DB_ERRDETECT_FILEPATH = "C:\\ASF900\\htdocs\\ASF900";     // DB不整合検知ファイルパス
        private const string DB_ERRDETECT_FILENAME = "DBErrorDetect.txt";     // DB不整合検知ファイル名
        private const int MSM_STARTING_WAIT_MIN_DB = 5;       // MSM起動中ファイル作成待機最大時間[分]

        private const string DB_REPAIRSTART_FILEPATH = "C:\\ASF900\\htdocs\\ASF900";     // DB修復開始ファイルパス
        private const string DB_REPAIRSTART_FILENAME = "DBRepairStart.txt";     // DB修復開始ファイル名

    }
}
