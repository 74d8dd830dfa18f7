/*
 * Runs the I/O manager's control loop: a main thread drains a shared queue of control items and
 * turns camera alarms into digital-output writes on Modbus TCP clients. A timer polls the database
 * broker and queues a DBUPDATE or CHECK_WORKING item, so database reloads and child-thread
 * restarts happen on the main thread and never in the timer callback. The tables and the camera
 * dictionary read from the database are caches used when an alarm arrives. The call order is
 * Start, which starts the main thread and then the timer, then Stop, which stops the timer, the
 * child threads and the main thread, in that order, and only then Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;

namespace ASF950IOManager
{
    public class MainProc : IDisposable
    {
        #region Const
        /// <summary>
        /// Fallback poll period in milliseconds, used when the configured value can't be read or
        /// lies outside 10000 to 600000.
        /// </summary>
        private const int DBUPDATE_INTERVAL_DEFAULT = 60000;
        #endregion

        #region Thread-global Variable
        /// <summary>
        /// Static, so every instance shares it; ThreadRun sets it true before signalling that it
        /// has initialised and sets it false when its loop ends, and the timer and the working-file
        /// check read it.
        /// </summary>
        private static bool _fStarted = false;
        /// <summary>
        /// Static, so items queued before a Start or left after a Stop stay in it until they are
        /// dequeued; Term drains it at the end of Stop.
        /// </summary>
        private static ConcurrentQueue<CtrlQueItem> _mainQueue =
            new ConcurrentQueue<CtrlQueItem>();
        #endregion

        #region Member Variable
        private DataTable _dtTerminalInfo;
        private DataTable _dtIOUnitInfo;
        /// <summary>
        /// Maps each camera GUID to its camera_info_id so that an alarm's GUID can be turned into
        /// the key used to filter _dtIOAction.
        /// </summary>
        private Dictionary<string, long> _dicCamGuidToCamId = new Dictionary<string, long>();
        private DataTable _dtIOAction;
        private TcpListener _serverSock;
        private AlarmRecvServerListener _serverListener;
        private ThreadSyncEvents _syncEventsListener;
        private Thread _serverListenerThread;
        private ThreadSyncEvents _syncEventsMainProc;
        private Thread _mainProcThread;
        private System.Timers.Timer _dbUpdateTimer;
        /// <summary>
        /// Always replaced by ReadSettings in the constructor, so this initial value is never used
        /// as a poll period.
        /// </summary>
        private int _dbUpdateInterval = 30000;
        private bool disposedValue;
        #endregion

        #region Initialize or Terminate
        public MainProc()
        {
            _fStarted = false;

            // 設定情報読み込み
            ReadSettings();
            // DB定期確認用のタイマー設定
            _dbUpdateTimer = new System.Timers.Timer();
            // A short first interval makes the first database check run about 100 ms after Start;
            // the elapsed handler then switches to _dbUpdateInterval.
            _dbUpdateTimer.Interval = 100;
            _dbUpdateTimer.Elapsed += _dbUpdateTimer_Elapsed;
        }
        #endregion

        #region Private Method for Setting etc.
        /// <summary>
        /// 設定読み込み
        /// </summary>
        private void ReadSettings()
        {
            // Any failure reading the setting falls back to the default rather than stopping
            // construction.
            try
            {
                _dbUpdateInterval = Properties.Settings.Default.DBUpdateIntervalMSec;
                // Accepted range is 10 s to 10 min inclusive: 5000 or 700000 becomes 60000, while
                // 10000 and 600000 are kept.
                if (_dbUpdateInterval < 10000 || _dbUpdateInterval > (10 * 60 * 1000))
                {
                    _dbUpdateInterval = DBUPDATE_INTERVAL_DEFAULT;
                }
            }
            catch { _dbUpdateInterval = DBUPDATE_INTERVAL_DEFAULT; }
            LogUtil.Debug(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                Properties.Resources.LOG_SETTINGS_001 + $"DBUpdateInterval={_dbUpdateInterval}");
        }

        /// <summary>
        /// DB定期確認タイマーのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dbUpdateTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Ticks that arrive while the main thread isn't running are ignored, and the timer
            // keeps running.
            if (_fStarted)
            {
                // Stopping the timer while CheckDBUpdate runs keeps a slow database query from
                // overlapping the next tick; Start re-arms it with the new interval.
                _dbUpdateTimer.Stop();
                // Switches the timer from its 100 ms startup interval to the configured period on
                // the first tick that arrives after the main thread has started.
                _dbUpdateTimer.Interval = _dbUpdateInterval;
                CheckDBUpdate();
                _dbUpdateTimer.Start();
            }
        }
        #endregion

        #region Public Method (Start/Stop)
        /// <summary>
        /// 親スレッド開始
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            // A failure starting the main thread returns false before the timer starts, so no
            // database poll is ever queued.
            try
            {
                // メインスレッドで生成した本クラスのインスタンスを
                // グローバルに施錠して子スレッドから参照可能なようにする
                Common.MainProcInstance = this;
                // メインスレッド開始
                if (!StartMainThread())
                {
                    return false;
                }
                // DB定期確認タイマー開始
                _dbUpdateTimer.Start();

            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// 親スレッド停止
        /// </summary>
        public void Stop()
        {
            // 停止指示前にDB定期確認タイマー停止
            _dbUpdateTimer.Stop();

            // 全子スレッドの停止指示
            StopAllChildThread();

            // メインスレッド停止
            StopMainThread();

            // 終了処理
            Term();

            // メインスレッドで生成した本クラスの参照をグローバルから除去
            Common.MainProcInstance = null;
        }

        /// <summary>
        /// 各種終了処理
        /// </summary>
        private void Term()
        {
            // Runs after the main thread has been joined, so nothing else is dequeuing; leftover
            // items are discarded without being processed.
            if (_mainQueue != null)
            {
                while (_mainQueue.Count > 0)
                {
                    Dequeue();
                }
            }
        }
        #endregion

        #region Private Method for Access PG
        /// <summary>
        /// DBから基本情報を読み込んで各種キャッシュする
        /// </summary>
        /// <returns></returns>
        private bool InitialPGRead()
        {
            // All four reads run even when an earlier one fails, so every table is refreshed as
            // far as possible and the result is false if any one failed.
            bool flagRet = true;

            //--------------------------
            // 端末情報取得
            //--------------------------
            if (!PG_ReadTerminalForIOMgr())
            {
                flagRet = false;
            }

            //--------------------------
            // IO Unit情報取得
            //--------------------------
            if (!PG_ReadIOUnit())
            {
                flagRet = false;
            }

            //--------------------------
            // カメラ情報取得
            //--------------------------
            if (!PG_ReadCamTable())
            {
                flagRet = false;
            }

            //--------------------------
            // IO ACtion情報取得
            //--------------------------
            if (!PG_ReadIOAction())
            {
                flagRet = false;
            }

            return flagRet;
        }

        /// <summary>
        /// 端末情報読み込み
        /// </summary>
        /// <returns></returns>
        private bool PG_ReadTerminalForIOMgr()
        {
            // An empty result counts as failure as well as a failed query; the same rule holds for
            // the IO unit and IO action reads.
            bool fgRet = DBABroker.GetTerminalInfoForIOMgr(ref _dtTerminalInfo);
            if (fgRet && _dtTerminalInfo.Rows.Count <= 0)
            {
                fgRet = false;
            }

            if (!fgRet)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.LOG_MAINPROC_001);
            }

            return fgRet;
        }

        /// <summary>
        /// IO Unit情報読み込み
        /// </summary>
        /// <returns></returns>
        private bool PG_ReadIOUnit()
        {
            bool fgRet = DBABroker.GetIOUnitInfo(ref _dtIOUnitInfo);
            if (fgRet && _dtIOUnitInfo.Rows.Count <= 0)
            {
                fgRet = false;
            }

            if (!fgRet)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.LOG_MAINPROC_002);
            }

            return fgRet;
        }

        /// <summary>
        /// カメラ情報読み込み
        /// camera_guid情報をkeyにしてcamera_info_idを取得できるようにキャッシュ化する
        /// </summary>
        /// <returns></returns>
        private bool PG_ReadCamTable()
        {
            // The dictionary is emptied before the query, so on failure it stays empty and no
            // alarm can find a camera until a later read succeeds.
            _dicCamGuidToCamId.Clear();
            DataTable dtCam = null;
            bool fgRet = DBABroker.GetCamInfo(ref dtCam);
            if (fgRet && dtCam.Rows.Count <= 0)
            {
                fgRet = false;
            }

            if (!fgRet)
            {
                // キャッシュ化出来なかったとしても処理は継続する
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.LOG_MAINPROC_013);
                // Only the cache is left empty; the caller decides whether to go on.
                return fgRet;
            }

            //--------------------------
            // キャッシュ化
            //--------------------------
            foreach (var row in dtCam.AsEnumerable())
            {
                long camid;
                // A null camera_info_id is stored as 0.
                camid = row.Field<long?>("camera_info_id") ?? 0;
                string camguid = row.Field<string>("guid");
                // On duplicate GUIDs the first row read wins and later rows are ignored.
                if (!_dicCamGuidToCamId.ContainsKey(camguid))
                {
                    _dicCamGuidToCamId.Add(camguid, camid);
                }
            }

            return fgRet;
        }

        /// <summary>
        /// IO Action情報読み込み
        /// </summary>
        /// <returns></returns>
        private bool PG_ReadIOAction()
        {
            // Both branches return fgRet; the failure branch only adds the log line.
            bool fgRet = DBABroker.GetIOAction(ref _dtIOAction);
            if (fgRet && _dtIOAction.Rows.Count <= 0)
            {
                fgRet = false;
            }

            if (!fgRet)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.LOG_MAINPROC_014);
                return fgRet;
            }

            return fgRet;
        }
        #endregion

        #region Private Method (for Start/Stop Child Thread/Listener)
        /// <summary>
        /// メインスレッドから生成したスレッドを施錠して開始
        /// </summary>
        /// <returns></returns>
        private bool StartAllChildThread()
        {
            // Modbus clients are started before the alarm listener, so when an alarm arrives the
            // IO units it maps to already have running clients.
            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                Properties.Resources.LOG_MAINPROC_016);
            //---------------------------------
            // ModbusTCPClient開始
            //---------------------------------
            if (!StartModbusClientThread())
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.LOG_MAINPROC_011);
                return false;
            }

            //---------------------------------
            // アラームサーバ開始
            //---------------------------------
            if (!StartAlarmListener())
            {
                // Reached only when every Modbus client started; a listener failure leaves those
                // clients running and registered.
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.LOG_MAINPROC_003);
                return false;
            }

            return true;
        }

        /// <summary>
        /// メインスレッドから生成したスレッドを停止
        /// </summary>
        private void StopAllChildThread()
        {
            // The listener is stopped first so no new alarms arrive while the Modbus clients that
            // would act on them are shut down.
            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                Properties.Resources.LOG_MAINPROC_017);
            //---------------------------------
            // アラームサーバ停止
            //---------------------------------
            StopAlarmListener();

            //---------------------------------
            // ModbusTCPClient停止
            //---------------------------------
            StopModbusClientThread();

            //---------------------------------
            // 読み込みテーブル開放
            //---------------------------------
            ClearDataTable(ref _dtTerminalInfo);
            // After these calls the three tables are null, so until the next InitialPGRead any
            // code reading them sees null; the camera dictionary is not cleared here.
            ClearDataTable(ref _dtIOUnitInfo);
            ClearDataTable(ref _dtIOAction);
        }

        /// <summary>
        /// DataTableインスタンス開放
        /// </summary>
        /// <param name="dtTable"></param>
        private void ClearDataTable(ref DataTable dtTable)
        {
            // Clears and disposes the table and nulls the caller's field through ref, so a second
            // call on the same field does nothing.
            if (dtTable != null)
            {
                dtTable.Clear();
                dtTable.Dispose();
                dtTable = null;
            }
        }
        #endregion

        #region Private Method (for MainProc Start/Stop)
        /// <summary>
        /// 親スレッド開始
        /// </summary>
        /// <returns></returns>
        private bool StartMainThread()
        {
            // A new event set and thread are made on every start; StopMainThread nulls both fields
            // after the join.
            _syncEventsMainProc = new ThreadSyncEvents();
            _mainProcThread = new Thread(ThreadRun);
            _mainProcThread.Start();

            // Waits at most 3 s for ThreadRun to signal; success is judged by _fStarted and not by
            // whether the wait timed out, so a signal that comes late is still accepted if the
            // flag is set by then.
            _syncEventsMainProc.InitializedThreadEvent.WaitOne(3000);
            if (!_fStarted)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.LOG_MAINPROC_007);
                StopMainThread();
                return false;
            }

            // The starting, started and working files are written only after the main thread is
            // confirmed running.
            Common.WriteStartingFile(false);
            Common.WriteStartedFile(true);
            Common.WriteWorkingFile(true);

            return true;
        }

        /// <summary>
        /// 親スレッド停止
        /// </summary>
        private void StopMainThread()
        {
            // The exit event is set and the thread joined with no timeout, so Stop blocks until
            // ThreadRun finishes the item it is working on.
            try
            {
                if (_mainProcThread != null)
                {
                    if (_syncEventsMainProc != null)
                    {
                        _syncEventsMainProc.ExitThreadEvent.Set();
                    }
                    _mainProcThread.Join();
                    _mainProcThread = null;
                    // The field is set to null after Join, as the stopping thread still uses it;
                    // later Enqueue calls only queue the item.
                    _syncEventsMainProc = null;
                }
            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
            }
        }
        #endregion

        #region Private Method (for AlarmListener Start/Stop)
        /// <summary>
        /// Face Alarm受信スレッドの起動
        /// </summary>
        private bool StartAlarmListener()
        {
            // A listener that already exists is stopped first, so starting again replaces it and
            // never leaves two listener threads.
            try
            {
                if (_serverSock != null)
                {
                    StopAlarmListener();
                }

                // 端末情報取得
                if (_dtTerminalInfo == null)
                {
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.LOG_MAINPROC_004);
                    return false;
                }
                // Only the first terminal row is used; other rows never affect which address is
                // listened on.
                DataRow row = _dtTerminalInfo.AsEnumerable().FirstOrDefault();
                if (row == null)
                {
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.LOG_MAINPROC_004);
                    return false;
                }

                string host = row.Field<string>("Host");
                // Port is read as a string and converted by Util.GetInt with 0 as the fallback, so
                // a missing value is rejected by the port <= 0 check that follows.
                int port = Util.GetInt(row.Field<string>("Port"), 0);
                if (string.IsNullOrWhiteSpace(host) || port <= 0)
                {
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.LOG_MAINPROC_005);
                    return false;
                }
                IPAddress hostAddress = null;
                // Host must be a literal IPv4 or IPv6 address; a host name fails TryParse and the
                // listener is not started. The listener binds to this parsed address.
                if (!IPAddress.TryParse(host, out hostAddress))
                {
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.LOG_MAINPROC_005);
                    return false;
                }
                try
                {
                    // IPv4/v6, 指定ポートで全アドレスからの接続を受けるように待受け開始
                    _serverSock = new TcpListener(hostAddress, port);
                }
                catch (Exception e)
                {
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
                    return false;
                }

                // The TcpListener is handed to AlarmRecvServerListener and run on a new thread;
                // StopAlarmListener stops it and joins that thread.
                _syncEventsListener = new ThreadSyncEvents();
                _serverListener = new AlarmRecvServerListener(_serverSock, _syncEventsListener);
                _serverListenerThread = new Thread(_serverListener.ThreadRun);
                _serverListenerThread.Start();

                // Waits up to 3 s for the listener thread to signal; success is then judged by
                // IsListen, so a timeout and a failed bind both lead to the cleanup below.
                _syncEventsListener.InitializedThreadEvent.WaitOne(3000);

                if (!_serverListener.IsListen)
                {
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.LOG_MAINPROC_006);
                    StopAlarmListener();
                    return false;
                }

            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Face Alarm受信スレッドの停止
        /// </summary>
        private void StopAlarmListener()
        {
            // Everything is torn down only while a listener thread exists; Dispose releases a
            // listener whose thread was never created.
            try
            {
                if (_serverListenerThread != null)
                {
                    if (_syncEventsListener != null)
                    {
                        // The exit event is signalled and the field nulled before the socket is
                        // stopped and the thread joined.
                        _syncEventsListener.ExitThreadEvent.Set();
                        _syncEventsListener = null;
                    }
                    if (_serverSock != null)
                    {
                        // TcpListener.Stop closes the listening socket; doing it before Join lets
                        // a thread blocked in an accept call on that socket get out.
                        _serverSock.Stop();
                        _serverSock = null;
                    }
                    // Join has no timeout, so this call blocks until the listener thread returns.
                    _serverListenerThread.Join();
                    _serverListenerThread = null;
                    _serverListener.Dispose();
                    _serverListener = null;
                }
            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
            }
        }
        #endregion

        #region Private Method (for Start/Stop ModbusClient)
        /// <summary>
        /// ModbusTCPClientスレッドの起動
        /// </summary>
        private bool StartModbusClientThread()
        {
            // The shared client dictionary is emptied before the loop, so it only ever holds
            // clients started by this pass.
            bool flagRet = true;

            // ModbusTCPClient格納用Dicctionaryをクリア
            ModbusClientDic.dicBaseClass.Clear();

            try
            {
                // Clients are started one at a time in row order, each waiting for its own start
                // signal, so n units can take up to about n seconds.
                foreach (DataRow row in _dtIOUnitInfo.AsEnumerable())
                {
                    // 各テーブルの値を変数に退避
                    long iodid = row.Field<long?>("iounit_info_id") ?? 0;

                    // A null iounit_info_id becomes 0 and still passes this test; only negative
                    // ids are skipped.
                    if (iodid >= 0)
                    {
                        string ipAddress = row.Field<string>("ip_address");
                        string port = row.Field<string>("port");
                        string name = row.Field<string>("model_name");

                        // 入力に問題ない場合、ModbusTCPClientクラスのインスタンス作成
                        if (string.IsNullOrWhiteSpace(ipAddress) || string.IsNullOrWhiteSpace(port))
                        {
                            // Stopping at the first row with no address or port leaves the clients
                            // already started in the dictionary and running; with three rows whose
                            // second has no port, the first client stays registered and the result
                            // is false.
                            flagRet = false;
                            break; // ディクショナリの作成が出来なかったので抜けて次のインスタンスを作成することなく終了
                        }

                        // ThreadClassで使用する情報の作成
                        ModbusCThreadBase mtcb = new ModbusCThreadBase();
                        mtcb.syncEvents = new ThreadSyncEvents();
                        mtcb.threadClass = new
                            ModbusClient(mtcb.syncEvents, iodid, ipAddress, port, name);
                        mtcb.threadInstance = new Thread(new ThreadStart(mtcb.threadClass.ThreadRun));
                        mtcb.threadInstance.Start();

                        // Each client gets up to 1 s to report that it is running. A client that
                        // is not running at that point is told to exit and joined, not added, and
                        // the loop stops.
                        mtcb.syncEvents.InitializedThreadEvent.WaitOne(1000);
                        if (mtcb.threadClass.IsRunning)
                        {
                            ModbusClientDic.dicBaseClass.Add(iodid, mtcb);
                        }
                        else
                        {
                            // The thread is signalled and joined before the loop stops, so a
                            // client that failed to start leaves no running thread behind.
                            mtcb.syncEvents.ExitThreadEvent.Set();
                            mtcb.threadInstance.Join();
                            flagRet = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // ThreadClassで使用する情報の作成や起動で問題が発生した場合のみここを通る
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
                flagRet = false;
            }
            // False when any client couldn't be created or started; StartAllChildThread then skips
            // the alarm listener.
            return flagRet;
        }

        /// <summary>
        /// ModbusTCPClientスレッドの停止
        /// </summary>
        private void StopModbusClientThread()
        {
            // 全，ThreadClasをイベントで終了するようにシグナル
            foreach (KeyValuePair<long, ModbusCThreadBase> kvp in ModbusClientDic.dicBaseClass)
            {
                // Exit is signalled for every client first, so all of them shut down at the same
                // time before any Join.
                try
                {
                    ModbusCThreadBase mtcb = kvp.Value;
                    if (mtcb != null)
                    {
                        if (mtcb.syncEvents != null)
                        {
                            mtcb.syncEvents.ExitThreadEvent.Set();
                        }
                    }
                }
                catch { }
            }
            // シグナルしたものが終わるまで待って解放
            foreach (KeyValuePair<long, ModbusCThreadBase> kvp in ModbusClientDic.dicBaseClass)
            {
                // Each entry is then signalled again, joined and disposed; a failure on one entry
                // is logged and the loop goes on to the next.
                try
                {
                    ModbusCThreadBase mtcb = kvp.Value;
                    if (mtcb != null)
                    {
                        if (mtcb.syncEvents != null)
                        {
                            // Join has no timeout, so this loop blocks until each client thread
                            // has returned.
                            mtcb.syncEvents.ExitThreadEvent.Set();
                            mtcb.threadInstance.Join();
                            mtcb.threadInstance = null;
                            mtcb.threadClass.Dispose();
                            mtcb.threadClass = null;
                        }
                    }
                }
                catch (Exception e)
                {
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
                }
            }
            // Dictionaryの情報を削除
            ModbusClientDic.dicBaseClass.Clear();
        }
        #endregion

        #region Thread Run for MainProc
        /// <summary>
        /// 親スレッド実行関数
        /// </summary>
        public void ThreadRun()
        {
            // One queue item is processed per wake-up, with an exit check between items, so Stop
            // is answered after at most the item in progress.
            bool fgExit = false;

            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                Properties.Resources.LOG_MAINPROC_009);
            try
            {
                // Set before the initialised event, so StartMainThread reads true once its wait
                // ends.
                _fStarted = true;

                // WaitOne(0, true) only tests the event without blocking; the event is set just
                // when it isn't set already.
                if (!_syncEventsMainProc.InitializedThreadEvent.WaitOne(0, true))
                {
                    _syncEventsMainProc.InitializedThreadEvent.Set();
                }

                WaitHandle[] waitHandle = new WaitHandle[2];
                // The handle at index 0 of this array, taken from EventArray[1], is the one
                // treated as the exit signal, and index 1 wakes the loop to process; WaitAny
                // reports the lowest index that is signalled, so exit wins when both are.
                waitHandle[0] = _syncEventsMainProc.EventArray[1];
                waitHandle[1] = _syncEventsMainProc.EventArray[0];

                while (!fgExit)
                {
                    // Blocks with no timeout until one of the two events is signalled.
                    if (WaitHandle.WaitAny(waitHandle) == 0)
                    {
                        fgExit = true;
                        break;
                    }

                    //---------------------------
                    // キュー処理
                    //---------------------------
                    CtrlQueItem qitem = Dequeue();
                    if (qitem != null)
                    {
                        ProcessQueue(qitem);
                    }

                    // A non-blocking check so that a Stop issued while an item was processed ends
                    // the loop before the next item is taken.
                    if (_syncEventsMainProc.ExitThreadEvent.WaitOne(0, true))
                    {
                        fgExit = true;
                        break;
                    }

                    // Setting the new-item event again makes the next WaitAny return at once, so
                    // items queued during one wake-up are not left waiting for another Enqueue.
                    if (_mainQueue != null && !_mainQueue.IsEmpty)
                    {
                        // キューが残っていたらシグナルで再度処理させる
                        _syncEventsMainProc.NewItemEvent.Set();
                    }
                }

            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
            }
            // Cleared however the loop ends, including after an exception, so timer ticks are
            // ignored from here on.
            _fStarted = false;
            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                Properties.Resources.LOG_MAINPROC_010);
        }

        /// <summary>
        /// 更新有無取得
        /// </summary>
        private void CheckDBUpdate()
        {
            try
            {
                // Runs on the timer thread, so it only queues work; the reload itself happens in
                // ProcessDBUpdate on the main thread.
                if (DBABroker.IsUpdated())
                {
                    LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.LOG_MAINPROC_015);
                    var ctrlQItem = new CtrlQueItem(CtrlQueItem.CONT_CODE.DBUPDATE);
                    EnqueueNotContains(ctrlQItem);
                }

                // A working check is queued on every tick, whether or not the database changed.
                var qitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.CHECK_WORKING);
                EnqueueNotContains(qitem);
            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
            }
        }

        /// <summary>
        /// 制御の実行
        /// </summary>
        /// <param name="qitem"></param>
        private void ProcessQueue(CtrlQueItem qitem)
        {
            // Codes other than the three handled here are dequeued and dropped.
            if (qitem.ContCode == CtrlQueItem.CONT_CODE.RECV_FACEALARM)
            {
                ProcessFaceAlarm(qitem);
            }
            else if (qitem.ContCode == CtrlQueItem.CONT_CODE.DBUPDATE)
            {
                ProcessDBUpdate();
            }
            else if (qitem.ContCode == CtrlQueItem.CONT_CODE.CHECK_WORKING)
            {
                ProcessCheckWorking();
            }
        }

        /// <summary>
        /// 顔認証のアラームを受信した時の処理
        /// </summary>
        /// <param name="qitem"></param>
        private void ProcessFaceAlarm(CtrlQueItem qitem)
        {
            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                Properties.Resources.LOG_MAINPROC_012 + qitem.StrParam1);
            // guidからidへの変換用
            string[] strKeyValues = qitem.StrParam1.Split(
                new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            // The parameter is split on spaces with empty tokens removed, and the GUID value is
            // read from those tokens by Util.GetValueByKey.
            string camguid = Util.GetValueByKey("GUID", ref strKeyValues);
            long camid = 0;
            // An alarm with no GUID, or one not in the cache, triggers no action.
            if (!string.IsNullOrWhiteSpace(camguid) && _dicCamGuidToCamId.ContainsKey(camguid))
            {
                // 該当のカメラアラーム
                camid = _dicCamGuidToCamId[camguid];
                ExecuteIOAction(camid);
            }
        }

        /// <summary>
        /// 実際にデバイスに対する制御を行う
        /// </summary>
        /// <param name="camid"></param>
        private void ExecuteIOAction(long camid)
        {
            try
            {
                // A row whose camera_info_id is null never equals camid, so it never matches.
                var actionRows =
                    from row in _dtIOAction.AsEnumerable()
                    where row.Field<long?>("camera_info_id") == camid
                    select row;

                foreach (var row in actionRows)
                {
                    long iounitid = row.Field<long?>("iounit_info_id") ?? 0;
                    // The bit position comes from a smallint column and dwell_time from an int
                    // column; nulls become 0.
                    int bitpos = row.Field<short?>("bitpos") ?? 0;
                    int dwelltime = row.Field<int?>("dwell_time") ?? 0;
                    // 該当の制御に対するキューの発行
                    if (ModbusClientDic.dicBaseClass.ContainsKey(iounitid))
                    {
                        // Actions for an IO unit with no running client are skipped; each match
                        // enqueues one DIO_WRITE with value 1 and the row's dwell time on that
                        // client's own queue.
                        var client = ModbusClientDic.dicBaseClass[iounitid].threadClass;
                        var qitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.DIO_WRITE,
                            bitpos, 1, dwelltime);
                        client.Enqueue(qitem);
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
            }
        }

        /// <summary>
        /// DB更新確認の結果を受けての処理
        /// </summary>
        private void ProcessDBUpdate()
        {
            // A change to terminals or IO units needs a full restart, because the listener address
            // and the Modbus clients come from those tables.
            if (DBABroker.UpdateTerminal || DBABroker.UpdateIOUnit)
            {
                DBABroker.ClearUpdated();

                // 各種子供スレッドの停止
                StopAllChildThread();

                // 最使用設定情報の読み込み
                if (!InitialPGRead())
                {
                    // After this early return the child threads are already stopped and stay
                    // stopped until a later DBUPDATE restarts them.
                    DBABroker.InitUpdateDttm();
                    return;
                }
                // 各種子供スレッドの起動
                if (!StartAllChildThread())
                {
                    DBABroker.InitUpdateDttm();
                    return;
                }
                LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.LOG_MAINPROC_018);
            }
            else
            {
                // When only cameras or IO actions changed, the listener and clients keep running
                // and only those two caches are re-read.
                DBABroker.ClearUpdated();

                // カメラ情報テーブルを再Read
                if (!PG_ReadCamTable())
                {
                    // Failure here does not stop the IO action re-read below.
                    DBABroker.InitUpdateDttmCam();
                }
                else
                {
                    LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.LOG_MAINPROC_019);
                }

                // IOActionテーブルを再Read
                if (!PG_ReadIOAction())
                {
                    // Both branches end the method; the return only skips the success log.
                    DBABroker.InitUpdateDttmIOAction();
                    return;
                }
                else
                {
                    LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                        Properties.Resources.LOG_MAINPROC_020);
                }
            }
        }

        /// <summary>
        /// 動作状態の確認とワーキングファイルの書き込み
        /// </summary>
        private void ProcessCheckWorking()
        {
            try
            {
                // Nothing is written while the database broker reports an error, and nothing is
                // written unless the main thread is running.
                if (!DBABroker.HasDBAError)
                {
                    if (_dtTerminalInfo != null)
                    {
                        if (_dtTerminalInfo.Rows.Count <= 0)
                        {
                            if (_fStarted)
                            {
                                Common.WriteWorkingFile(true);
                            }
                        }
                        else if (_serverListener != null)
                        {
                            // With terminal rows loaded and a listener object present, the file is
                            // written only while that listener is listening; with no listener
                            // object, _fStarted alone decides.
                            if (_serverListener.IsListen && _fStarted)
                            {
                                Common.WriteWorkingFile(true);
                            }
                        }
                        else if (_fStarted)
                        {
                            Common.WriteWorkingFile(true);
                        }
                    }
                    else if (_fStarted)
                    {
                        Common.WriteWorkingFile(true);
                    }
                }
            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
            }
        }
        #endregion

        #region Public Method (for Queue)
        /// <summary>
        /// Queueを挿入
        /// </summary>
        /// <param name="qitem"></param>
        public void Enqueue(CtrlQueItem qitem)
        {
            // Static and set at class load, so this branch does not run in the shown code.
            if (_mainQueue == null)
            {
                return;
            }

            _mainQueue.Enqueue(qitem);
            // The field is copied to a local because StopMainThread can null it at any moment;
            // checking and using the same reference avoids a null dereference.
            var syncEvents = _syncEventsMainProc;
            if (syncEvents != null)
            {
                syncEvents.NewItemEvent.Set();
            }
        }

        /// <summary>
        /// Queueを取出し
        /// </summary>
        /// <returns></returns>
        public CtrlQueItem Dequeue()
        {
            CtrlQueItem ctrlQitem = null;

            if (_mainQueue == null)
            {
                return ctrlQitem;
            }

            // TryDequeue leaves null in ctrlQitem when the queue is empty.
            _mainQueue.TryDequeue(out ctrlQitem);
            return ctrlQitem;
        }

        /// <summary>
        /// Queueの有無を確認
        /// </summary>
        /// <returns></returns>
        public bool IsQueueEmpty()
        {
            // A null queue is reported as empty, matching Dequeue returning null.
            if (_mainQueue == null)
            {
                return true;
            }
            return _mainQueue.IsEmpty;
        }

        /// <summary>
        /// Queueをピーク
        /// </summary>
        /// <param name="qitem"></param>
        /// <returns></returns>
        public bool QueueTryPeek(out CtrlQueItem qitem)
        {
            if (_mainQueue == null)
            {
                qitem = null;
                return false;
            }
            // Peek leaves the item in the queue.
            return _mainQueue.TryPeek(out qitem);
        }

        /// <summary>
        /// Queueに挿入(同じCONT_CODEのキューがなければ)
        /// </summary>
        /// <param name="ctrlQitem"></param>
        /// <returns></returns>
        public bool EnqueueNotContains(CtrlQueItem ctrlQitem)
        {
            bool flagRet = false;
            try
            {
                if (_mainQueue == null)
                {
                    return false;
                }

                //	ハッシュコード作成用のクラス　ルールはフィールドのハッシュコードをXOR
                CtrlQueItemComparer comparer = new CtrlQueItemComparer();

                // The check is a linear scan over a snapshot of the queue using
                // CtrlQueItemComparer; this is what keeps at most one pending DBUPDATE or
                // CHECK_WORKING item from the timer.
                if (!_mainQueue.Contains(ctrlQitem, comparer))
                {
                    _mainQueue.Enqueue(ctrlQitem);
                    var syncEvents = _syncEventsMainProc;
                    if (syncEvents != null)
                    {
                        syncEvents.NewItemEvent.Set();
                    }
                    flagRet = true;
                }
            }
            catch (Exception e)
            {
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) +
                    Properties.Resources.ERRLOG_EXCEPTION + e.ToString());
            }
            return flagRet;
        }
        #endregion

        #region IDisposable Support
        /// <summary>
        /// Releases event handles, the listener and the timer but joins no threads; stopping
        /// threads is done by Stop.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // After a normal Stop both event fields are already null, so these branches
                    // only matter when Stop wasn't called.
                    if (_syncEventsListener != null)
                    {
                        _syncEventsListener.Dispose();
                        _syncEventsListener = null;
                    }
                    if (_syncEventsMainProc != null)
                    {
                        _syncEventsMainProc.Dispose();
                        _syncEventsMainProc = null;
                    }
                    if (_serverListener != null)
                    {
                        _serverListener.Dispose();
                        _serverListener = null;
                    }
                    // The handler is removed before disposal so no further tick calls into this
                    // instance.
                    if (_dbUpdateTimer != null)
                    {
                        _dbUpdateTimer.Elapsed -= _dbUpdateTimer_Elapsed;
                        _dbUpdateTimer.Dispose();
                        _dbUpdateTimer = null;
                    }
                }

                disposedValue = true;
            }
        }
        // このコードは、破棄可能なパターンを正しく実装できるように追加されました。


        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを Dispose(bool disposing) に記述します。
            Dispose(true);
        }
        #endregion
    }
}
