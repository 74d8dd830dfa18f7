/*
 * Runs one health check of a local processing chain and, when the chain does not respond, tears it
 * down so that it restarts, escalating to a PC reset request after repeated failures. Execute
 * loads the settings into _dicParams, decides master or slave, then inspects timestamped marker
 * files under BASE_FILEPATH for startups or repairs that have overrun their limits. It then runs a
 * round-trip probe: it copies a test picture, reads the first registered camera from the database,
 * writes a record into Redis and waits for a result file. Failures are counted in an error count
 * file. _pcResetErrCode is set just before a count or reset file is written, and that code goes
 * into the reset request file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
namespace ASFCheckFv
{
    /// <summary>
    /// Intended for one pass: the constructor reads the command-line flags, then Execute does the
    /// whole check. Every path, file name, retry count and timeout comes from _dicParams, so
    /// ReadIniFile must run before any other step reads a parameter.
    /// </summary>
    public class MainProc
    {
        /// <summary>
        /// The integer value of each member is written as a three-digit, zero-padded code into the
        /// PC reset request file. For example, ERR_IOMANAGER_ERROR (10) becomes "010" and
        /// ERR_SHR01_STOP (8) becomes "008".
        /// </summary>
        private enum ECODE
        {
            NOERROR = 0,
            ERR_FVCHECK = 1,
            ERR_FOLDER_ACCESS = 2,
            ERR_FILE_DEL = 3,
            ERR_GET_CAMINFO = 4,
            ERR_REDIS_ACCESS = 5,
            ERR_BM_TO = 6,
            ERR_EXT01_TO = 7,
            ERR_SHR01_STOP = 8,
            ERR_MDDB_ACCESS_TO = 9,
            ERR_IOMANAGER_ERROR = 10,
        }

        #region 定数
        // 設定ファイル名
        private const string INI_FILENAME = "ASFCheckFv.ini";

        // セクション名
        private const string INI_SECTION_KEYVAL = "KEYVALUES";
        #endregion


        #region メンバ
        private string[] _args;
        /// <summary>
        /// Set by InitFolder to the copied test picture in BASE_FILEPATH, then passed to Redis with
        /// the camera record. It is assigned before the copy is tried, so it holds the destination
        /// path even when every copy attempt fails.
        /// </summary>
        private string _thumbnailFilePath = string.Empty;
        /// <summary>
        /// Null until GetCameraAndEncryptInfo finds at least one camera row.
        /// WriteFaceRecvCamInfoToRedis refuses to run while it is null.
        /// </summary>
        private CameraInfo _camInfo;
        /// <summary>
        /// When true, the Redis write in the probe loop is skipped, so the run goes straight to
        /// waiting for the result file without a fresh camera record.
        /// </summary>
        private bool _testError;
        /// <summary>
        /// Decided once in Execute by IsSlaveConfig. On a slave, the BM startup check, the
        /// IOManager checks, the BM process kill and the BM started file are all skipped.
        /// </summary>
        private bool _fSlave;
        /// <summary>
        /// Shared error code that the step which detects a problem sets just before it calls
        /// ErrorCountUp or CreatePCResetReqFile. It starts at NOERROR. A reset request written
        /// before any step has assigned it therefore carries "000", for example when ProcKill's own
        /// failure raises the count to its maximum.
        /// </summary>
        private ECODE _pcResetErrCode;
        /// <summary>
        /// Timestamp sent with the Redis record. WriteFaceRecvCamInfoToRedis refreshes it to the
        /// current UTC time before each write.
        /// </summary>
        private DateTime _starttime = DateTime.UtcNow;
        /// <summary>
        /// Set once in Execute. It gates the IOManager startup and working checks, together with
        /// the master test.
        /// </summary>
        private bool _fIOManInstalled;
        #endregion

        #region プロパティ
        /// <summary>
        /// Holds every setting as a string keyed by name: first the built-in defaults, then values
        /// from the ini file overriding them. Numeric values are converted on each read through
        /// GetParamInt and GetParamLong, so a change in the dictionary takes effect at the next
        /// read.
        /// </summary>
        private Dictionary<string, string> _dicParams = new Dictionary<string, string>();
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="args"></param>
        public MainProc(string[] args)
        {
            _args = args;
            // Flags are read in the constructor, so _testError is already fixed when Execute
            // starts.
            CheckParams();
        }

        /// <summary>
        /// 起動オプション内容確認
        /// </summary>
        private void CheckParams()
        {
            try
            {
                foreach (string s in _args)
                {
                    Utils.DBGTrace("Parameter:" + s);

                    // The match is a substring test, so any argument that contains "-ERRTEST"
                    // anywhere turns test mode on, not only an exact "-ERRTEST".
                    if (s.Contains("-ERRTEST"))
                    {
                        _testError = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// 実行
        /// </summary>
        public void Execute()
        {
            // On failure, SetupDefaultValues has already filled _dicParams, so the run goes on
            // with defaults plus any ini keys read before the error.
            if (!ReadIniFile())
            {
                Utils.DBGTrace("Could not read ini file. Run with default values.", LibLog.LogW.LVL.Ftl);
            }

            // Writes the settings that are actually in effect to the trace log, after defaults and
            // ini values have been merged.
            DumpParamDic();

            // 本体サーバ判別
            _fSlave = IsSlaveConfig();

            // _fSlave was set on the line above from the presence of the SERVICE_BM service: no
            // matching service means slave.
            Utils.DBGTrace("ServerType : " + (_fSlave ? "Slave" : "Master"));

            // MDDB修復時間オーバーチェック
            CheckMDDBRepairTO();
            // DB修復時間オーバーチェック
            CheckDBRepairTO();

            // BM プロセス起動時間オーバーチェック
            if (!_fSlave)
            {
                // BM runs only on the master, so its startup timeout is checked only there. Like
                // the EXT01 check below, a timeout only writes a reset request and does not stop
                // this run.
                CheckBMExecTO();
            }

            // EXT プロセス起動時間オーバーチェック
            CheckEXT01ExecTO();

            // IOManager チェック
            _fIOManInstalled = IsIOManagerInstalled();
            // Only an IOManager startup timeout that has pushed its own error count to
            // IOMAN_ERROR_COUNT_PCRESET_MAX ends the run here. CheckIOManExecTO returns true in
            // every other case, including a missing or unreadable starting file.
            if (!_fSlave && _fIOManInstalled)
            {
                if (!CheckIOManExecTO())
                {
                    Utils.DBGTrace("### IOManager startup timeout was detected. Skip all checks.", LibLog.LogW.LVL.Ftl);
                    return;
                }
            }

            // サービス動作状態判定
            if (!IsServiceStarted())
            {
                // While the services are still inside their startup grace period, or their started
                // files are missing, the run stops here. This happens before FinishSameProgram, so
                // such a run kills no other instance.
                Utils.DBGTrace("### Check processing is not executed because the service has not been started.", LibLog.LogW.LVL.Inf);
                return;
            }

            // 他プロセスの停止
            FinishSameProgram();

            // SRH01 動作状態判定
            if (!CheckSRH01Running())
            {
                // CheckSRH01Running has already written a reset request with ERR_SHR01_STOP by the
                // time it returns false. FinishSameProgram, called just above, has already killed
                // other instances of this program by process name.
                Utils.DBGTrace("### DETECT SRH01 is stopped. Skip all checks.", LibLog.LogW.LVL.Wrn);
                return;
            }

            // IOManager 動作状態判定
            if (!_fSlave && _fIOManInstalled)
            {
                if (!CheckIOManWorking())
                {
                    Utils.DBGTrace("### Detects IOManager is stopped. Skip all checks.", LibLog.LogW.LVL.Wrn);
                    return;
                }
            }

            // fKill carries the outcome of the last probe attempt. If TOTAL_ERROR_COUNT is zero or
            // less, the loop does not run and fKill stays false, so the success branch runs.
            bool fKill = false;

            // Each pass is a full probe: prepare the folder, clear the old result, fetch the
            // camera, write to Redis, wait for the result. The loop ends early on the first pass
            // whose result file appears.
            for (int i = 0; i < GetParamInt("TOTAL_ERROR_COUNT"); i++)
            {
                // フォルダ初期化
                if (!InitFolder())
                {
                    // Each early return in this loop raises the error count with its own ECODE and
                    // leaves the started, restart and reset files untouched.
                    Utils.DBGTrace("# NG: COULD NOT INITIALIZE FOLDER.", LibLog.LogW.LVL.Ftl);
                    _pcResetErrCode = ECODE.ERR_FOLDER_ACCESS;
                    ErrorCountUp();
                    return;
                }

                // 処理結果ファイル削除
                if (!DeleteResultFile())
                {
                    Utils.DBGTrace("# NG: COULD NOT DELETE RESULT FILE.", LibLog.LogW.LVL.Ftl);
                    _pcResetErrCode = ECODE.ERR_FILE_DEL;
                    ErrorCountUp();
                    return;
                }

                // カメラ情報取得
                if (!GetCameraAndEncryptInfo(out bool fNoCheck))
                {
                    // The log text mentions encryption, but the camera lookup shown below only
                    // reads camera columns from the database.
                    Utils.DBGTrace("# NG: COULD NOT GET INFO FROM PostgreSQL or Encrypt/Decrypt error.", LibLog.LogW.LVL.Ftl);
                    _pcResetErrCode = ECODE.ERR_GET_CAMINFO;
                    ErrorCountUp();
                    return;
                }

                // 未登録時は以降の処理を行わない
                if (fNoCheck)
                {
                    // No registered camera means there is nothing to probe. The run ends without
                    // counting an error and without clearing the error count or reset request
                    // files.
                    return;
                }

                // redis メモリ情報取得
                if (!GetInfoRedisAndFlushAll())
                {
                    // A failed memory check kills Redis but does not stop the probe; the Redis
                    // write that follows may then fail and trigger its own kill and error count.
                    Utils.DBGTrace("# NG: REDIS memory check failed.", LibLog.LogW.LVL.Ftl);

                    // Redis強制終了
                    ForceStopRedis();
                }

                // face_recv カメラ登録情報を格納
                if (!_testError)
                {
                    // Skipped in test mode. Otherwise, a failed write kills Redis and ends the run
                    // with ERR_REDIS_ACCESS.
                    if (!WriteFaceRecvCamInfoToRedis())
                    {
                        Utils.DBGTrace("# NG: COULD NOT WRITE DATA TO REDIS.", LibLog.LogW.LVL.Ftl);

                        // Redis強制終了
                        ForceStopRedis();

                        _pcResetErrCode = ECODE.ERR_REDIS_ACCESS;
                        ErrorCountUp();
                        return;
                    }
                }

                // EXT01-WORKING 監視
                if (CheckExistResultFile())
                {
                    // The result file showed up, so the probe succeeded. fKill is cleared in case
                    // an earlier pass had set it.
                    fKill = false;
                    break;
                }

                // Set before cleanup, so if this is the last pass the teardown below runs. A later
                // successful pass clears it again.
                fKill = true;
                //////////////////////////////////////////////////
                // 異常処理
                Utils.DBGTrace("###########################################", LibLog.LogW.LVL.Ftl);
                Utils.DBGTrace("# ", LibLog.LogW.LVL.Ftl);
                Utils.DBGTrace("# NG: NOT FOUND RESULT FILE!!!!", LibLog.LogW.LVL.Ftl);
                Utils.DBGTrace("# ", LibLog.LogW.LVL.Ftl);
                Utils.DBGTrace("###########################################", LibLog.LogW.LVL.Ftl);

                // 検査情報をRedisから削除
                if (!DeleteFaceRecvCamInfoFromRedis())
                {
                    // Removes the probe record so that a later pass or run starts without it. A
                    // failure is only logged and the loop continues.
                    Utils.DBGTrace("Could not delete testrcv key from redis.", LibLog.LogW.LVL.Ftl);
                }
            }

            // Teardown order: started files are removed and the restart notice is written first,
            // then the scheduler is stopped, processes and services are stopped, and the scheduler
            // is started again. Finally the failure is counted with ERR_FVCHECK.
            if (fKill)
            {
                // 正常に動作していないため、再起動させる待ち状態に入る
                // 他プロセスを落として、タスクを落とす(Kill後、待ち状態になり、再起動されるのを待つ)
                DeleteStartedFiles();
                // WriteServiceRestart also deletes the service started notice before writing the
                // restart notice, so the two files are not both left behind by this branch.
                WriteServiceRestart();
                // StopTaskSch and StartTaskSch run batch files and each waits for its batch to
                // exit, so all the kills and service stops below happen between the two batch
                // runs.
                StopTaskSch();
                ForceStopEXT01();
                ForceStopRedis();
                if (!_fSlave)
                {
                    // BrokerManager exists only on the master, matching the BM checks earlier in
                    // Execute.
                    ForceStopBrokerManager();
                }

                // ServiceStopMSM and ServiceStopPPS return at once with true when their process is
                // not running. Otherwise they stop the service and fall back to killing the
                // process.
                ServiceStopMSM();

                ServiceStopPPS();

                StartTaskSch();

                // Set just before ErrorCountUp, so that a reset request written there carries
                // "001". Kills above that failed may already have raised the count under whatever
                // code was current.
                _pcResetErrCode = ECODE.ERR_FVCHECK;
                ErrorCountUp();
            }
            else
            {
                // 成功。エラーファイルをクリアする
                ClearErrorCountFile();
                // A successful probe resets the escalation: the error count and any reset request
                // are deleted and the started notice is written. An existing started notice is
                // left as it is.
                ClearPCResetReqFile();
                WriteServiceStarted();
            }
        }

        /// <summary>
        /// sleep
        /// </summary>
        /// <param name="intervalMSec">待ち時間(ミリ秒)</param>
        private void Interval(int intervalMSec)
        {
            Utils.DBGTrace("Wait " + intervalMSec + " msec");
            // Blocks the calling thread for the whole interval. Every retry loop here runs
            // synchronously on one thread.
            Task.Delay(intervalMSec).Wait();
        }

        /// <summary>
        /// FaceDetector / face_recvプロセスの起動を確認
        /// </summary>
        /// <returns></returns>
        private bool CheckInitProcess()
        {
            // Both EXT01 and MSM must be running in the same attempt. Up to
            // CHECK_INIT_PROCESS_RETRY attempts are made, with CHECK_INIT_PROCESS_INTERVAL between
            // them, including after an exception.
            bool ret = false;
            Utils.DBGTrace("Called");

            for (int i = 0; i < GetParamInt("CHECK_INIT_PROCESS_RETRY"); i++)
            {
                try
                {
                    // Both checks run even when the first fails, so both process names are traced
                    // on every attempt.
                    bool bProcErr = false;

                    // EXT01
                    if (!IsProcAlive(GetParamStr("PROCESS_EXT01")))
                    {
                        bProcErr = true;
                    }

                    // MSM
                    if (!IsProcAlive(GetParamStr("PROCESS_MSM")))
                    {
                        bProcErr = true;
                    }

                    // 両プロセスともに起動していれば成功
                    if (!bProcErr)
                    {
                        ret = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Utils.DBGTrace("Exception:" + ex.ToString());
                }
                // プロセス起動チェックインターバル
                Interval(GetParamInt("CHECK_INIT_PROCESS_INTERVAL"));
            }

            return ret;
        }

        /// <summary>
        /// フォルダ初期化
        /// </summary>
        /// <returns></returns>
        private bool InitFolder()
        {
            // Two retry phases, each with INITFOLDER_RETRY attempts: first make sure BASE_FILEPATH
            // exists, then put a fresh copy of the test picture there. The second phase runs only
            // if the first succeeded.
            bool ret = false;
            Utils.DBGTrace("Called");

            // baseフォルダ作成
            for (int i = 0; i < GetParamInt("INITFOLDER_RETRY"); i++)
            {
                try
                {
                    if (Utils.CreateDirectory(GetParamStr("BASE_FILEPATH")))
                    {
                        ret = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Utils.DBGTrace("Exception:" + ex.ToString());
                }
                Interval(GetParamInt("INITFOLDER_INTERVAL"));
            }

            // Without the base folder the copy cannot succeed, so the method returns false without
            // trying it.
            if (!ret)
            {
                // baseフォルダ作成失敗
                return ret;
            }

            // 入力ファイルコピー
            ret = false;
            for (int i = 0; i < GetParamInt("INITFOLDER_RETRY"); i++)
            {
                try
                {
                    string sDestPath = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("TEST_PICTURE_FLIENAME"));
                    // Recorded before the copy is attempted; see _thumbnailFilePath.
                    _thumbnailFilePath = sDestPath;

                    // 存在すれば削除
                    if (File.Exists(sDestPath))
                    {
                        // The old copy is deleted first so that the copy below writes a fresh file
                        // rather than depending on how FileCopy treats an existing target.
                        Utils.ForceDeleteFile(sDestPath);
                    }
                    // The source picture sits next to the running executable, under the same
                    // TEST_PICTURE_FLIENAME as the destination.
                    if (Utils.FileCopy(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), GetParamStr("TEST_PICTURE_FLIENAME")), sDestPath))
                    {
                        ret = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Utils.DBGTrace("Exception:" + ex.ToString());
                }
                Interval(GetParamInt("INITFOLDER_INTERVAL"));
            }

            return ret;
        }

        /// <summary>
        /// 結果ファイル削除
        /// </summary>
        /// <returns></returns>
        private bool DeleteResultFile()
        {
            // Clears the result file before a probe, so that CheckExistResultFile can only see a
            // file produced by this pass. A missing file counts as success.
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                string sResultFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("RESULT_FILENAME"));
                if (!File.Exists(sResultFile))
                {
                    // 存在しなければ何も削除しない
                    Utils.DBGTrace("File Not Exists:" + sResultFile);
                    return true;
                }

                // ファイル削除
                for (int i = 0; i < GetParamInt("FILEDELETE_RETRY"); i++)
                {
                    // Retries up to FILEDELETE_RETRY times, with FILEDELETE_INTERVAL between
                    // tries. If the retry count is zero or less, ret stays false even though the
                    // file exists.
                    if (Utils.ForceDeleteFile(sResultFile))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("FILEDELETE_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// DB情報取得
        /// </summary>
        /// <param name="fNoCheck"></param>
        /// <returns></returns>
        private bool GetCameraAndEncryptInfo(out bool fNoCheck)
        {
            // Retries the database read until GetCamInfoOMM reports success. The first successful
            // read ends the loop whatever it contains. Returns true with fNoCheck set when the
            // table is empty, and true with _camInfo set when it has a row.
            bool ret = false;
            fNoCheck = false;
            Utils.DBGTrace("Called");

            try
            {
                // カメラ情報を取得
                DataTable dtCam = new DataTable();
                for (int i = 0; i < GetParamInt("GETCAMINFO_RETRY"); i++)
                {
                    try
                    {
                        // A failed read or an exception inside one try leads to a wait of
                        // GETCAMINFO_INTERVAL and another attempt. After GETCAMINFO_RETRY failed
                        // reads, ret is still false.
                        if (DBAPgSql.GetCamInfoOMM(ref dtCam))
                        {
                            // カメラ情報取得
                            // 未登録では処理しない

                            if (dtCam.Rows.Count <= 0)
                            {
                                Utils.DBGTrace("### No check. Camera is not registered.", LibLog.LogW.LVL.Inf);
                                // fNoCheck makes Execute stop quietly, without an error count,
                                // instead of treating the empty table as a failure.
                                fNoCheck = true;
                                return true;
                            }

                            // 複数取得したとしても、最初のカメラだけ利用
                            foreach (DataRow dr in dtCam.AsEnumerable())
                            {
                                _camInfo = new CameraInfo();
                                // camera_id is read as a 64-bit column and narrowed to int. The
                                // break below means only the first row is used; any further rows
                                // are ignored.
                                _camInfo.CamID = (int)dr.Field<long>("camera_id");
                                _camInfo.GUID = dr.Field<string>("guid");
                                _camInfo.MacAddress = dr.Field<string>("mac_address");
                                _camInfo.IPAddress = dr.Field<string>("ip_address");
                                ret = true;
                                break;
                            }
                            if (ret)
                            {
                                Utils.DBGTrace("Found Camera:CamID=" + _camInfo.CamID + " MacAddress=" + _camInfo.MacAddress);
                            }
                            else
                            {
                                Utils.DBGTrace("Not Found Camera");
                            }
                            // Leaves the retry loop after the first successful query, so the
                            // interval below is waited only after failed attempts.
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("GETCAMINFO_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Redisへ検査情報を書き込み
        /// </summary>
        /// <returns></returns>
        private bool WriteFaceRecvCamInfoToRedis()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            // Guards against being called before a camera was loaded. Execute only gets here after
            // GetCameraAndEncryptInfo returned true without fNoCheck.
            if (_camInfo == null)
            {
                Utils.DBGTrace("No Camera information. Could not continue");
                return false;
            }
            // One timestamp is taken per call and reused by every retry in this call.
            _starttime = DateTime.UtcNow;
            RedisAccess objRedisAccess = new RedisAccess();
            try
            {
                // Each try passes the Redis address, the camera fields and the thumbnail path. An
                // exception ends all retries at once, because the catch is outside the loop.
                for (int i = 0; i < GetParamInt("WRITEREDIS_RETRY"); i++)
                {
                    if (objRedisAccess.WriteFaceRecvCamInfo(GetParamStr("REDIS_SERVER_IPA"), _camInfo.CamID, _camInfo.MacAddress, _camInfo.GUID, _thumbnailFilePath, _starttime))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("WRITEREDIS_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Redisのメモリ情報を取得
        /// </summary>
        /// <returns></returns>
        private bool GetInfoRedisAndFlushAll()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            RedisAccess objRedisAccess = new RedisAccess();
            try
            {
                // The memory limit is read once per call. The same limit is passed to every retry.
                long lRedisLimit = GetParamLong("REDIS_USED_MEMORY_LIMIT");
                for (int i = 0; i < GetParamInt("GETINFOREDIS_RETRY"); i++)
                {
                    if (objRedisAccess.GetInfoRedisAndFlushAll(GetParamStr("REDIS_SERVER_IPA"), lRedisLimit))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("GETINFOREDIS_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Redisへ検査情報を削除
        /// </summary>
        /// <returns></returns>
        private bool DeleteFaceRecvCamInfoFromRedis()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            RedisAccess objRedisAccess = new RedisAccess();
            try
            {
                // Reuses the WRITEREDIS retry and interval settings rather than having
                // delete-specific ones.
                for (int i = 0; i < GetParamInt("WRITEREDIS_RETRY"); i++)
                {
                    if (objRedisAccess.DeleteFaceRecvCamInfo(GetParamStr("REDIS_SERVER_IPA")))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("WRITEREDIS_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }


        /// <summary>
        /// 結果ファイルの存在確認
        /// </summary>
        /// <returns></returns>
        private bool CheckExistResultFile()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                string sResultFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("RESULT_FILENAME"));

                // Polls for the result file. The longest wait is about CHECKRESULT_RETRY times
                // CHECKRESULT_INTERVAL; for example, 30 tries at 2000 ms give about 60 seconds.
                // The interval is also waited after the last miss.
                for (int i = 0; i < GetParamInt("CHECKRESULT_RETRY"); i++)
                {
                    try
                    {
                        // 結果ファイル確認
                        Utils.DBGTrace("Check result file: " + sResultFile);
                        if (File.Exists(sResultFile))
                        {
                            Utils.DBGTrace("### Found Result File!!");
                            ret = true;
                            break;
                        }

                        Utils.DBGTrace("Not Found Result File.");
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("CHECKRESULT_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// EXT01強制終了
        /// </summary>
        /// <returns></returns>
        private bool ForceStopEXT01()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                // A wrapper that resolves the process name from settings. The same pattern is used
                // for MSM, Redis and BrokerManager.
                ret = ProcKill(GetParamStr("PROCESS_EXT01"));
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// ExtInterfaceMaster強制終了
        /// </summary>
        /// <returns></returns>
        private bool ForceStopMSM()
        {
            // The same kill wrapper for the MSM process. Execute itself stops MSM through
            // ServiceStopMSM.
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                ret = ProcKill(GetParamStr("PROCESS_MSM"));
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Redis強制終了
        /// </summary>
        /// <returns></returns>
        private bool ForceStopRedis()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                ret = ProcKill(GetParamStr("PROCESS_REDIS"));
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// BrokerManager強制終了
        /// </summary>
        /// <returns></returns>
        private bool ForceStopBrokerManager()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                ret = ProcKill(GetParamStr("PROCESS_BROKERMANAGER"));
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// プロセスKill
        /// </summary>
        /// <param name="procName">プロセス名</param>
        /// <returns></returns>
        private bool ProcKill(string procName)
        {
            // Returns true when no process by that name exists or when at least one Kill call in
            // an attempt did not throw. Otherwise it retries up to PROCESSKILL_RETRY times. The
            // name is matched as Process.GetProcessesByName expects it, without the .exe
            // extension.
            bool ret = false;
            Utils.DBGTrace("Called. ProcName=" + procName);

            try
            {
                for (int i = 0; i < GetParamInt("PROCESSKILL_RETRY"); i++)
                {
                    try
                    {
                        Process[] proc = Process.GetProcessesByName(procName);
                        // Nothing to kill counts as success, so calling this for a process that is
                        // already gone does not raise the error count.
                        if (proc.Count() <= 0)
                        {
                            Utils.DBGTrace("Process not found. ProcName=" + procName);
                            ret = true;
                            break;
                        }

                        // Every matching instance is tried. One failed Kill does not stop the
                        // others, and a single success is enough for the attempt to count.
                        foreach (Process p in proc)
                        {
                            // killされなくとも、次へ進む。最後にプロセスが再起動するのを確認するため
                            try
                            {
                                // 安全のためWarningログに出力する
                                Utils.DBGTrace("###########################################", LibLog.LogW.LVL.Ftl);
                                Utils.DBGTrace("# ", LibLog.LogW.LVL.Ftl);
                                Utils.DBGTrace("# Process Kill: " + p.ProcessName, LibLog.LogW.LVL.Ftl);
                                Utils.DBGTrace("# ", LibLog.LogW.LVL.Ftl);
                                Utils.DBGTrace("###########################################", LibLog.LogW.LVL.Ftl);
                                p.Kill();
                                ret = true;
                            }
                            catch (Exception ex)
                            {
                                Utils.DBGTrace("Exception:" + ex.ToString());
                            }
                        }
                        // Kill only requests termination, so a true result means the request was
                        // sent, not that the process has exited.
                        if (ret)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("PROCESSKILL_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            // A kill that fails every attempt raises the shared error count. If that reaches the
            // maximum, the reset request carries whatever _pcResetErrCode holds at that moment.
            if (!ret)
            {
                Utils.DBGTrace("###########################################", LibLog.LogW.LVL.Ftl);
                Utils.DBGTrace("# ", LibLog.LogW.LVL.Ftl);
                Utils.DBGTrace("# NG: COULD NOT KILL PROCESS: " + procName, LibLog.LogW.LVL.Ftl);
                Utils.DBGTrace("# ", LibLog.LogW.LVL.Ftl);
                Utils.DBGTrace("###########################################", LibLog.LogW.LVL.Ftl);

                // エラーカウントをカウントアップするが、プロセスは損害を受けたわけではないので影響はない
                ErrorCountUp();
            }

            return ret;
        }

        /// <summary>
        /// エラーカウントをカウントアップ
        /// 異常時ファイル作成
        /// 一定以上のエラーカウント→再起動依頼ファイル生成
        /// </summary>
        /// <returns></returns>
        private void ErrorCountUp()
        {
            Utils.DBGTrace("Called");

            try
            {
                // Reads the persisted count, adds one up to ERROR_COUNT_PCRESET_MAX, writes it
                // back, then asks for a PC reset when the maximum is reached or the file could not
                // be written.
                int iErrorCount = 0;
                bool fSuccess = false;
                string sErrorFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("ERROR_COUNT_FILENAME"));

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    try
                    {
                        // 結果ファイル確認
                        Utils.DBGTrace("Check error count file: " + sErrorFile);
                        if (File.Exists(sErrorFile))
                        {
                            // The file holds the count as plain ASCII text. A missing file means
                            // the count starts from zero.
                            iErrorCount = Utils.GetInt(File.ReadAllText(sErrorFile, Encoding.ASCII));
                        }

                        // The count saturates at the maximum. For example, with a maximum of 3 a
                        // file reading 2 becomes 3 and triggers the reset request. A file reading
                        // 3 stays 3 and triggers it again on every later failure.
                        if (iErrorCount < GetParamInt("ERROR_COUNT_PCRESET_MAX"))
                        {
                            // 上限に達していなければ、カウントアップ
                            iErrorCount++;
                        }

                        // ファイル書き込み
                        File.WriteAllText(sErrorFile, iErrorCount.ToString(), Encoding.ASCII);
                        Utils.DBGTrace("Write error file:" + sErrorFile + " error=" + iErrorCount, LibLog.LogW.LVL.Ftl);
                        // fSuccess stays false only when every write attempt threw. In that case a
                        // reset request is written even below the maximum, because the count could
                        // not be recorded.
                        fSuccess = true;

                        break;
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }

                // 一定エラーを超えていたら、再起動依頼
                if (iErrorCount >= GetParamInt("ERROR_COUNT_PCRESET_MAX") || !fSuccess)
                {
                    // Writes the reset request using the current _pcResetErrCode. The caller must
                    // have set the code before calling ErrorCountUp.
                    CreatePCResetReqFile();
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// エラーカウントファイルをクリア
        /// </summary>
        /// <returns></returns>
        private void ClearErrorCountFile()
        {
            Utils.DBGTrace("Called");

            try
            {
                // Deleting the count file resets escalation to zero. A missing file ends the loop
                // at once as success.
                string sErrorFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("ERROR_COUNT_FILENAME"));

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    // ファイルが存在しなければ、成功と判断して、処理終了
                    if (!File.Exists(sErrorFile))
                    {
                        break;
                    }

                    // 削除が成功すれば終了
                    if (Utils.ForceDeleteFile(sErrorFile))
                    {
                        Utils.DBGTrace("Delete File:" + sErrorFile);
                        break;
                    }

                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// PC再起動依頼ファイルをクリア
        /// </summary>
        /// <returns></returns>
        private void ClearPCResetReqFile()
        {
            Utils.DBGTrace("Called");

            try
            {
                // Removes the PC reset request written by an earlier failure, using the same retry
                // settings as the error count file.
                string sResetReqFile = Path.Combine(GetParamStr("PCRESET_REQUEST_FILEPATH"), GetParamStr("PCRESET_FILENAME"));

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    // ファイルが存在しなければ、成功と判断して、処理終了
                    if (!File.Exists(sResetReqFile))
                    {
                        break;
                    }

                    // 削除が成功すれば終了
                    if (Utils.ForceDeleteFile(sResetReqFile))
                    {
                        Utils.DBGTrace("Delete File:" + sResetReqFile);
                        break;
                    }

                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// 再起動依頼ファイル作成
        /// </summary>
        /// <returns></returns>
        private void CreatePCResetReqFile()
        {
            Utils.DBGTrace("Called");

            try
            {
                // Overwrites any existing request, so the file always reflects the most recent
                // detection and code.
                string sResetReqFile = Path.Combine(GetParamStr("PCRESET_REQUEST_FILEPATH"), GetParamStr("PCRESET_FILENAME"));

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    try
                    {
                        // データ作成
                        string sData = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        sData += "\r\n" + "Please restart the computer.";
                        // The file has three CRLF-terminated lines: the UTC time, a fixed message,
                        // and the code. For example, ERR_BM_TO gives "006" as the third line.
                        string sECODE = ((int)_pcResetErrCode).ToString("D3");
                        sData += "\r\n" + sECODE;
                        sData += "\r\n";
                        // ファイル書き込み
                        File.WriteAllText(sResetReqFile, sData, Encoding.UTF8);
                        Utils.DBGTrace("Write Restart Request File:" + sResetReqFile + " ECODE=" + sECODE, LibLog.LogW.LVL.Wrn);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// ExtInterfaceMasterサービス停止
        /// </summary>
        /// <returns></returns>
        private bool ServiceStopMSM()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            // No MSM process means nothing to stop, which counts as success.
            if (!IsProcAlive(GetParamStr("PROCESS_MSM")))
            {
                Utils.DBGTrace("MSM is not working.");
                return true;
            }

            // MSM closedファイルを削除
            if (!DeleteMDDBClosedFile())
            {
                Utils.DBGTrace("Could not delete MDDB closed file.");
                return false;
            }

            // The closed file was deleted just above, before the stop request. A closed file that
            // StopMSMService finds while waiting can therefore only have been written after this
            // point.
            if (!StopMSMService())
            {
                Utils.DBGTrace("Could not stop MSM Service.");
                return false;
            }

            ret = true;
            return ret;
        }

        /// <summary>
        /// プロセス生存確認
        /// </summary>
        /// <param name="procName">プロセス名</param>
        /// <returns></returns>
        private bool IsProcAlive(string procName)
        {
            // Counts matching processes by name at one instant. Any exception is logged and
            // reported as not alive.
            bool ret = false;
            Utils.DBGTrace("Called. ProcName=" + procName);

            try
            {
                Process[] proc = Process.GetProcessesByName(procName);
                if (proc.Count() <= 0)
                {
                    Utils.DBGTrace("Process not found. ProcName=" + procName);
                }
                else
                {
                    Utils.DBGTrace("Process found. ProcName=" + procName);
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }
        /// <summary>
        /// Deletes the MDDB closed file under BASE_FILEPATH with the FILEDELETE retry settings. A
        /// file that does not exist counts as success.
        /// </summary>
        private bool DeleteMDDBClosedFile()
        {
            // MSM closedファイルを削除
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                string sClosedFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("MDDB_CLOSED_FILENAME"));
                if (!File.Exists(sClosedFile))
                {
                    // 存在しなければ何も削除しない
                    Utils.DBGTrace("File Not Exists:" + sClosedFile);
                    return true;
                }

                // ファイル削除
                for (int i = 0; i < GetParamInt("FILEDELETE_RETRY"); i++)
                {
                    if (Utils.ForceDeleteFile(sClosedFile))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("FILEDELETE_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Sends one stop request, then waits up to SERVICE_STOP_MSM_RETRY times, each time for
        /// SERVICE_STOP_MSM_INTERVAL_SEC seconds. For example, 6 tries of 10 seconds give about one
        /// minute before the final forced kill. Returns false when the service was not running to
        /// begin with.
        /// </summary>
        private bool StopMSMService()
        {
            bool ret = false;

            string serviceName = GetParamStr("SERVICE_MSM");

            try
            {
                ServiceController objSvcCtrl = new ServiceController(serviceName, ".");
                // Only a running service is stopped. In any other state ret stays false, so
                // ServiceStopMSM reports that it could not stop the service.
                if (objSvcCtrl.Status == ServiceControllerStatus.Running)
                {
                    Utils.DBGTrace("# Stop request. " + serviceName);
                    objSvcCtrl.Stop();

                    for (int i = 0; i < GetParamInt("SERVICE_STOP_MSM_RETRY"); i++)
                    {
                        // The timeout is rebuilt from settings on every try, so each wait uses the
                        // current value of the parameter.
                        TimeSpan oTimeOut = new TimeSpan(0, 0, GetParamInt("SERVICE_STOP_MSM_INTERVAL_SEC"));

                        Utils.DBGTrace("# Waiting Stop... " + serviceName);
                        try
                        {
                            objSvcCtrl.WaitForStatus(ServiceControllerStatus.Stopped, oTimeOut);

                            Utils.DBGTrace("# Stopped. " + serviceName);
                            ret = true;
                            break;
                        }
                        catch (System.ServiceProcess.TimeoutException)
                        {
                            Utils.DBGTrace("# Timeout service wait for status. " + serviceName);

                            // closed があれば、MSMを終了させる
                            try
                            {
                                // A closed file appearing while the stop is still pending leads to
                                // a kill after MSM_CLOSED_INTERVAL, without waiting for the
                                // remaining stop retries. The loop then goes on and the next
                                // WaitForStatus sees the outcome.
                                if (IsExistMddbClosedFile())
                                {
                                    Interval(GetParamInt("MSM_CLOSED_INTERVAL"));
                                    ProcKill(GetParamStr("PROCESS_MSM"));
                                }
                            }
                            catch
                            {
                            }
                        }
                    }

                    // All waits timed out, so the process is killed. ret stays false even if the
                    // kill succeeds.
                    if (!ret)
                    {
                        Utils.DBGTrace("# Could not stop MSM service. Kill MSM.");
                        ProcKill(GetParamStr("PROCESS_MSM"));
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// MSM closed ファイル存在チェック
        /// </summary>
        /// <returns></returns>
        private bool IsExistMddbClosedFile()
        {
            bool ret = false;

            try
            {
                if (File.Exists(Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("MDDB_CLOSED_FILENAME"))))
                {
                    Utils.DBGTrace("Found MDDB CLOSED File!");
                    ret = true;
                }
                else
                {
                    Utils.DBGTrace("Not Found MDDB CLOSED File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// Stops the PPS service only when its process is running. A missing process is treated as
        /// already stopped.
        /// </summary>
        private bool ServiceStopPPS()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            if (!IsProcAlive(GetParamStr("PROCESS_PPS")))
            {
                Utils.DBGTrace("PPS is not working.");
                return true;
            }

            if (!StopService(GetParamStr("SERVICE_PPS"), GetParamInt("SERVICE_STOP_PPS_INTERVAL_SEC"), GetParamStr("PROCESS_PPS")))
            {
                Utils.DBGTrace("Could not stop PPS Service.");
                return false;
            }

            ret = true;
            return ret;
        }
        /// <summary>
        /// Generic stop: one stop request, one wait of timeOutSec seconds, then a process kill on
        /// timeout. After a timeout it returns true whether or not the kill worked. When the
        /// service is not in the Running state it returns false without acting.
        /// </summary>
        private bool StopService(string serviceName, int timeOutSec, string procName)
        {
            bool ret = false;

            try
            {
                ServiceController objSvcCtrl = new ServiceController(serviceName, ".");
                if (objSvcCtrl.Status == ServiceControllerStatus.Running)
                {
                    Utils.DBGTrace("# Stop request. " + serviceName);
                    objSvcCtrl.Stop();

                    TimeSpan oTimeOut = new TimeSpan(0, 0, timeOutSec);

                    Utils.DBGTrace("# Waiting Stop... " + serviceName);
                    try
                    {
                        objSvcCtrl.WaitForStatus(ServiceControllerStatus.Stopped, oTimeOut);

                        Utils.DBGTrace("# Stopped. " + serviceName);
                        ret = true;
                    }
                    catch (System.ServiceProcess.TimeoutException)
                    {
                        Utils.DBGTrace("# Timeout service wait for status. " + serviceName);
                        try
                        {
                            // ProcKill catches its own exceptions and raises the error count
                            // itself when it fails, so the result here does not depend on the kill
                            // outcome.
                            ProcKill(procName);
                            ret = true;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// タスクスケジューラ停止
        /// </summary>
        private void StopTaskSch()
        {
            try
            {
                // The batch file is looked up in the executable's directory by ExecBatFile. Any
                // failure there is logged inside ExecBatFile.
                ExecBatFile(GetParamStr("SCH_STOP_BAT_FILENAME"));
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// タスクスケジューラ開始
        /// </summary>
        private void StartTaskSch()
        {
            try
            {
                ExecBatFile(GetParamStr("SCH_START_BAT_FILENAME"));
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// BATファイル実行
        /// </summary>
        /// <param name="batFileName">BATファイル名</param>
        private bool ExecBatFile(string batFileName)
        {
            try
            {
                // Resolved against the directory of the running assembly, not the current working
                // directory.
                string sFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), batFileName);
                Process p = new Process()
                {
                    StartInfo = {
                        FileName = sFile,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        ErrorDialog = false,
                        Verb = "RunAs"
                    }
                };
                Utils.DBGTrace("Execute BAT:" + sFile);

                p.Start();
                // Blocks until the batch file finishes. Execute's teardown does not go on until
                // the scheduler batch has returned.
                p.WaitForExit();
                p.Close();

                Utils.DBGTrace("Complete BAT:" + sFile);
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Iniファイル読込み
        /// </summary>
        /// <returns></returns>
        private bool ReadIniFile()
        {
            // Defaults are loaded before the ini file is opened, so every failure path below still
            // leaves a full set of default settings.
            try
            {
                // デフォルト値をロード
                SetupDefaultValues();

                // iniファイル読込
                IniFileAccess objIni = new IniFileAccess(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"..\conf", INI_FILENAME)));

                // The ini file is looked for in a conf folder next to the executable's folder,
                // that is, ..\conf\ASFCheckFv.ini relative to the executable. A null key list is
                // reported as a read failure.
                string[] keyArray = objIni.ReadKeysBySection(INI_SECTION_KEYVAL);
                if (keyArray == null)
                {
                    return false;
                }

                foreach (string k in keyArray)
                {
                    string v = objIni.ReadIni(INI_SECTION_KEYVAL, k);
                    // A key with an empty value is ignored, so the default for that key stays in
                    // effect. An ini file cannot set a setting to an empty string.
                    if (!string.IsNullOrEmpty(k) && !string.IsNullOrEmpty(v))
                    {
                        if (_dicParams.ContainsKey(k))
                        {
                            _dicParams[k] = v;
                        }
                        else
                        {
                            _dicParams.Add(k, v);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds _dicParams from the ParamArr table. Where the table repeats a key, the later
        /// row wins. Rows with an empty key or value are skipped, so those keys read as empty
        /// through GetParamStr.
        /// </summary>
        private void SetupDefaultValues()
        {
            _dicParams.Clear();
            for (int i = 0; i < ParamArr.paramArr.GetLength(0); i++)
            {
                string k = ParamArr.paramArr[i, 0];
                string v = ParamArr.paramArr[i, 1];
                if (!string.IsNullOrEmpty(k) && !string.IsNullOrEmpty(v))
                {
                    if (_dicParams.ContainsKey(k))
                    {
                        _dicParams[k] = v;
                    }
                    else
                    {
                        _dicParams.Add(k, v);
                    }
                }
            }
        }

        private void DumpParamDic()
        {
            try
            {
                Utils.DBGTrace("----- DUMP PARAMS ----------------------------");
                foreach (KeyValuePair<string, string> kv in _dicParams)
                {
                    Utils.DBGTrace("[" + kv.Key + "," + kv.Value + "]");
                }
                Utils.DBGTrace("----------------------------------------------");
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// An unknown key yields an empty string rather than an exception. Callers building paths
        /// with it get Path.Combine of empty parts, and numeric reads get whatever Utils.GetInt
        /// returns for an empty string.
        /// </summary>
        private string GetParamStr(string key)
        {
            string ans = string.Empty;

            try
            {
                if (_dicParams.ContainsKey(key))
                {
                    ans = _dicParams[key];
                }
            }
            catch
            {
            }

            return ans;
        }
        /// <summary>
        /// Numeric settings are parsed on every call; nothing is cached.
        /// </summary>
        private int GetParamInt(string key)
        {
            return Utils.GetInt(GetParamStr(key));
        }
        private long GetParamLong(string key)
        {
            return Utils.GetLong(GetParamStr(key));
        }

        /// <summary>
        /// MDDB修復時間オーバーチェック
        /// </summary>
        private void CheckMDDBRepairTO()
        {
            // The MSM starting file's first line holds the MSM start time in UTC. If that start is
            // older than MSM_STARTING_WAIT_MIN minutes, the MDDB repair start file is deleted and
            // an MDDB error detect file is written once. This run goes on afterwards.
            Utils.DBGTrace("Called");

            try
            {
                // MSM起動中ファイル存在確認
                string sMSMStartingFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("MSM_STARTING_FILENAME"));
                Utils.DBGTrace("Check MSM Starting file: " + sMSMStartingFile);

                if (File.Exists(sMSMStartingFile))
                {
                    Utils.DBGTrace("Found MSM Starting File.");

                    // MSM起動中ファイル読込
                    try
                    {
                        string[] strArray = File.ReadAllLines(sMSMStartingFile, Encoding.UTF8);
                        if (strArray.Length > 0)
                        {
                            Utils.DBGTrace("--- MSM Starting File. ---", LibLog.LogW.LVL.Dbg);
                            for(int i = 0; i < strArray.Length; i++)
                            {
                                Utils.DBGTrace(" [" + i + "]" + strArray[i], LibLog.LogW.LVL.Dbg);
                            }
                            Utils.DBGTrace("---", LibLog.LogW.LVL.Dbg);

                            // UTCのDateTimeを解析
                            DateTime dtLocal = GetLocalDateTimeFromUTCStr(strArray[0]);
                            // MinValue is the parse-failure result of GetLocalDateTimeFromUTCStr,
                            // so no timeout decision is made for an unparsable line.
                            if (dtLocal == DateTime.MinValue)
                            {
                                Utils.DBGTrace("Could not parse datetime from string.", LibLog.LogW.LVL.Ftl);
                            }
                            else
                            {
                                // dtLocal is local time, so it is compared with
                                // DateTime.Now. For example, a start at 10:00 with a limit of 30
                                // triggers from 10:30 onward.
                                TimeSpan tsdiff = DateTime.Now - dtLocal;

                                // ファイルがあり、最終更新時間から指定分以上過ぎていれば修復失敗と判定する
                                int repairWaitMinute = GetParamInt("MSM_STARTING_WAIT_MIN");
                                // The test is strictly greater, so exactly MSM_STARTING_WAIT_MIN
                                // minutes does not trigger.
                                if (tsdiff.TotalMinutes > repairWaitMinute)
                                {
                                    // MDDB修復開始ファイル削除
                                    DeleteMDDBRepairStart();

                                    Utils.DBGTrace("### Detect MDDB repair timeout!! MSM starting time(local)=" + dtLocal.ToString());

                                    WriteMDDBErrDetect();
                                }
                            }
                        }
                        else
                        {
                            Utils.DBGTrace("MSM Starting File is empty.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                    }
                }
                else
                {
                    Utils.DBGTrace("Not Found MSM Starting File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
            }
        }

        /// <summary>
        /// UTC日時文字列からローカルタイムのDateTimeに変換
        /// </summary>
        /// <param name="utcStr"></param>
        /// <returns></returns>
        private DateTime GetLocalDateTimeFromUTCStr(string utcStr)
        {
            // Accepts four layouts, with dashes or slashes and with or without milliseconds. The
            // text is read as UTC and returned in local time so that callers can subtract it from
            // DateTime.Now. For example, on a UTC+9 machine 01:00:00 becomes 10:00:00. Returns
            // MinValue if no layout matches.
            DateTime ans = DateTime.MinValue;
            string[] formats = { "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy/MM/dd HH:mm:ss.fff",  "yyyy/MM/dd HH:mm:ss" };

            try
            {
                // AssumeUniversal makes text without a zone marker count as UTC instead of local
                // time. The invariant culture keeps the parsing independent of the machine's
                // regional settings.
                ans = DateTime.ParseExact(utcStr, formats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeUniversal);

                ans = ans.ToLocalTime();
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ans;
        }

        /// <summary>
        /// ERRDetect作成
        /// </summary>
        /// <returns></returns>
        private void WriteMDDBErrDetect()
        {
            Utils.DBGTrace("Called");

            try
            {
                // ファイルパスの作成
                string sErrDetectPath = Path.Combine(GetParamStr("MDDB_ERRDETECT_FILEPATH"), GetParamStr("MDDB_ERRDETECT_FILENAME"));

                // An existing detect file is kept as it is, so repeated runs keep the first
                // detection time instead of overwriting it.
                if (File.Exists(sErrDetectPath))
                {
                    // 存在していれば、何もしない
                    Utils.DBGTrace("Already file exists:" + sErrDetectPath);
                    return;
                }

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    try
                    {
                        // ファイル書き込み
                        string sData = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        sData += "\r\n" + "MDDB Repair wait timeout.";
                        File.WriteAllText(sErrDetectPath, sData, Encoding.UTF8);
                        Utils.DBGTrace("File:" + sErrDetectPath, LibLog.LogW.LVL.Wrn);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// サービス再起動通知ファイル作成
        /// </summary>
        private void WriteServiceRestart()
        {
            // Deletes the started notice first, then writes the restart notice holding the current
            // UTC time, overwriting any earlier one.
            Utils.DBGTrace("Called");

            // サービス起動通知ファイルを削除
            DeleteServiceStarted();

            try
            {
                // ファイルパスの作成
                string sServiceRestartFile = Path.Combine(GetParamStr("SERVICE_RESTART_FILEPATH"), GetParamStr("SERVICE_RESTART_FILENAME"));

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    try
                    {
                        // データ作成
                        string sData = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

                        // ファイル書き込み
                        File.WriteAllText(sServiceRestartFile, sData, Encoding.UTF8);
                        Utils.DBGTrace("File:" + sServiceRestartFile, LibLog.LogW.LVL.Wrn);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// サービス起動通知ファイル作成
        /// </summary>
        private void WriteServiceStarted()
        {
            Utils.DBGTrace("Called");

            try
            {
                // ファイルパスの作成
                string sServiceStartFile = Path.Combine(GetParamStr("SERVICE_START_FILEPATH"), GetParamStr("SERVICE_START_FILENAME"));

                // Unlike the restart notice, an existing started notice is not rewritten, so it
                // keeps its first time stamp across successful runs.
                if (File.Exists(sServiceStartFile))
                {
                    // 存在していれば、何もしない
                    Utils.DBGTrace("Already file exists:" + sServiceStartFile);
                    return;
                }

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    try
                    {
                        // データ作成
                        string sData = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

                        // ファイル書き込み
                        File.WriteAllText(sServiceStartFile, sData, Encoding.UTF8);
                        Utils.DBGTrace("File:" + sServiceStartFile, LibLog.LogW.LVL.Wrn);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// サービス起動通知ファイルを削除
        /// </summary>
        /// <returns></returns>
        private bool DeleteServiceStarted()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                // Removes the started notice under SERVICE_START_FILEPATH. A missing file is
                // success, and a file that survives every delete retry gives false.
                string sServiceStartFile = Path.Combine(GetParamStr("SERVICE_START_FILEPATH"), GetParamStr("SERVICE_START_FILENAME"));
                if (!File.Exists(sServiceStartFile))
                {
                    // 存在しなければ何も削除しない
                    return true;
                }

                // ファイル削除
                for (int i = 0; i < GetParamInt("FILEDELETE_RETRY"); i++)
                {
                    if (Utils.ForceDeleteFile(sServiceStartFile))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("FILEDELETE_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// DB修復開始通知ファイルを削除
        /// </summary>
        /// <returns></returns>
        private bool DeleteMDDBRepairStart()
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                // Removes the MDDB repair start notice with the FILEDELETE retry settings. A
                // missing file counts as success.
                string sMDDBRepairStartFile = Path.Combine(GetParamStr("MDDB_REPAIRSTART_FILEPATH"), GetParamStr("MDDB_REPAIRSTART_FILENAME"));
                if (!File.Exists(sMDDBRepairStartFile))
                {
                    // 存在しなければ何も削除しない
                    return true;
                }

                // ファイル削除
                for (int i = 0; i < GetParamInt("FILEDELETE_RETRY"); i++)
                {
                    if (Utils.ForceDeleteFile(sMDDBRepairStartFile))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("FILEDELETE_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// 同時実行を防止する
        /// </summary>
        private void FinishSameProgram()
        {
            // Makes sure only this process keeps running under its process name. It tries up to 10
            // times, 10 ms apart, to get its own process, then kills every other process with the
            // same name.
            System.Diagnostics.Process currentProcess = null;

            // 最大10回、プロセス情報を取得するまでリトライする
            for(int i = 0; i < 10; i++)
            {
                try
                {
                    currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                }
                catch (Exception ex)
                {
                    Utils.DBGTrace("Exception:" + ex.ToString());
                    System.Threading.Thread.Sleep(10);
                    continue;
                }

                break;
            }

            // プロセス情報を取得できない場合、異常とみなして、プロセスを終了させる
            if(currentProcess == null)
            {
                Utils.DBGTrace("Exit with an error. The process information for the current process cannot be obtained.");
                // Without its own process ID the program cannot tell itself apart from the others
                // it would kill, so it exits with code 1 instead.
                Environment.Exit(1);
            }
 
            try
            {
                // 同じプロセスが無いかチェック
                System.Diagnostics.Process[] otherProcesses = System.Diagnostics.Process.GetProcessesByName(currentProcess.ProcessName);
                // The list includes this process, so two or more entries mean at least one other
                // instance exists.
                if (otherProcesses.Count() >= 2)
                {
                    // 配下に入る時点で2プロセス以上なら同じプロセスが存在していると判定する。
                    foreach (System.Diagnostics.Process p in otherProcesses)
                    {
                        try
                        {
                            // The comparison by ID keeps this process from killing itself. Kill
                            // failures, such as a process that has already exited, are ignored.
                            if (p.Id != currentProcess.Id)
                            {
                                Utils.DBGTrace("KILL the same process that was already running:OtherPID=" + p.Id + " CurrentPID=" + currentProcess.Id);
                                p.Kill();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// サービスの動作状態を判定する
        /// </summary>
        /// <returns></returns>
        private bool IsServiceStarted()
        {
            // Chooses the started files to check by server role. The slave variant does not look
            // at the BM started file.
            if (!_fSlave)
            {
                return IsServiceStartedMaster();
            }
            else
            {
                return IsServiceStartedSlave();
            }
        }

        /// <summary>
        /// サービスの動作状態を判定する(マスターサーバー)
        /// </summary>
        /// <returns></returns>
        private bool IsServiceStartedMaster()
        {
            try
            {
                DateTime dtMax = DateTime.MinValue;
                // All three started times must be readable. Any failed read returns MinValue and
                // makes the method return false before any time comparison.
                DateTime dtBM = GetLocalDttmFromStartedFile(GetParamStr("BM_STARTED_FILENAME"));
                DateTime dtEXT01 = GetLocalDttmFromStartedFile(GetParamStr("EXT01_STARTED_FILENAME"));
                DateTime dtMSM = GetLocalDttmFromStartedFile(GetParamStr("MSM_STARTED_FILENAME"));

                // いずれか一つでも取得失敗してたらfalseを返す
                if (dtBM == DateTime.MinValue || dtEXT01 == DateTime.MinValue || dtMSM == DateTime.MinValue)
                {
                    Utils.DBGTrace("# Failed to get any of the started datetime from file.");
                    return false;
                }

                // 最新の日時を特定する
                dtMax = dtBM;
                // The newest of the three start times decides the grace period, so a restart of
                // any one component starts a new wait.
                if (dtEXT01 > dtMax)
                {
                    dtMax = dtEXT01;
                }
                if (dtMSM > dtMax)
                {
                    dtMax = dtMSM;
                }

                // A start time later than the current local time is treated as started and lets
                // the check go ahead without a grace period.
                if (DateTime.Now < dtMax)
                {
                    // 現在日時を超えていたら、起動扱いとする
                    Utils.DBGTrace("# Service Started(future time). recent datetime = " + dtMax.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                    return true;
                }

                // 最新の日時よりもx分経過しているかを判定する
                TimeSpan tsdiff = DateTime.Now - dtMax;

                // サービス起動してからx分経過しているかチェックする
                int serviceStartedWaitMin = GetParamInt("SERVICE_STARTED_WAIT_MIN");
                // The check runs only once the newest start is at least SERVICE_STARTED_WAIT_MIN
                // minutes old. For example, with 10 minutes and a newest start at 10:00, a run at
                // 10:05 returns false and a run at 10:12 returns true.
                if (tsdiff.TotalMinutes < serviceStartedWaitMin)
                {
                    // 起動してから指定した分経過していない場合は処理しない
                    Utils.DBGTrace("# " + serviceStartedWaitMin + " minutes have NOT passed since the service started. recent datetime = " + dtMax.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                    return false;
                }

                // 処理続行
                Utils.DBGTrace("# " + serviceStartedWaitMin + " minutes have passed since the service was started. recent datetime = " + dtMax.ToString("yyyy/MM/dd HH:mm:ss.fff"));
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                return false;
            }

            return true;
        }

        /// <summary>
        /// サービスの動作状態を判定する(スレーブサーバー)
        /// </summary>
        /// <returns></returns>
        private bool IsServiceStartedSlave()
        {
            try
            {
                DateTime dtMax = DateTime.MinValue;
                // Same rule as the master variant, using only the EXT01 and MSM started files.
                DateTime dtEXT01 = GetLocalDttmFromStartedFile(GetParamStr("EXT01_STARTED_FILENAME"));
                DateTime dtMSM = GetLocalDttmFromStartedFile(GetParamStr("MSM_STARTED_FILENAME"));

                // いずれか一つでも取得失敗してたらfalseを返す
                if (dtEXT01 == DateTime.MinValue || dtMSM == DateTime.MinValue)
                {
                    Utils.DBGTrace("# Failed to get any of the started datetime from file.");
                    return false;
                }

                // 最新の日時を特定する
                dtMax = dtEXT01;
                if (dtMSM > dtMax)
                {
                    dtMax = dtMSM;
                }

                if (DateTime.Now < dtMax)
                {
                    // 現在日時を超えていたら、起動扱いとする
                    Utils.DBGTrace("# Service Started(future time). recent datetime = " + dtMax.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                    return true;
                }

                // 最新の日時よりもx分経過しているかを判定する
                TimeSpan tsdiff = DateTime.Now - dtMax;

                // サービス起動してからx分経過しているかチェックする
                int serviceStartedWaitMin = GetParamInt("SERVICE_STARTED_WAIT_MIN");
                if (tsdiff.TotalMinutes < serviceStartedWaitMin)
                {
                    // 起動してから指定した分経過していない場合は処理しない
                    Utils.DBGTrace("# " + serviceStartedWaitMin + " minutes have NOT passed since the service started. recent datetime = " + dtMax.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                    return false;
                }

                // 処理続行
                Utils.DBGTrace("# " + serviceStartedWaitMin + " minutes have passed since the service was started. recent datetime = " + dtMax.ToString("yyyy/MM/dd HH:mm:ss.fff"));
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                return false;
            }

            return true;
        }

        /// <summary>
        /// ローカル日時をStartedファイルから取得する
        /// 取得失敗した場合はDateTime.MinValueを返す
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private DateTime GetLocalDttmFromStartedFile(string fileName)
        {
            Utils.DBGTrace("Called");

            DateTime dtAns = DateTime.MinValue;

            try
            {
                // Started files are always looked up under BASE_FILEPATH, with only the file name
                // taken from the argument.
                string sStartedFile = Path.Combine(GetParamStr("BASE_FILEPATH"), fileName);
                Utils.DBGTrace("Check Started File: " + sStartedFile);

                if (File.Exists(sStartedFile))
                {
                    Utils.DBGTrace("Exists Started File.");

                    try
                    {
                        string[] strArray = File.ReadAllLines(sStartedFile, Encoding.UTF8);
                        if (strArray.Length > 0)
                        {
                            // UTCのDateTimeを解析
                            DateTime dtLocal = GetLocalDateTimeFromUTCStr(strArray[0]);
                            // Only the first line of the file is parsed. An empty or unparsable
                            // file leaves dtAns at MinValue, which callers treat as not started.
                            if (dtLocal == DateTime.MinValue)
                            {
                                Utils.DBGTrace("Could not parse datetime from string.readLines[0]=" + strArray[0], LibLog.LogW.LVL.Ftl);
                            }
                            else
                            {
                                dtAns = dtLocal;
                                Utils.DBGTrace("Parse DateTime = " + dtAns.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                            }
                        }
                        else
                        {
                            Utils.DBGTrace("Started File is empty.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                    }
                }
                else
                {
                    Utils.DBGTrace("Not Found Started File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
            }

            return dtAns;
        }

        /// <summary>
        /// サービスに関わるStartedファイル削除する
        /// </summary>
        private void DeleteStartedFiles()
        {
            // Removes the started files that IsServiceStarted reads, so the next run waits for
            // fresh started files before it probes again.
            if (!_fSlave)
            {
                // マスターサーバーの場合はBM開始ファイルを削除する
                DeleteStartedFilesSub(GetParamStr("BM_STARTED_FILENAME"));
            }

            DeleteStartedFilesSub(GetParamStr("EXT01_STARTED_FILENAME"));
            DeleteStartedFilesSub(GetParamStr("MSM_STARTED_FILENAME"));
        }

        /// <summary>
        /// Startedファイルを削除する
        /// 当メソッドを直接呼び出さない。
        /// </summary>
        /// <returns></returns>
        private bool DeleteStartedFilesSub(string fileName)
        {
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                // A missing file counts as deleted. A file that survives FILEDELETE_RETRY attempts
                // returns false, which DeleteStartedFiles ignores.
                string sStartedFile = Path.Combine(GetParamStr("BASE_FILEPATH"), fileName);
                if (!File.Exists(sStartedFile))
                {
                    // 存在しなければ何も削除しない
                    return true;
                }

                // ファイル削除
                for (int i = 0; i < GetParamInt("FILEDELETE_RETRY"); i++)
                {
                    if (Utils.ForceDeleteFile(sStartedFile))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("FILEDELETE_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// BMプロセス起動時間オーバーチェック
        /// </summary>
        private void CheckBMExecTO()
        {
            Utils.DBGTrace("Called");

            try
            {
                // Start起動中ファイル存在確認
                string sBMStartingFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("BM_STARTING_FILENAME"));
                Utils.DBGTrace("Check BM Starting file: " + sBMStartingFile);

                if (File.Exists(sBMStartingFile))
                {
                    Utils.DBGTrace("Found BM Starting File.");

                    // 起動中ファイル読込
                    try
                    {
                        string[] strArray = File.ReadAllLines(sBMStartingFile, Encoding.UTF8);
                        if (strArray.Length > 0)
                        {
                            // UTCのDateTimeを解析
                            DateTime dtLocal = GetLocalDateTimeFromUTCStr(strArray[0]);
                            if (dtLocal == DateTime.MinValue)
                            {
                                Utils.DBGTrace("Could not parse datetime from string. Contents=" + strArray[0], LibLog.LogW.LVL.Ftl);
                            }
                            else
                            {
                                TimeSpan tsdiff = DateTime.Now - dtLocal;

                                // ファイルがあり、最終更新時間から指定分以上過ぎていれば修復失敗と判定する
                                int startingWaitMinute = GetParamInt("BM_STARTING_WAIT_MIN");
                                // If BM is still marked as starting more than BM_STARTING_WAIT_MIN
                                // minutes after the UTC time on the file's first line, a reset
                                // request is written. The starting file itself is left in place.
                                if (tsdiff.TotalMinutes > startingWaitMinute)
                                {
                                    Utils.DBGTrace("### Detect BM starting timeout!! BM starting time(local)=" + dtLocal.ToString());

                                    // The code is set right before the request is written, so the
                                    // file carries "006".
                                    _pcResetErrCode = ECODE.ERR_BM_TO;
                                    CreatePCResetReqFile();
                                }
                            }
                        }
                        else
                        {
                            Utils.DBGTrace("BM Starting File is empty.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                    }
                }
                else
                {
                    Utils.DBGTrace("Not Found BM Starting File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
            }
        }

        /// <summary>
        /// EXT01プロセス起動時間オーバーチェック
        /// </summary>
        private void CheckEXT01ExecTO()
        {
            Utils.DBGTrace("Called");

            try
            {
                // Start起動中ファイル存在確認
                string sEXT01StartingFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("EXT01_STARTING_FILENAME"));
                Utils.DBGTrace("Check EXT01 Starting file: " + sEXT01StartingFile);

                if (File.Exists(sEXT01StartingFile))
                {
                    Utils.DBGTrace("Found EXT01 Starting File.");

                    // 起動中ファイル読込
                    try
                    {
                        string[] strArray = File.ReadAllLines(sEXT01StartingFile, Encoding.UTF8);
                        if (strArray.Length > 0)
                        {
                            // UTCのDateTimeを解析
                            DateTime dtLocal = GetLocalDateTimeFromUTCStr(strArray[0]);
                            if (dtLocal == DateTime.MinValue)
                            {
                                Utils.DBGTrace("Could not parse datetime from string. Contents=" + strArray[0], LibLog.LogW.LVL.Ftl);
                            }
                            else
                            {
                                TimeSpan tsdiff = DateTime.Now - dtLocal;

                                // ファイルがあり、最終更新時間から指定分以上過ぎていれば修復失敗と判定する
                                int startingWaitMinute = GetParamInt("EXT01_STARTING_WAIT_MIN");
                                // Same rule as the BM check, using EXT01_STARTING_WAIT_MIN. It
                                // runs on both master and slave and writes "007" as the code.
                                if (tsdiff.TotalMinutes > startingWaitMinute)
                                {
                                    Utils.DBGTrace("### Detect EXT01 starting timeout!! EXT01 starting time(local)=" + dtLocal.ToString());

                                    _pcResetErrCode = ECODE.ERR_EXT01_TO;
                                    CreatePCResetReqFile();
                                }
                            }
                        }
                        else
                        {
                            Utils.DBGTrace("EXT01 Starting File is empty.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                    }
                }
                else
                {
                    Utils.DBGTrace("Not Found EXT01 Starting File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
            }
        }

        /// <summary>
        /// BMのサービスが登録されているかどうかを調べてスレーブ判定をする。
        /// trueであればスレーブ
        /// </summary>
        /// <returns></returns>
        private bool IsSlaveConfig()
        {
            // Defaults to slave. It returns master as soon as a service named SERVICE_BM is found
            // in the service list.
            bool returnValue = true;

            string serviceName = GetParamStr("SERVICE_BM");

            try
            {
                // サービス一覧
                ServiceController[] services = ServiceController.GetServices();

                foreach (ServiceController service in services)
                {
                    // 同じサービス名を見つけたらスレーブ判定しない
                    if (service.ServiceName == serviceName)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
                // If the service list cannot be read, the machine is treated as master, which also
                // turns on the BM and IOManager steps.
                return false;
            }

            return returnValue;
        }

        /// <summary>
        /// SRH01が停止しているかチェック
        /// trueであれば動作中
        /// </summary>
        /// <returns></returns>
        private bool CheckSRH01Running()
        {
            // The error stop file's presence alone decides the result; its contents are not read.
            bool ret = true;
            Utils.DBGTrace("Called");

            try
            {
                string sSRH01ErrorFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("SRH01_ERROR_STOP_FILENAME"));
                Utils.DBGTrace("Check SRH01 error stop file: " + sSRH01ErrorFile);

                if (File.Exists(sSRH01ErrorFile))
                {
                    Utils.DBGTrace("Found SRH01 error stop File.");

                    try
                    {
                        // ret is set before the request is written, so false is returned even if
                        // writing the request fails.
                        ret = false;
                        _pcResetErrCode = ECODE.ERR_SHR01_STOP;
                        CreatePCResetReqFile();
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                    }
                }
                else
                {
                    Utils.DBGTrace("Not Found SRH01 error stop File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
            }

            return ret;
        }

        /// <summary>
        /// IOManagerサービスがインストールされているか判定
        /// trueであればインストールされている
        /// falseの場合、IOManagerは起動しない
        /// </summary>
        /// <returns></returns>
        private bool IsIOManagerInstalled()
        {
            bool ret = false;
            string serviceName = GetParamStr("SERVICE_IOMAN");
            try
            {
                // Only the service's existence matters here; its running state is not checked. Any
                // exception while looking it up leaves ret false, which turns off both IOManager
                // checks in Execute.
                ServiceController objSvcCtrl = new ServiceController(serviceName, ".");

                // 未インストールの場合は例外となる
                string installedName = objSvcCtrl.ServiceName;
                ret = true;
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// IOManager起動時間オーバーチェック
        /// trueであれば正常
        /// falseであれば異常を検出
        /// </summary>
        private bool CheckIOManExecTO()
        {
            // Returns false only when an overrun startup has pushed the IOManager error count to
            // its maximum. A missing, empty or unparsable starting file leaves the result true.
            bool ret = true;
            Utils.DBGTrace("Called");

            try
            {
                // Start起動中ファイル存在確認
                string sIOManStartingFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("IOMAN_STARTING_FILENAME"));
                Utils.DBGTrace("Check IOManager Starting file: " + sIOManStartingFile);

                if (File.Exists(sIOManStartingFile))
                {
                    Utils.DBGTrace("Found IOManager Starting File.");

                    // 起動中ファイル読込
                    try
                    {
                        string[] strArray = File.ReadAllLines(sIOManStartingFile, Encoding.UTF8);
                        if (strArray.Length > 0)
                        {
                            // UTCのDateTimeを解析
                            DateTime dtLocal = GetLocalDateTimeFromUTCStr(strArray[0]);
                            if (dtLocal == DateTime.MinValue)
                            {
                                Utils.DBGTrace("Could not parse datetime from string. Contents=" + strArray[0], LibLog.LogW.LVL.Ftl);
                            }
                            else
                            {
                                TimeSpan tsdiff = DateTime.Now - dtLocal;

                                // ファイルがあり、最終更新時間から指定分以上過ぎていれば修復失敗と判定する
                                int startingWaitMinute = GetParamInt("IOMAN_STARTING_WAIT_MIN");
                                // On an overrun, IOManErrProc stops IOManager and counts the
                                // error. Within the limit, the IOManager error count file is
                                // deleted, so only consecutive overruns add up.
                                if (tsdiff.TotalMinutes > startingWaitMinute)
                                {
                                    // IOManと自身を修復する
                                    ret = IOManErrProc();

                                    // ret is false only once the count has reached
                                    // IOMAN_ERROR_COUNT_PCRESET_MAX, and the reset request has
                                    // been written by then.
                                    if (!ret)
                                    {
                                        Utils.DBGTrace("### Detect IOManager starting timeout!! IOManager starting time(local)=" + dtLocal.ToString());
                                    }
                                }
                                else
                                {
                                    // IOMan起動に異常がなければエラーカウントファイルを削除する
                                    IOManErrClear();
                                }
                            }
                        }
                        else
                        {
                            Utils.DBGTrace("IOManager Starting File is empty.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                    }
                }
                else
                {
                    Utils.DBGTrace("Not Found IOManager Starting File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
            }

            return ret;
        }

        /// <summary>
        /// IOManager動作確認
        /// trueであれば正常
        /// falseであれば異常を検出
        /// </summary>
        /// <returns></returns>
        private bool CheckIOManWorking()
        {
            // Checks that IOManager keeps updating its working file. It returns false only when a
            // stale working file has pushed the IOManager error count to its maximum.
            bool ret = true;
            Utils.DBGTrace("Called");

            try
            {
                // IOManをスタートさせたことがあるか確認
                string sIOmanStartedFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("IOMAN_STARTED_FILENAME"));
                Utils.DBGTrace("Check IOManager started file: " + sIOmanStartedFile);
                // No started file means IOManager has not been started, so there is no working
                // file to expect yet. StopIOMan deletes this started file, which makes a stopped
                // IOManager pass this check until it starts again.
                if (!File.Exists(sIOmanStartedFile))
                {
                    // IOManをスタートしたことがない場合は何もしない。
                    Utils.DBGTrace("Not Found IOManager started File.");
                    return ret;
                }
                Utils.DBGTrace("Found IOManager started File.");

                // IOManager動作中ファイル存在確認
                string sIOManWorkingFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("IOMAN_WORKING_FILENAME"));
                Utils.DBGTrace("Check IOManager working file: " + sIOManWorkingFile);

                if (File.Exists(sIOManWorkingFile))
                {
                    Utils.DBGTrace("Found IOManager working File.");

                    // 動作中ファイル読込
                    try
                    {
                        string[] strArray = File.ReadAllLines(sIOManWorkingFile, Encoding.UTF8);
                        if (strArray.Length > 0)
                        {
                            // UTCのDateTimeを解析
                            DateTime dtLocal = GetLocalDateTimeFromUTCStr(strArray[0]);
                            if (dtLocal == DateTime.MinValue)
                            {
                                Utils.DBGTrace("Could not parse datetime from string. Contents=" + strArray[0], LibLog.LogW.LVL.Ftl);
                            }
                            else
                            {
                                TimeSpan tsdiff = DateTime.Now - dtLocal;

                                // ファイルがあり、最終更新時間から指定分以上過ぎていれば修復失敗と判定する
                                int workingTimeoutMinute = GetParamInt("IOMAN_WORKING_TIMEOUT_MIN");
                                // A working time older than IOMAN_WORKING_TIMEOUT_MIN minutes
                                // counts as a hang. For example, with a 5-minute limit, a last
                                // update at 10:00 triggers at 10:06 but not at 10:04.
                                if (tsdiff.TotalMinutes > workingTimeoutMinute)
                                {
                                    // IOManと自身を修復処理
                                    ret = IOManErrProc();

                                    if (!ret)
                                    {
                                        Utils.DBGTrace("### Detect IOManager working timeout!! Last IOManager working time(local)=" + dtLocal.ToString());
                                    }
                                }
                                else
                                {
                                    // エラーカウントファイルをクリアする。
                                    IOManErrClear();
                                }
                            }
                        }
                        else
                        {
                            Utils.DBGTrace("IOManager working File is empty.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                    }
                }
                else
                {
                    Utils.DBGTrace("Not Found IOManager working File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
            }


            return ret;
        }

        /// <summary>
        /// IOManエラー対応処理
        /// IOMan強制停止、エラーカウント、上限に達したら再起動依頼
        /// trueであれば損傷していない
        /// falseであれば損傷を検出し、復元を試みた(無理の可能性もある)
        /// </summary>
        /// <returns></returns>
        private bool IOManErrProc()
        {
            // Stops IOManager, then raises a separate IOManager error count, capped at
            // IOMAN_ERROR_COUNT_PCRESET_MAX. When the cap is reached it writes a reset request
            // with ERR_IOMANAGER_ERROR and returns false.
            bool ret = true;
            Utils.DBGTrace("Called");

            try
            {
                // IOManを強制停止する
                StopIOMan();

                // エラーファイル作成
                int iErrorCount = 0;
                // This file is separate from ERROR_COUNT_FILENAME, so IOManager failures and probe
                // failures escalate independently.
                string sErrorFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("IOMAN_ERROR_COUNT_FILENAME"));

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    try
                    {
                        // 結果ファイル確認
                        Utils.DBGTrace("Check error count file: " + sErrorFile);
                        if (File.Exists(sErrorFile))
                        {
                            iErrorCount = Utils.GetInt(File.ReadAllText(sErrorFile, Encoding.ASCII));
                        }

                        // The count saturates at the maximum, the same way ErrorCountUp does. For
                        // example, with a maximum of 3, a third consecutive overrun writes 3 and
                        // requests a reset.
                        if (iErrorCount < GetParamInt("IOMAN_ERROR_COUNT_PCRESET_MAX"))
                        {
                            // 上限に達していなければ、カウントアップ
                            iErrorCount++;
                        }

                        // ファイル書き込み
                        File.WriteAllText(sErrorFile, iErrorCount.ToString(), Encoding.ASCII);
                        Utils.DBGTrace("Write error file:" + sErrorFile + " error=" + iErrorCount);

                        break;
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }

                // 一定エラーを超えていたら、再起動依頼
                if (iErrorCount >= GetParamInt("IOMAN_ERROR_COUNT_PCRESET_MAX"))
                {
                    // The code is set right before the request, so the file carries "010".
                    _pcResetErrCode = ECODE.ERR_IOMANAGER_ERROR;
                    CreatePCResetReqFile();

                    // IOManエラー日時が設定時間以上続いていた場合はExt01プロセスチェックを中止するためfalseを返す
                    ret = false;
                }

            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// IOManサービスの生存を確認して強制停止する
        /// trueであれば停止できた
        /// falseであれば停止できなかった
        /// </summary>
        /// <returns></returns>
        private bool StopIOMan()
        {
            // Returns true when IOManager is not running. Otherwise it removes the IOManager
            // starting and started files and then stops the service through StopService.
            bool ret = true;

            try
            {
                // The process check comes first, so the starting and started files are deleted
                // only when a running IOManager is about to be stopped.
                if (!IsProcAlive(GetParamStr("PROCESS_IOMAN")))
                {
                    // IOManager動作が認められない場合、停止処理は不要なため成功扱いとする
                    Utils.DBGTrace("IOManager is not working.");
                    return ret;
                }

                // IOManが動作している場合は起動待機ファイルを削除しておく
                DeleteIOManStartFiles();

                // サービスを停止
                if (!StopService(GetParamStr("SERVICE_IOMAN"), GetParamInt("SERVICE_STOP_IOMAN_INTERVAL_SEC"), GetParamStr("PROCESS_IOMAN")))
                {
                    Utils.DBGTrace("Could not stop IOManager Service.");
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// IOManを起動するためのファイルを削除する
        /// </summary>
        private void DeleteIOManStartFiles()
        {
            Utils.DBGTrace("Called");
            // Deleting both files means that after the stop CheckIOManExecTO finds no starting
            // file and CheckIOManWorking finds no started file. Neither check acts again until
            // IOManager writes them anew.
            DeleteFileCommon(Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("IOMAN_STARTING_FILENAME")));
            DeleteFileCommon(Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("IOMAN_STARTED_FILENAME")));
        }

        /// <summary>
        /// IOManのエラー記録ファイル削除
        /// </summary>
        private void IOManErrClear()
        {
            Utils.DBGTrace("Called");
            // Resets the IOManager escalation after a normal startup or working check.
            DeleteFileCommon(Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("IOMAN_ERROR_COUNT_FILENAME")));
        }

        /// <summary>
        /// ファイル削除共通関数
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <returns></returns>
        private bool DeleteFileCommon(string fileFullPath)
        {
            try
            {
                // Shared delete with retry. A missing file or a successful delete returns true. It
                // returns false when every FILEDELETE_RETRY attempt fails or an exception occurs.
                if (!File.Exists(fileFullPath))
                {
                    // 存在しなければ何も削除しない
                    Utils.DBGTrace("File Not Exists:" + fileFullPath);
                    return true;
                }

                // ファイル削除
                for (int i = 0; i < GetParamInt("FILEDELETE_RETRY"); i++)
                {
                    if (Utils.ForceDeleteFile(fileFullPath))
                    {
                        return true;
                    }
                    Interval(GetParamInt("FILEDELETE_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return false;
        }

        /// <summary>
        /// DB修復時間オーバーチェック
        /// </summary>
        private void CheckDBRepairTO()
        {
            // Runs only while the MSM starting file exists, but times the overrun from the DB
            // repair start file's first line, against MSM_STARTING_WAIT_MIN_DB. On an overrun it
            // deletes the repair start file and writes the DB error detect file once.
            Utils.DBGTrace("Called");

            try
            {
                // MSM起動中ファイルのパス
                string sMSMStartingFile = Path.Combine(GetParamStr("BASE_FILEPATH"), GetParamStr("MSM_STARTING_FILENAME"));
                Utils.DBGTrace("Check MSM Starting file: " + sMSMStartingFile);

                // メインのMSM_startingファイルがあるか確認する
                if (File.Exists(sMSMStartingFile))
                {
                    // A missing repair start file skips the check without a log line, even though
                    // the MSM starting file exists.
                    Utils.DBGTrace("Found MSM Starting File.");

                    // DB修復開始ファイルのパス
                    string sDBRepairStartFile = Path.Combine(GetParamStr("DB_REPAIRSTART_FILEPATH"), GetParamStr("DB_REPAIRSTART_FILENAME"));

                    // DB修復開始ファイル読込
                    if (File.Exists(sDBRepairStartFile))
                    {
                        try
                        {
                            string[] strArray = File.ReadAllLines(sDBRepairStartFile, Encoding.UTF8);
                            if (strArray.Length > 0)
                            {
                                Utils.DBGTrace("--- DBRepair Starting File. ---", LibLog.LogW.LVL.Dbg);
                                for (int i = 0; i < strArray.Length; i++)
                                {
                                    Utils.DBGTrace(" [" + i + "]" + strArray[i], LibLog.LogW.LVL.Dbg);
                                }
                                Utils.DBGTrace("---", LibLog.LogW.LVL.Dbg);

                                // UTCのDateTimeを解析
                                DateTime dtLocal = GetLocalDateTimeFromUTCStr(strArray[0]);
                                if (dtLocal == DateTime.MinValue)
                                {
                                    Utils.DBGTrace("Could not parse datetime from string.", LibLog.LogW.LVL.Ftl);
                                }
                                else
                                {
                                    TimeSpan tsdiff = DateTime.Now - dtLocal;

                                    // ファイルがあり、最終更新時間から指定分以上過ぎていれば修復失敗と判定する
                                    int repairWaitMinute = GetParamInt("MSM_STARTING_WAIT_MIN_DB");
                                    // Strictly greater, as in the MDDB check. Deleting the repair
                                    // start file first means the next run finds no start time and
                                    // does not detect the same overrun again.
                                    if (tsdiff.TotalMinutes > repairWaitMinute)
                                    {
                                        // DB修復開始ファイル削除
                                        DeleteDBRepairStart();

                                        Utils.DBGTrace("### Detect DB repair timeout!! DBRepair starting time(local)=" + dtLocal.ToString());

                                        // Written only if no DB error detect file exists yet, so
                                        // the first detection time is kept.
                                        WriteDBErrDetect();
                                    }
                                }
                            }
                            else
                            {
                                Utils.DBGTrace("DBRepair Starting File is empty.");
                            }
                        }
                        catch (Exception ex)
                        {
                            Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
                        }
                    }
                }
                else
                {
                    Utils.DBGTrace("Not Found MSM Starting File.");
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString(), LibLog.LogW.LVL.Ftl);
            }
        }

        /// <summary>
        /// DB修復開始通知ファイルを削除
        /// </summary>
        /// <returns></returns>
        private bool DeleteDBRepairStart()
        {
            // Removes the DB repair start notice with the FILEDELETE retry settings. A missing
            // file counts as success.
            bool ret = false;
            Utils.DBGTrace("Called");

            try
            {
                // DB修復開始ファイルのパス
                string sDBRepairStartFile = Path.Combine(GetParamStr("DB_REPAIRSTART_FILEPATH"), GetParamStr("DB_REPAIRSTART_FILENAME"));
                if (!File.Exists(sDBRepairStartFile))
                {
                    // 存在しなければ何も削除しない
                    return true;
                }

                // ファイル削除
                for (int i = 0; i < GetParamInt("FILEDELETE_RETRY"); i++)
                {
                    if (Utils.ForceDeleteFile(sDBRepairStartFile))
                    {
                        ret = true;
                        break;
                    }
                    Interval(GetParamInt("FILEDELETE_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }

            return ret;
        }

        /// <summary>
        /// ERRDetect作成
        /// </summary>
        /// <returns></returns>
        private void WriteDBErrDetect()
        {
            Utils.DBGTrace("Called");

            try
            {
                // ファイルパスの作成
                string sErrDetectPath = Path.Combine(GetParamStr("DB_ERRDETECT_FILEPATH"), GetParamStr("DB_ERRDETECT_FILENAME"));

                // An existing detect file is left unchanged, matching WriteMDDBErrDetect. The
                // content is the UTC detection time followed by a fixed message line.
                if (File.Exists(sErrDetectPath))
                {
                    // 存在していれば、何もしない
                    Utils.DBGTrace("Already file exists:" + sErrDetectPath);
                    return;
                }

                for (int i = 0; i < GetParamInt("ERRCOUNT_RETRY"); i++)
                {
                    try
                    {
                        // ファイル書き込み
                        string sData = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        sData += "\r\n" + "DB Repair wait timeout.";
                        File.WriteAllText(sErrDetectPath, sData, Encoding.UTF8);
                        Utils.DBGTrace("File:" + sErrDetectPath, LibLog.LogW.LVL.Wrn);
                        break;
                    }
                    catch (Exception ex)
                    {
                        Utils.DBGTrace("Exception:" + ex.ToString());
                    }
                    Interval(GetParamInt("ERRCOUNT_INTERVAL"));
                }
            }
            catch (Exception ex)
            {
                Utils.DBGTrace("Exception:" + ex.ToString());
            }
        }

    }
}
