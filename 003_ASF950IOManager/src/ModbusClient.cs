/*
 * Drives digital outputs on a Modbus TCP module from one worker thread. Other threads queue DIO
 * write requests. The thread folds each batch into one target state per bit, then sends a Write
 * Single Coil command per bit and waits for the reply. An ON request with a dwell time is recorded
 * with its expiry, and CheckTimeOut queues the matching OFF once it lapses. On exit, ForceBitOff
 * turns off any still-timed bits and Term drains the queues. Each send starts a receive task that
 * parses the reply byte by byte and returns the outcome through a second queue and an
 * AutoResetEvent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace ASF950IOManager
{
    /// <summary>
    /// Process-wide static table mapping a long key to a ModbusCThreadBase entry.
    /// </summary>
    public static class ModbusClientDic
    {
        public static Dictionary<long, ModbusCThreadBase> dicBaseClass = new Dictionary<long, ModbusCThreadBase>();
    }

    /// <summary>
    /// Settings are read once in the constructor; the timeouts and retry count can later be lowered
    /// by ForceBitOff during shutdown.
    /// </summary>
    public class ModbusClient : IDisposable
    {
        #region define constants

        const byte HADAM_COMMON_UNITID = 0x01;                      // Hadamsのデバイスと通信するときのUnit-ID
        const UInt16 HADAM_COMMON_DISTARTADDR = 0x0000;             // ADAM通信モジュールの入力アドレス開始番地（アドレスによって割り振るCH番号がことなるそうで0～15ch）0x0000～0x000F
        const UInt16 HADAM_COMMON_DOSTARTADDR = 0x0010;             // ADAM通信モジュールの出力アドレス開始番地（アドレスによって割り振るCH番号がことなるそうで00～15ch）16～31番目
        const UInt16 HMODBUS_PRID = 0x0000;                         // プロトコル識別子 ※このオフセットからMODBUS送信データ本体を設定する
        const byte HMODBUS_REQ_READCOILS = 0x01;                    // ファンクションコード01（0x01）：Coil Status のリード
        const byte HMODBUS_REQ_READINPUTS = 0x02;                   // ファンクションコード02（0x02）：Input Status のリード
        const byte HMODBUS_REQ_WRITESINGLECOIL = 0x05;              // ファンクションコード05（0x05）：単一Coil のライト

        /// <summary>
        /// Size of both the persistent frame buffer and each read chunk; RecvMessage rejects a
        /// reply once 511 bytes have been stored.
        /// </summary>
        const int HMODBUS_MAXRCVMESLEN = 0x200;                      //Haram受信最大長 512Byte
        // ※ファンクションコードが異常レスポンスの値はここに定義している値に（異常0x80）+ファンクションコードになる値、例：0x85、0x86等

        const byte HMODBUS_ERROR_FLAG = 0x80;                       // ファンクションコードレスポンスの異常判定フラグ用（AND演算で使用）

        /// <summary>
        /// Write Single Coil takes 0xFF00 for ON and 0x0000 for OFF; MakeModbusWriteCmd maps onoff
        /// 1 to ON and every other value to OFF.
        /// </summary>
        const UInt16 HMODBUS_DOUT_ON = 0xFF00;                      // Hadam200ADAMモジュールのDOUTを一つオンにする時の定義値
        const UInt16 HMODBUS_DOUT_OFF = 0x0000;                     // Hadam200ADAMモジュールのDOUTを一つオフにする時の定義値

        /// <summary>
        /// These defaults apply whenever a configured timeout is missing, unreadable or outside 10
        /// to 100000 ms.
        /// </summary>
        const int TCP_CONN_TIMEOUT_DEFAULT = 1500;                  // TCP接続時のタイムアウト値 1.5秒
        const int TCP_SEND_TIMEOUT_DEFAULT = 1500;                  // TCP送信時のタイムアウト値 1.5秒
        const int TCP_RECV_TIMEOUT_DEFAULT = 1500;                  // TCP受信時のタイムアウト値 1.5秒
        /// <summary>
        /// A count of attempts per bit, not of extra retries: 1 means a single try.
        /// </summary>
        const int TCP_SEND_RETRY_DEFAULT = 1;						// TCP送信時のリトライ可能回数 

        const bool TCP_KEEP_CONNECTION_DEFAULT = false;			// TCP通信を終了させずに維持する

        #endregion

        #region members
        
        /// <summary>
        /// Shared with the thread owner; the loop waits on EventArray[1] as the exit signal and
        /// EventArray[0] as the work signal, and Enqueue sets NewItemEvent.
        /// </summary>
        private ThreadSyncEvents _syncEvents;	                    // スレッド同期用イベント登録用
        /// <summary>
        /// Null whenever no connection is open; CloseTCP always nulls it, and SendAndWait
        /// reconnects when it is null or not connected.
        /// </summary>
        private TcpClient _modbusClient;                            // TCP通信クラスのインスタンス

        #region modbus member
        /// <summary>
        /// Write position in _rcvBuf for the reply being assembled; reset to 0 before each send and
        /// after each complete frame.
        /// </summary>
        private int _rcvOffset;                                     // 受信バッファオフセット
        private int _rcvState;                                      // 受信状態管理
                                                                    //  0  : モドバスレスポンスコードチェック
                                                                    //  1  : モバスレスポンスコードチェック後の残りの長さチェック
        private int _rcvDataCnt;                                    // 受信モバス長さカウント数
        /// <summary>
        /// Value of the header length field, the number of bytes after it (unit ID plus PDU); state
        /// 1 counts up to it.
        /// </summary>
        private int _rcvWaitLen;                                    // 受信モバス長さ上限数値   
        /// <summary>
        /// Transaction ID for the next request; incremented after being written, so the ID of the
        /// last request sent is (UInt16)(_trID - 1).
        /// </summary>
        private UInt16 _trID = 0;
        #endregion
        /// <summary>
        /// When true the socket stays open across the bits of one batch and ExecuteSend closes it
        /// afterwards; when false SendAndWait closes it after every bit.
        /// </summary>
        private bool _modbusKeepConnect;


        /// <summary>
        /// Incoming requests, filled by Enqueue from any thread and by CheckTimeOut, drained by the
        /// worker thread.
        /// </summary>
        private ConcurrentQueue<CtrlQueItem> _ctrlQueue = new ConcurrentQueue<CtrlQueItem>();

        /// <summary>
        /// Keeps the bytes of the current reply frame across reads, since one frame may arrive
        /// split over several Read calls.
        /// </summary>
        private byte[] _rcvBuf = new byte[HMODBUS_MAXRCVMESLEN];	// 受信データバッファ

        // DIO出力を一時的にひとつだけオンを持続させる時間管理用Dictionary
        //	先(Hadamのモジュール上の)ビット番号０～３１が入る、ビット番号５の出力を１秒だけオンにしたら、
        //	５ー＞１秒後の時間表現に変換して管理する
        private Dictionary<int, DateTime> _dicBitExpired = new Dictionary<int, DateTime>();

        // 今処理中のビット管理用Dictionary
        // p：キー キーはビット番号、値は以下の通り
        // q：0   ：ビットオフ指定
        // q：1   ：ビットオン指定
        // q：上記以外：異常データ
        private Dictionary<int, int> _dicCurBitControl = new Dictionary<int, int>();

        // 受信キュー
        private ConcurrentQueue<CtrlQueItem> _recvQueue = new ConcurrentQueue<CtrlQueItem>();

        // Recv処理用待機オブジェクト
        // p：false            :初期値は非シグナル状態
        // p：                 :シグナル状態になると待機が終わり、一つのスレッドを解放する(自動リセットモード)
        private AutoResetEvent _recvEvent = new AutoResetEvent(false);


        // コネクションタイムアウト時間(ミリ秒)		
        private int _connectTimeout = TCP_CONN_TIMEOUT_DEFAULT;
        // 送信タイムアウト時間(ミリ秒)
        private int _sendTimeout = TCP_SEND_TIMEOUT_DEFAULT;
        // 受信タイムアウト時間(ミリ秒)
        private int _recvTimeout = TCP_RECV_TIMEOUT_DEFAULT;
        // 送信リトライ回数
        private int _sendRetryCount = TCP_SEND_RETRY_DEFAULT;


        /// <summary>
        /// Appears in the head of every log line this instance writes.
        /// </summary>
        public long SearchID { get; set; }

        public bool IsRunning { get; set; }

        public string IPA { get; set; }

        public string Port { get; set; }

        public string Model { get; set; }
        #endregion


        #region constructor
        /// <summary>
        /// Only stores its arguments and loads settings; no connection is made until the first
        /// send.
        /// </summary>
        public ModbusClient(ThreadSyncEvents ev, long searchId, string ipa, string port, string model)
        {
            this._syncEvents = ev;
            this.SearchID = searchId;
            this.IPA = ipa;
            this.Port = port;
            this.Model = model;
            this.IsRunning = false;
            this.ReadSettings();
        }
        #endregion


        #region ReadSettings
        /// <summary>
        /// Each setting is read in its own try, so one bad or missing value falls back to its
        /// default without affecting the others.
        /// </summary>
        private void ReadSettings()
        {
            // TCP Connect Timeout
            try
            {
                this._connectTimeout = Properties.Settings.Default.TCPConnectTimeoutMSec;
                // Example: a configured 5 ms or 200000 ms is replaced by 1500; 10 and 100000 are
                // accepted.
                if (this._connectTimeout < 10 || this._connectTimeout > 100000)
                {
                    this._connectTimeout = TCP_CONN_TIMEOUT_DEFAULT;
                }
            }
            catch (Exception)
            {
                this._connectTimeout = TCP_CONN_TIMEOUT_DEFAULT;
            }

            // TCP Send Timeout
            try
            {
                this._sendTimeout = Properties.Settings.Default.TCPWriteTimeoutMSec;
                if (this._sendTimeout < 10 || this._sendTimeout > 100000)
                {
                    this._sendTimeout = TCP_SEND_TIMEOUT_DEFAULT;
                }
            }
            catch (Exception)
            {
                this._sendTimeout = TCP_SEND_TIMEOUT_DEFAULT;
            }

            // TCP Receive Timeout
            try
            {
                this._recvTimeout = Properties.Settings.Default.TCPReadTimeoutMSec;
                if (this._recvTimeout < 10 || this._recvTimeout > 100000)
                {
                    this._recvTimeout = TCP_RECV_TIMEOUT_DEFAULT;
                }
            }
            catch (Exception)
            {
                this._recvTimeout = TCP_RECV_TIMEOUT_DEFAULT;
            }

            // TCP Send Retry Count
            try
            {
                this._sendRetryCount = Properties.Settings.Default.TCPMaxSendRetryCount;
                // Zero or negative counts become 1, so every bit is tried at least once; there is
                // no upper bound.
                if (this._sendRetryCount <= 0)
                {
                    this._sendRetryCount = TCP_SEND_RETRY_DEFAULT;
                }
            }
            catch (Exception)
            {
                this._sendRetryCount = TCP_SEND_RETRY_DEFAULT;
            }

            // TCP Keep Connection
            try
            {
                this._modbusKeepConnect = Properties.Settings.Default.TCPKeepConnect;
            }
            catch (Exception)
            {
                this._modbusKeepConnect = TCP_KEEP_CONNECTION_DEFAULT;
            }
			LogUtil.Debug(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
						  Properties.Resources.LOG_SETTINGS_001 +
						  string.Format("ConnectTO={0} SendTO={1} RecvTO={2} SendCount={3} KeepConn={4}",
                              this._connectTimeout, 
                              this._sendTimeout, 
                              this._recvTimeout, 
                              this._sendRetryCount,
                              this._modbusKeepConnect));
		}
        #endregion


        #region ThreadRun
        /// <summary>
        /// Entry point for the worker thread; returns only after MainLoop has seen the exit signal
        /// (or caught an exception) and Term has discarded pending work.
        /// </summary>
        public void ThreadRun()
        {
            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
                        Properties.Resources.LOG_MODBUSC_001 + string.Format("ID={0} IPA={1} Port={2}", SearchID, IPA, Port));
            this.IsRunning = true;

            // スレッド初期化完了通知
            if (!this._syncEvents.InitializedThreadEvent.WaitOne(0, true))
            {
                // Start-up completion is signalled after IsRunning is true, and only when a
                // zero-timeout wait finds the event unsignalled.
                this._syncEvents.InitializedThreadEvent.Set();
            }

            MainLoop();
            // Runs even when MainLoop ended through an exception, because MainLoop catches
            // everything itself.
            Term();

            // スレッド終了完了通知
            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
                        Properties.Resources.LOG_MODBUSC_002 + string.Format("ID={0} IPA={1} Port={2}", SearchID, IPA, Port));


            this.IsRunning = false;
        }
        #endregion


        #region MainLoop
        /// <summary>
        /// Each pass waits up to 100 ms for exit or work. On work it rebuilds _dicCurBitControl
        /// from every queued request and sends the result. Every pass that does not exit then runs
        /// CheckTimeOut, so timed bits are checked roughly every 100 ms even when idle. OFF
        /// requests queued by CheckTimeOut are sent on a later pass, not the current one.
        /// </summary>
        private void MainLoop()
        {
            bool exitLoop = false;
            // The polling period bounds how late an expired ON bit is noticed, on top of the time
            // spent sending.
            int waitMSec = 100;

            try
            {
                // Exit sits at index 0 because WaitAny reports the lowest signalled index, so exit
                // wins when both events are set.
                WaitHandle[] waitHandle = new WaitHandle[2];
                waitHandle[0] = this._syncEvents.EventArray[1];     // スレッド終了イベント
                waitHandle[1] = this._syncEvents.EventArray[0];     // 処理要求イベント

                // ★スレッドのメインループ開始！
                while (!exitLoop)
                {	// スレッド終了イベントを確認する
                    // Returns 0 for exit, 1 for work, or WaitTimeout after 100 ms; a timeout skips
                    // the batch but still reaches CheckTimeOut.
                    int waitResult = WaitHandle.WaitAny(waitHandle, waitMSec);

                    if (waitResult == 0)
                    {	// スレッド削除イベントあり
                        exitLoop = true;
                        break;
                    }
                    else if (waitResult != WaitHandle.WaitTimeout)
                    {
                        // スレッド削除イベントなし、その他イベント・・・タイムプランが処理要求を発行
                        this._dicCurBitControl.Clear();

                        // 処理要求キューがある限りビット制御情報作成処理を続ける
                        while (true)
                        {
                            // Requests that arrive while the batch is drained are included;
                            // Dequeue returns null once the queue is empty.
                            CtrlQueItem ctrlQitem = Dequeue();

                            if (ctrlQitem == null)
                            {
                                break;
                            }
                            ProcessQueue(ctrlQitem);
                        }

                        // Checked before sending, so no batch goes out once exit is requested;
                        // ForceBitOff then deals with timed bits.
                        if (_syncEvents.ExitThreadEvent.WaitOne(0, true))
                        {
                            exitLoop = true;
                            break;
                        }

                        // 処理要求されたデータをModbusTCPでADAMのリレー出力を実行する
                        ExecuteSend();
                    }
                    if (_syncEvents.ExitThreadEvent.WaitOne(0, true))
                    {
                        exitLoop = true;
                        break;
                    }

                    // リレー出力したままのビットがないかビットのオン持続時間超過をチェックし、超過していたらオフにする
                    CheckTimeOut();

                    if (this._ctrlQueue != null && !this._ctrlQueue.IsEmpty)
                    {
                        this._syncEvents.NewItemEvent.Set();
                    }
                }

                // ★スレッドの終了命令きたので、ビットON状態管理用配列にビットが残っていたら強制的に消す	
                ForceBitOff();
            }
            catch (Exception ex)
            {
				LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
					  Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
            }
        }
        #endregion


        #region Term
        /// <summary>
        /// Discards every request still queued and any leftover receive result without acting on
        /// them; nothing is sent from here.
        /// </summary>
        private void Term()
        {
            // スレッド終了処理 キュー開放	
            if (this._ctrlQueue != null)
            {
                while (this._ctrlQueue.Count > 0)
                {
                    Dequeue();
                }
            }

            // 受信キュー開放
            ClearRecvQueue();
        }
        #endregion


        #region ProcessQueue
        /// <summary>
        /// Folds one request into the batch; only DIO_WRITE is handled and other ContCodes are
        /// ignored. The last request for a bit in a batch wins. An OFF is dropped while the bit
        /// still has an expiry in _dicBitExpired, so an ON with a dwell cannot be cut short by a
        /// plain OFF. Only the OFF that CheckTimeOut queues after removing the expiry gets through.
        /// </summary>
        private void ProcessQueue(CtrlQueItem qitem)
        {
            if (qitem.ContCode == CtrlQueItem.CONT_CODE.DIO_WRITE)
            {
                /* Modbus実行依頼 */
                int bitpos   = qitem.IntParam1; // param1 : 処理データ（ビット番号）
                int onoff    = qitem.IntParam2; // param2 : 処理データ（ビットのＯＮ／ＯＦＦ）
                int dwellMSec = qitem.IntParam3; // param3 : 処理データ（ＯＮを維持する時間(ミリ秒)）
                LogUtil.Debug(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
                        Properties.Resources.LOG_MODBUSC_003 + string.Format("ID={0} IPA={1} Port={2} Bitpos={3} OnOff={4} Dwell={5}", 
                               SearchID, IPA, Port, bitpos, onoff, dwellMSec));

                // Any value other than 1 takes the OFF path below, and MakeModbusWriteCmd would
                // also send it as OFF.
                if (onoff == 1)
                {	// 受信データがモジュールビットオンの場合は、タイムアウトに登録
                    // Example: dwell 1000 ms received at time T expires at T + 1 s. A repeated ON
                    // for the same bit replaces the expiry with its own time rather than adding to
                    // it. A dwell of 0 is turned off on the next CheckTimeOut.
                    DateTime expireTime = DateTime.Now.AddMilliseconds(dwellMSec);
                    // タイムアウト辞書にデータを登録

                    // ディクショナリに既存の要素があったら・・・上書き
                    // ・・・あったらセットする
                    // ・・・なかったら新規追加 Add...引数err:同じキーの要素が既にある時設定された例外
                    if (this._dicBitExpired.ContainsKey(bitpos))
                    {
                        this._dicBitExpired[bitpos] = expireTime; // setには最大値がないので、同じキーがあると上書きされる
                    }
                    else
                    {
                        this._dicBitExpired.Add(bitpos, expireTime);
                    }

                    // ビットON状態管理配列方にデータを登録したりする(CheckTimeOutから呼び出される)

                    if (this._dicCurBitControl.ContainsKey(bitpos))
                    { // あったら上書きセット
                        this._dicCurBitControl[bitpos] = onoff;
                    }
                    else
                    { // 管理配列にセット
                        this._dicCurBitControl.Add(bitpos, onoff);
                    }
                }
                else
                {	// 受信データがモジュールビットオフの場合は
                    //	●モジュールビットオン状態管理用Dictにデータがなかったら、状態をオフにセットしたりする
                    //	●モジュールビットオン状態管理用Dictにデータがあったら無視する

                    // ディクショナリにデータがなかったら登録してオフにセット
                    if (!this._dicBitExpired.ContainsKey(bitpos))
                    {
                        // ビットON状態管理配列にデータをセット
                        if (this._dicCurBitControl.ContainsKey(bitpos))
                        { // あったら上書きセット
                            this._dicCurBitControl[bitpos] = onoff;
                        }
                        else
                        { // 管理配列にセット
                            this._dicCurBitControl.Add(bitpos, onoff);
                        }
                    }
                }

            }
        }
        #endregion


        #region ExecuteSend
        /// <summary>
        /// Hadam向けモドバスを使ってDO出力指示をするメソッド本体
        /// </summary>
        /// <returns>常にtrue</returns>
        private bool ExecuteSend()
        {
            // ●ビットON状態管理用配列から送信リストを作る
            foreach (KeyValuePair<int, int> pair in this._dicCurBitControl)
            {	// リレー出力制御開始
                // Bits are sent in the dictionary's enumeration order, one command and one reply
                // per bit.
                int bitpos   = pair.Key;
                int onoff = pair.Value;

                // SendAndWait returns false only when connecting fails, the command cannot be
                // built, or the stream access or write throws. A reply timeout or an error reply
                // counts as done and is not retried. With the default count of 1, a failed bit is
                // simply skipped for this batch.
                for (int retryCount = 0; retryCount < this._sendRetryCount; retryCount++)
                {
                    if (SendAndWait(bitpos, onoff, this._modbusKeepConnect))
                    {	// 送受信成功したら抜ける
                        break;
                    }
                }
            }

            // With keep-connect on, the connection opened for the first bit is reused for the rest
            // of the batch and closed here; without it SendAndWait has already closed it after
            // each bit.
            if (this._modbusKeepConnect)
            {	// モドバスTCP/IPを保持しているのでソケットクローズする
                CloseTCP();
            }

            return true;
        }
        #endregion


        #region SendAndWait
        /// <summary>
        /// モドバスTCP/IPで送信する ※この中に受信データを取得する部分も含めている
        /// </summary>
        /// <param name="bitpos">対象ビット番号（Hadam上でのビット番号）</param>
        /// <param name="onoff">対象データ（ＯＦＦ：０、ＯＮ：１）</param>
        /// <param name="keepConnection">trueの場合通信後切断しない false…通信後切断する</param>
        /// <returns>true…送受信成功 false　…送受信失敗</returns>
        private bool SendAndWait(int bitpos, int onoff, bool keepConnection = false)
        {
            // モドバス接続処理
            if (this._modbusClient == null || (this._modbusClient != null && !this._modbusClient.Connected))
            {	// 未接続の場合は接続処理を行う
                // ConnectTCP closes any stale client before creating a new one.
                if (!ConnectTCP(this.IPA, this.Port))
                {
                    return false;
                }
            }

            // Reply errors are logged and may close the socket, but do not change the returned
            // value; a send that fails returns false, so it is tried again.
            if (!SendAndWaitSub(bitpos, onoff, keepConnection))
            {
                return false;
            }

            if (!keepConnection)
            {	// 通信状態保持しない設定の場合はソケットクローズする
                CloseTCP();
            }
            return true;
        }

        /// <summary>
        /// TCPクライアント接続処理
        /// </summary>
        /// <param name="ipa">IP</param>
        /// <param name="port">Port</param>
        /// <returns>true：接続成功</returns>
        private bool ConnectTCP(string ipa, string port)
        {
            try
            {
                // 旧コネクションを破棄
                CloseTCP();
				LogUtil.Debug(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
							  Properties.Resources.LOG_MODBUSC_010 + string.Format("ID={0} IPA={1} Port={2}",  SearchID, IPA, Port));
				// A new TcpClient is built each time because a closed TcpClient cannot be
				// reconnected. ConnectAsync(...).Wait(timeout) returns false on timeout. A refused
				// or failed connect surfaces as an exception from Wait and is caught below.
				this._modbusClient = new TcpClient();

                // 接続処理し、タイムアウトの場合は戻る
                if (!this._modbusClient.ConnectAsync(ipa, Util.GetInt(port, 0)).Wait(this._connectTimeout))
                {
                    CloseTCP();
					LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
								  Properties.Resources.LOG_MODBUSC_011 + string.Format("ID={0} IPA={1} Port={2}", SearchID, IPA, Port));
					return false;
                }
            }
            catch (Exception ex)
            {
				LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
					  Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
                return false;
			}
            return true;
        }

        /// <summary>
        /// ソケットクローズ処理
        /// </summary>
        private void CloseTCP()
        {
            try
            {
                if (this._modbusClient != null)
                {
					LogUtil.Debug(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
								  Properties.Resources.LOG_MODBUSC_012 + string.Format("ID={0} IPA={1} Port={2}", SearchID, IPA, Port));
					// Closing the client also closes its NetworkStream, which makes a blocked Read
					// in RecvTask fail and ends that task.
					this._modbusClient.Close();
                    this._modbusClient = null;
                }
            }
            catch
            {
                // The reference is dropped even if Close throws, so the next send always builds a
                // new client.
                this._modbusClient = null;
            }
        }

        // モドバスTCP/IPで送信の実体部分
        private bool SendAndWaitSub(int bitpos, int onoff, bool keepConnection = false)
        {
            try
            {
                // GetStream throws when the client is not connected; the catch then closes the
                // socket and returns false, so ExecuteSend may try again.
                NetworkStream ns = this._modbusClient.GetStream();
                // Only the write timeout is set; reads in RecvTask are bounded by the _recvTimeout
                // wait below, which closes the socket when it expires.
                ns.WriteTimeout = this._sendTimeout;

                // receive 内部構造／バッファリセット
                ResetRecvControl();

                // 受信タスク起動
                Task.Factory.StartNew(() => { RecvTask(ns); });

                // 送信データを作る
                byte[] sendData = MakeModbusWriteCmd(bitpos, onoff);
                // The receive task starts after ResetRecvControl and before the write, so the
                // parse state and event are clean and no reply can arrive unseen. The command is
                // still built before any reply can be parsed, which matters because RecvMessage
                // compares the reply ID with _trID - 1. A null command occurs only if building the
                // stream threw.
                if (sendData == null)
                {
					LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
								  Properties.Resources.LOG_MODBUSC_007);
                    ns.Close();
                    ns.Dispose();
                    ns = null;
                    CloseTCP();
                    return false;
                }
				LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.SEND, SearchID.ToString()) +
							 Properties.Resources.LOG_MODBUSC_006 + string.Format("ID={0} IPA={1} Port={2} bitpos={3} onoff={4}", 
							 SearchID, IPA, Port, bitpos, onoff));
				ns.Write(sendData, 0, sendData.Length);

                // 受信に成功するかタイムアウトするまで待つ
                WaitHandle[] waitHandle = new WaitHandle[2];
                // Exit is index 0 so an exit request ends the wait at once; the reply is then left
                // unread and the method still returns true.
                waitHandle[0] = this._syncEvents.EventArray[1];     // スレッド終了イベント
                waitHandle[1] = this._recvEvent;
                int waitResult = WaitHandle.WaitAny(waitHandle, this._recvTimeout);
                if (waitResult == WaitHandle.WaitTimeout)
                {	// 受信タイムアウト
                    // Closed so the receive task still reading this socket ends before the next
                    // send starts another one; with keep-connect the next send connects again.
                    CloseTCP();
					LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
								 Properties.Resources.LOG_MODBUSC_004 + string.Format(" ID={0} IPA={1} Port={2} bitpos={3} onoff={4}", 
								 SearchID, IPA, Port, bitpos, onoff));
				}
                else if (waitResult != 0)
                {
                    // 受信キューの内容を処理する（スレッド終了の場合は処理しない）
                    while (!this._recvQueue.IsEmpty)
                    {
                        // Cannot be null here, since only this thread dequeues and the queue was
                        // just seen non-empty.
                        CtrlQueItem qitem = DequeueRecv();
                        // IntParam1 is the function code and IntParam2 the Modbus exception code,
                        // 0 for a normal reply; either way the send counts as successful.
                        if (qitem.ContCode == CtrlQueItem.CONT_CODE.MODBUS_ANS_RECV)
                        {
                            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.RECV, SearchID.ToString()) +
                            Properties.Resources.LOG_MODBUSC_005 + " Function Code=0x" + qitem.IntParam1.ToString("X") +
                            " Error Code=" + qitem.IntParam2 +
                            string.Format(" ID={0} IPA={1} Port={2} bitpos={3} onoff={4}", SearchID, IPA, Port, bitpos, onoff));
                        }
                        else if (qitem.ContCode == CtrlQueItem.CONT_CODE.MODBUS_DISCONN)
                        {
                            // モドバスTCP通信切断を検出した場合はソケットクローズしないと切断したことにならないのでクローズ呼び出し
                            CloseTCP();
                            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
                            Properties.Resources.LOG_MODBUSC_008 + string.Format(" ID={0} IPA={1} Port={2} bitpos={3} onoff={4}", 
                                     SearchID, IPA, Port, bitpos, onoff));
                        }
                        else if (qitem.ContCode == CtrlQueItem.CONT_CODE.MODBUS_RECVERROR)
                        {
                            // モドバスの受信データの解析中に、解析仕様以上のデータサイズ・フォーマットを検知したとき
                            // 接続を切る
                            CloseTCP();
                            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
                            Properties.Resources.LOG_MODBUSC_009 + string.Format(" ID={0} IPA={1} Port={2} bitpos={3} onoff={4}", 
                                     SearchID, IPA, Port, bitpos, onoff));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
				LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
					  Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
                CloseTCP();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 受信待機制御内部構造準備
        /// </summary>
        private void ResetRecvControl()
        {
            // Clears any signal and result left from the previous send, so the wait in
            // SendAndWaitSub is released only by this send's reply.
            this._recvEvent.Reset();
            ClearRecvQueue();

            // _rcvDataCnt and _rcvWaitLen are reset by the state machine itself when it moves from
            // state 0 to state 1.
            this._rcvOffset = 0;
            this._rcvState = 0;
        }

        /// <summary>
        /// Hadamにモドバス出力送信データを作成する
        /// </summary>
        /// <param name="bitpos">対象ビット番号（Hadam上でのビット番号。小さい番号から1、2、3・・・と続く）</param>
        /// <param name="onoff">対象データ（Hadamのリレーモジュールの場合はＯＦＦ：０、ＯＮ：１）</param>
        /// <returns>モドバス指令作成成功時→モドバス送信ようのbyte[]、作成失敗時→null</returns>
        private byte[] MakeModbusWriteCmd(int bitpos, int onoff)
        {
            // Stays null, and null is returned, only if writing to the stream throws.
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    // 例：送信データにしてHADAMに渡すデータは↓を１バイトづつ
                    // 00 01 00 00 00 06 01 05 00 10 FF 00
                    // この場合
                    // 先頭2バイトはトランザクションID（ユーザーアプリが任意に決められる数字で、サーバにも同じデータが返る）
                    // 次の2バイトはプロトコルID（0x0000固定）
                    // 次の2バイトは以降のデータ長（6）
                    // 次の1バイトはユニットID
                    // 次の1バイトはModbusファンクションコード
                    // 次の2バイトはコイルアドレス
                    // 次の2バイトはHadamに出力したい値、例FF00→オン 0000→オフ

                    // トランザクション識別子
                    ms.WriteByte(GetHighByte(this._trID));
                    ms.WriteByte(GetLowByte(this._trID));
                    // Incremented right after use, so RecvMessage expects the reply to carry
                    // (UInt16)(_trID - 1). The increment wraps from 65535 to 0 under default
                    // unchecked arithmetic.
                    this._trID++;

                    // プロトコル識別子
                    ms.WriteByte(GetHighByte(HMODBUS_PRID));
                    ms.WriteByte(GetLowByte(HMODBUS_PRID));

                    // レングス ●決め打ち（Hadamのモジュールはすべて６要素のデータ量でやり取りしている）
                    const int HMODBUS_LEN = 6;
                    // Counts the 6 bytes after this field: unit ID, function code, 2-byte address
                    // and 2-byte value. The whole frame is therefore 12 bytes.
                    ms.WriteByte(GetHighByte(HMODBUS_LEN));
                    ms.WriteByte(GetLowByte(HMODBUS_LEN));
                    
                    // Unit-ID
                    ms.WriteByte(HADAM_COMMON_UNITID);
                    // ファンクションコード
                    ms.WriteByte(HMODBUS_REQ_WRITESINGLECOIL);

                    // コイルアドレス  ※Hadam上でのビット番号なんで、ビットを程良い位置にセットするために、１を減算している
                    UInt16 coilAddressVal = (UInt16)(HADAM_COMMON_DOSTARTADDR + (bitpos - 1));
                    // bitpos is 1-based: bitpos 1 gives 0x0010 + 0 = 0x0010 as in the example
                    // above, and bitpos 5 gives 0x0014.
                    ms.WriteByte(GetHighByte(coilAddressVal));
                    ms.WriteByte(GetLowByte(coilAddressVal));

                    //コイルデータ
                    UInt16 coilDataVal = onoff == 1 ? HMODBUS_DOUT_ON : HMODBUS_DOUT_OFF;
                    // Example: onoff 1 writes FF 00, onoff 0 writes 00 00.
                    ms.WriteByte(GetHighByte(coilDataVal));
                    ms.WriteByte(GetLowByte(coilDataVal));

                    data = ms.ToArray();
                }
                catch
                {
                }
            }
            return (data);
        }

        /// <summary>
        /// UInt16から上位byte取得処理
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private byte GetHighByte(UInt16 val)
        {
            // Example: 0x1234 gives 0x12; the mask keeps only the 8 bits shifted down.
            return ((byte)((val >> 8) & (UInt16)0x00FF));
        }

        /// <summary>
        /// Int32から上位byte取得処理
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private byte GetHighByte(int val)
        {
            // Same as the UInt16 form, used for the int length constant; bits above 15 are
            // discarded by the mask.
            return ((byte)((val >> 8) & (UInt16)0x00FF));
        }

        /// <summary>
        /// UInt16から下位byte取得処理
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private byte GetLowByte(UInt16 val)
        {
            // Example: 0x1234 gives 0x34.
            return ((byte)(val & (UInt16)0x00FF));
        }

        /// <summary>
        /// Int32から下位byte取得処理
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private byte GetLowByte(int val)
        {
            return ((byte)(val & (UInt16)0x00FF));
        }

        /// <summary>
        /// Runs as one task per send and reads until a reply frame is complete, the peer closes, or
        /// the socket is closed under it. Its outcome reaches SendAndWaitSub only through
        /// EnqueueRecv. An exception ends the task with just a log line, and the waiting side then
        /// times out.
        /// </summary>
        private void RecvTask(NetworkStream ns)
        {
			LogUtil.Debug(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
						  Properties.Resources.LOG_MODBUSC_014);
			int rcvSize = 0;

            // Each task gets its own chunk buffer; RecvMessage copies the bytes one at a time into
            // the shared _rcvBuf.
            byte[] readBuffTmp = new byte[HMODBUS_MAXRCVMESLEN];
            try
            {
                // The field is re-read on every pass, so CloseTCP on the worker thread also stops
                // this loop.
                while (this._modbusClient != null && this._modbusClient.Connected)
                {
                    // ※受信待機
                    rcvSize = ns.Read(readBuffTmp, 0, readBuffTmp.Length);

                    // A zero-byte read means the peer closed the connection; it is reported so
                    // SendAndWaitSub closes the local socket too.
                    if (rcvSize == 0)
                    {	// 通信断検出
                        CtrlQueItem ctrlQitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.MODBUS_DISCONN);
                        EnqueueRecv(ctrlQitem);
                        break;
                    }

                    // True once a frame is complete or rejected; false means more bytes are
                    // needed, so another Read follows.
                    if (RecvMessage(readBuffTmp, rcvSize))
                    {	// 受信終了
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
				LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE, SearchID.ToString()) +
					  Properties.Resources.ERRLOG_EXCEPTION + ex.ToString());
			}
			LogUtil.Debug(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
						  Properties.Resources.LOG_MODBUSC_015);
		}
        /// <summary>
        /// Feeds one chunk through a two-state parser. State 0 collects the 6-byte header, checks
        /// the transaction ID and reads the length; state 1 counts that many further bytes. Every
        /// finished or rejected frame is queued and returns true, ending RecvTask; later bytes in
        /// the chunk are not examined. Example: reply 00 01 00 00 00 06 01 05 00 10 FF 00 to ID 1
        /// passes the check at byte 6 and completes at byte 12 as a normal 0x05 answer.
        /// </summary>
        private bool RecvMessage(byte[] rcvBuf, int rcvSize)
        {
            // Only the buffer-full case sets this; the other outcomes return directly.
            bool loopRet = false;
            for (int i = 0; i < rcvSize; i++)
            {
                // ・以下原則として、受信バッファ異常→受信処理エラーと判断

                if (this._rcvOffset >= HMODBUS_MAXRCVMESLEN - 1)
                {	// 受信バッファサイズより大きい場合処理中断

                    // Reached when 511 bytes are already stored, so the last slot of _rcvBuf is
                    // never written.
                    CtrlQueItem ctrlQitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.MODBUS_RECVERROR);
                    EnqueueRecv(ctrlQitem);
                    loopRet = true;
                    break;
                }
                this._rcvBuf[this._rcvOffset++] = rcvBuf[i];

                switch (this._rcvState)
                {

                    case 0:
                        // MODBUS-TCPコード部取得部
                        if (this._rcvOffset >= 6)
                        {
                            // Big-endian transaction ID from bytes 0 and 1; after ID 65535 wraps
                            // _trID to 0, (UInt16)(_trID - 1) still expects 65535.
                            int packetId = (this._rcvBuf[0] << 8) + this._rcvBuf[1];
                            if ((UInt16)(this._trID - 1) != packetId)
                            {
                                // トランザクションID不一致
                                CtrlQueItem ctrlQitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.MODBUS_RECVERROR);
                                EnqueueRecv(ctrlQitem);
                                return true;
                            }

                            // Bytes 4 and 5 give the count of bytes after the header, unit ID plus
                            // PDU; bytes 2 and 3, the protocol ID, are not checked.
                            this._rcvWaitLen = (this._rcvBuf[4] << 8) + this._rcvBuf[5];
                            // Example: a length of 600 is rejected here; a length of 510 passes
                            // but later hits the buffer-full check at 511 stored bytes.
                            if ((this._rcvWaitLen - 6) >= HMODBUS_MAXRCVMESLEN)
                            {
                                // 受信バッファサイズ以上の値が来た場合は何かエラー
                                CtrlQueItem ctrlQitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.MODBUS_RECVERROR);
                                EnqueueRecv(ctrlQitem);
                                return true;
                            }

                            // The 6 header bytes stay in _rcvBuf, and state 1 appends after them.
                            this._rcvState = 1;
                            this._rcvDataCnt = 0;
                        }
                        break;

                    case 1:
                        // MODBUS-TCPデータ部取得部（各ファンクションコード毎ごとにここに分岐して来て、想定データだけレスポンス変数に格納していく）
                        this._rcvDataCnt++;
                        // Example: length 6 completes on the 12th byte overall; length 0 completes
                        // on the 7th and is then rejected as shorter than 9.
                        if (this._rcvDataCnt >= this._rcvWaitLen)
                        {
                            this._rcvState = 0;
                            this._rcvDataCnt = 0;
                            this._rcvWaitLen = 0;

                            // Total frame size, 6 + length, captured before the offset is reset
                            // for the next frame.
                            int rcvLen = this._rcvOffset;
                            this._rcvOffset = 0;

                            // ファンクションコードとエラーコードまで揃っていなければエラー
                            if (rcvLen < 9)
                            {
                                // Under 9 bytes there is no byte 7 (function code) and byte 8
                                // (exception code or first data byte) to read.
                                CtrlQueItem ctrlQitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.MODBUS_RECVERROR);
                                EnqueueRecv(ctrlQitem);
                                return true;
                            }


                            // 異常レスポンスの場合
                            if ((this._rcvBuf[7] & HMODBUS_ERROR_FLAG) == HMODBUS_ERROR_FLAG)
                            {
                                //●ファンクションコードとエラーコードを持たせたクラス。
                                
                                CtrlQueItem ctrlQitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.MODBUS_ANS_RECV, this._rcvBuf[7], this._rcvBuf[8]);
                                // An exception reply carries the request code with 0x80 added,
                                // e.g. 0x85 for a failed 0x05, and its exception code in byte 8.
                                EnqueueRecv(ctrlQitem);
                                return true;
                            }
                            else
                            {

                                // 正常なレスポンスの場合
                                CtrlQueItem ctrlQitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.MODBUS_ANS_RECV, this._rcvBuf[7], 0);
                                // Byte 8 is a data byte in a normal reply, so 0 is passed as the
                                // error code instead.
                                EnqueueRecv(ctrlQitem);
                                return true;
                            }
                        }
                        break;
                }

            }
            return loopRet;
        }
        #endregion


        #region iCheckTimeOut
        /// <summary>
        /// For each bit whose expiry has passed, removes the entry and then queues an OFF with
        /// dwell 0, so ProcessQueue accepts that OFF. An entry more than one minute away in either
        /// direction also counts as expired; a dwell of 90000 ms is turned off on the first check.
        /// It works on a ToArray copy because removing from a Dictionary while enumerating it
        /// throws.
        /// </summary>
        private void CheckTimeOut()
        {
            // ビット制御ディクショナリは枠組み確保が動的だから期限切れチェック中にetc修正が走るとまずいのでコピーを取る https://codezine.jp/article/detail/9563
            // ●キー＝ビット番号、バリュー＝期限切れになる絶対時間　のディクショナリを１レコードずつ取り出して処理する
            foreach (KeyValuePair<int, DateTime> pair in this._dicBitExpired.ToArray())
            {
                int bit = pair.Key;
                DateTime setTime = pair.Value;

                // 時間判定して、指定の時間になっていたら、ビットOFF要求をキューに突っ込む
                TimeSpan moment = setTime - DateTime.Now;
                if ((DateTime.Now > setTime) 
                        || (Math.Abs(moment.TotalMinutes) > 1))
                {	// 時間になっているのでビットをオフにする
                    this._dicBitExpired.Remove(bit);

                    CtrlQueItem ctrlQitem = new CtrlQueItem(CtrlQueItem.CONT_CODE.DIO_WRITE, bit, 0, 0);
                    Enqueue(ctrlQitem);
                }
            }
        }


        #endregion 


        #region iForceBitOff
        /// <summary>
        /// スレッド終了前に、タイムアウト管理ディクショナリに残っているアイテムをオフに持ち込む
        /// </summary>
        private void ForceBitOff()
        {
            // ビット制御ディクショナリは枠組み確保が動的だから期限切れチェック中にetc修正が走るとまずいのでコピーを取る https://codezine.jp/article/detail/9563
            // ●ビットON状態管理用配列から送信リストを作る(状態オフ、上書き)
            this._dicCurBitControl.Clear();

            // ●キー＝ビット番号、バリュー＝未使用　のディクショナリを１レコードずつ取り出して処理する
            foreach (KeyValuePair<int, DateTime> pair in this._dicBitExpired.ToArray())
            {
                // Each bit with a pending expiry gets an OFF entry in the cleared batch; any other
                // entries of an unsent batch were dropped by the Clear above.
                int bit = pair.Key;
                this._dicBitExpired.Remove(bit);

                // ●ビットON状態管理用配列にビットオフ要求を出す
                // ディクショナリに既存の要素があったら・・・上書き
                // ・・・あったらセットする
                // ・・・なかったら新規追加 Add...引数err:同じキーの要素が既にある時設定された例外
                if (this._dicCurBitControl.ContainsKey(bit))
                {
                    this._dicCurBitControl[bit] = 0; // asetでもOKなので同じキーがあると上書きされる
                }
                else
                {
                    this._dicCurBitControl.Add(bit, 0);
                }
            }

            if (this._dicCurBitControl.Count > 0)
            {	// 残り時間オフ要求があるので強制オフ処理
                LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE, SearchID.ToString()) +
                Properties.Resources.LOG_MODBUSC_013);

                // Short limits keep an unreachable device from holding up shutdown: one attempt
                // per bit and 500 ms each for connect, write and reply. Three bits against an
                // unreachable device take about 3 × 500 ms of connect waits. These values
                // overwrite the configured ones for the rest of this instance's life.
                this._sendRetryCount = 1;
                this._connectTimeout = 500;
                this._sendTimeout = 500;
                this._recvTimeout = 500;
                ExecuteSend();
            }
        }
        #endregion

        #region 処理要求キュー用インターフェス
        /// <summary>
        /// Callable from any thread. NewItemEvent is set after the item is added, so anyone woken
        /// by it finds the item already in the queue.
        /// </summary>
        public void Enqueue(CtrlQueItem ctrlQitem)
        {
            if (this._ctrlQueue != null)
            {
                this._ctrlQueue.Enqueue(ctrlQitem);
                if (this._syncEvents != null)
                {
                    this._syncEvents.NewItemEvent.Set();
                }
            }
        }

        /// <summary>
        /// Returns null when the queue is empty or absent; MainLoop relies on that to end its
        /// batch.
        /// </summary>
        public CtrlQueItem Dequeue()
        {
            CtrlQueItem ctrlQitem = null;
            if (this._ctrlQueue != null)
            {
                this._ctrlQueue.TryDequeue(out ctrlQitem);
            }
            return ctrlQitem;
        }

        public bool IsQueueEmpty()
        {
            if (this._ctrlQueue != null)
            {
                return (this._ctrlQueue.IsEmpty);
            }
            return (true);
        }

        /// <summary>
        /// Returns false with ctrlQitem null when no queue exists; otherwise it follows
        /// ConcurrentQueue.TryPeek.
        /// </summary>
        public bool QueueTryPeek(out CtrlQueItem ctrlQitem)
        {
            bool retc = false;
            if (this._ctrlQueue != null)
            {
                retc = this._ctrlQueue.TryPeek(out ctrlQitem);
            }
            else
            {
                ctrlQitem = null;
            }
            return retc;
        }
        #endregion

        #region 受信キュー用インターフェス

        /// <summary>
        /// Called from the receive task. The item is queued before _recvEvent is set, so it is
        /// visible when SendAndWaitSub's wait returns.
        /// </summary>
        private void EnqueueRecv(CtrlQueItem ctrlQitem)
        {
            if (this._recvQueue != null)
            {
                this._recvQueue.Enqueue(ctrlQitem);
                if (this._recvEvent != null)
                {
                    this._recvEvent.Set();
                }
            }
        }

        private CtrlQueItem DequeueRecv()
        {
            CtrlQueItem ctrlQitem = null;
            if (this._recvQueue != null)
            {
                this._recvQueue.TryDequeue(out ctrlQitem);
            }
            return ctrlQitem; // Queueが空の時null
        }

        /// <summary>
        /// Used before each send and at thread end. Resetting the event after draining stops a
        /// stale signal from releasing the next wait early.
        /// </summary>
        private void ClearRecvQueue()
        {
            if (this._recvQueue != null)
            {
                while (this._recvQueue.Count > 0)
                {
                    DequeueRecv();
                }
            }
            this._recvEvent.Reset();
        }
        #endregion


        #region IDisposable Support
        private bool disposedValue = false;        // 重複する呼び出しを検出するには

        /// <summary>
        /// Disposes the shared ThreadSyncEvents along with this instance's receive event and TCP
        /// client, and later calls do nothing. Call it only after ThreadRun has returned, since the
        /// loop and any running receive task use these objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (this._syncEvents != null)
                    {
                        this._syncEvents.Dispose();
                        this._syncEvents = null;
                    }

                    if (this._recvEvent != null)
                    {
                        this._recvEvent.Dispose();
                        this._recvEvent = null;
                    }

                    if (this._modbusClient != null)
                    {
                        this._modbusClient.Close();
                        this._modbusClient = null;
                    }
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
