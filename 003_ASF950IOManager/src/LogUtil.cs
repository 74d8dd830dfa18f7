using LibLog;

using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;

namespace ASF950IOManager
{
    /// <summary>
    /// log util
    /// </summary>
    public static class LogUtil
    {
        #region LogThread

        /// <summary>
        /// log用　thread変数
        /// </summary>
        private static ThreadSyncEvents _syncEventsLog = null;

        /// <summary>
        /// log書込　thread
        /// </summary>
        private static Thread _logThread = null;

        /// <summary>
        /// スレット起動状態
        /// false-->終了処理不要
        /// </summary>
        private static bool _fStarted = false;

        /// <summary>
        /// logwrite用、queue
        /// </summary>
        private static ConcurrentQueue<CtrlQueItem> _logQueue = new ConcurrentQueue<CtrlQueItem>();

        #region method

        /// <summary>
        /// logスレットを開始する。
        /// </summary>
        /// <returns></returns>
        public static bool StartLog()
        {
            // A second call does nothing while the thread runs; StopLog clears the flag so the
            // thread can be started again.
            if (_fStarted)
            {
                return true;
            }

            // create events
            _syncEventsLog = new ThreadSyncEvents();

            // start Log thread
            _logThread = new Thread(ThreadRun);
            _logThread.Start();

            // check sync
            _syncEventsLog.InitializedThreadEvent.WaitOne(3000);	// timeout 3sec

            // If the thread has not set the flag yet, false is returned even though it may still
            // start later and take queued messages.
            if (!_fStarted)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// logスレット停止、後処理
        /// </summary>
        public static void StopLog()
        {
            try
            {
                // end thread
                if (_logThread != null && _syncEventsLog != null)
                {
                    // Set before Join so the thread wakes, drains the queue once more and ends;
                    // Join has no timeout and blocks until it does.
                    _syncEventsLog.ExitThreadEvent.Set();
                    _logThread.Join();
                    _logThread = null;

                    // event close
                    _syncEventsLog.Dispose();
                    _syncEventsLog = null;

                    _fStarted = false;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// log thred 処理
        /// </summary>
        private static void ThreadRun()
        {
            bool fLEnd = false;

            try
            {
                // Set before the signal, so StartLog sees true whenever the wait succeeds.
                _fStarted = true;

                // notify start
                if (!_syncEventsLog.InitializedThreadEvent.WaitOne(0, true))
                {
                    _syncEventsLog.InitializedThreadEvent.Set();
                }

                // WaitAny returns the lowest signalled index, so exit wins over new items when both
                // are set; the exit branch still drains the queue once more.
                WaitHandle[] waitHandles = new WaitHandle[2]
                {
                _syncEventsLog.EventArray[1],		// for exit cmd
				_syncEventsLog.EventArray[0]		// for new item in queue
				};

                while (!fLEnd)
                {
                    // wait for handle or timeout
                    if (WaitHandle.WaitAny(waitHandles) == 0)
                    {
                        // end
                        fLEnd = true;
                        // A final drain so messages queued before the stop request are written,
                        // not lost.
                        LogWriteLoop();
                        break;
                    }

                    // Log loop
                    LogWriteLoop();

                    // check end
                    if (_syncEventsLog.ExitThreadEvent.WaitOne(0, true))
                    {
                        // last log write
                        fLEnd = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception:" + ex.ToString());
            }
        }

        /// <summary>
        /// logのQueueinnがあったら、全部書く。
        /// </summary>
        private static void LogWriteLoop()
        {
            // Drains until empty, so messages added during the drain are written in the same pass.
            while (_logQueue.Count > 0)
            {
                // get log mes
                CtrlQueItem item = Dequeue();
                // A null item means another reader took it first, so it is skipped.
                if (item != null)
                {
                    // write
                    LogW.Write((LogW.LVL)item.IntParam1, item.StrParam1);
                }
            }
        }

        /// <summary>
        /// enqueue
        /// </summary>
        /// <param name="logMes"></param>
        public static void Enqueue(CtrlQueItem logMes)
        {
            if (_logQueue == null)
            {
                return;
            }

            _logQueue.Enqueue(logMes);

            if (_syncEventsLog != null)
            {
                // Called after the enqueue, so the thread cannot wake, find the queue empty and
                // miss this item.
                _syncEventsLog.NewItemEvent.Set();
            }
        }

        /// <summary>
        /// dequeueing(destroy)
        /// </summary>
        /// <returns></returns>
        public static CtrlQueItem Dequeue()
        {
            CtrlQueItem item = null;

            if (_logQueue == null)
            {
                return item;
            }

            _logQueue.TryDequeue(out item);

            return item;
        }

        /// <summary>
        /// check empty
        /// </summary>
        /// <returns></returns>
        public static bool IsQueueEmpty()
        {
            if (_logQueue == null)
            {
                return true;
            }

            return _logQueue.IsEmpty;
        }

        /// <summary>
        /// non dequeue
        /// </summary>
        /// <param name="logMes"></param>
        /// <returns></returns>
        public static bool QueueTryPeek(out CtrlQueItem logMes)
        {
            if (_logQueue == null)
            {
                logMes = null;
                return false;
            }

            return _logQueue.TryPeek(out logMes);
        }
        #endregion

        #endregion

        /// <summary>
        /// log kind1
        /// 例[ope][appli-app][send]dll-appli
        /// </summary>
        public enum LKind1
        {
            NONE = 0,			// reserved

            /// <summary>
            /// 　操作系
            /// </summary>
            OPE = 1,

            /// <summary>
            /// 　基本制御系
            /// </summary>
            CONT = 2,

            /// <summary>
            /// 　通信系
            /// </summary>
            COMM = 3,

            /// <summary>
            /// 　DB系
            /// </summary>
            DBACC = 4            
        }

        /// <summary>
        /// log kind2
        /// [appli-app]([send])[dll-appli]
        /// </summary>
        public enum LKind2
        {
            NONE = 0,			// reserved

            /// <summary>
            /// 　送信
            /// </summary>
            SEND = 1,

            /// <summary>
            /// 　受信
            /// </summary>
            RECV = 2
        }

        /// <summary>
        /// log出力レベル付加
        /// </summary>
        /// <param name="logKind1"></param>
        /// <param name="logKind2"></param>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        public static string GetLogHead(LKind1 logKind1, LKind2 logKind2 = LKind2.NONE, string devInfo = "")
        {
            // Example: DBACC, RECV, no devInfo gives "[DB][RECV][-]".
            string wkMessage = string.Empty;

            // add kind1
            wkMessage += string.Format("[{0}]", GetKind1Str(logKind1));

            // add kind2
            wkMessage += string.Format("[{0}]", GetKind2Str(logKind2));

            // add devinfo
            wkMessage += string.Format("[{0}]", (!string.IsNullOrEmpty(devInfo)) ? devInfo : "-");

            return wkMessage;
        }

        /// <summary>
        /// log write debug
        /// </summary>
        /// <param name="mes"></param>
        /// <param name="fileName">書かないで良い</param>
        /// <param name="lineNum">書かないで良い</param>
        /// <param name="memberName">書かないで良い</param>
        public static void Debug(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.DEBUG, mes, fileName, lineNum, memberName);
        }

        /// <summary>
        /// log write error
        /// </summary>
        /// <param name="mes"></param>
        /// <param name="fileName">書かないで良い</param>
        /// <param name="lineNum">書かないで良い</param>
        /// <param name="memberName">書かないで良い</param>
        public static void Error(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.ERROR, mes, fileName, lineNum, memberName);
        }

        /// <summary>
        /// log write Fatal
        /// </summary>
        /// <param name="mes"></param>
        /// <param name="fileName">書かないで良い</param>
        /// <param name="lineNum">書かないで良い</param>
        /// <param name="memberName">書かないで良い</param>
        public static void Fatal(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.FATAL, mes, fileName, lineNum, memberName);
        }

        /// <summary>
        /// log write Warn
        /// </summary>
        /// <param name="mes"></param>
        /// <param name="fileName">書かないで良い</param>
        /// <param name="lineNum">書かないで良い</param>
        /// <param name="memberName">書かないで良い</param>
        public static void Warn(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.WARN, mes, fileName, lineNum, memberName);
        }

        /// <summary>
        /// log write Information
        /// </summary>
        /// <param name="mes"></param>
        /// <param name="fileName">書かないで良い</param>
        /// <param name="lineNum">書かないで良い</param>
        /// <param name="memberName">書かないで良い</param>
        public static void Info(string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(LogW.LVL.INFO, mes, fileName, lineNum, memberName);
        }

        /// <summary>
        /// log write all.
        /// </summary>
        /// <param name="level"></param>
        /// <param name="mes"></param>
        /// <param name="fileName">書かないで良い</param>
        /// <param name="lineNum">書かないで良い</param>
        /// <param name="memberName">書かないで良い</param>
        public static void Write(LogW.LVL level, string mes,
            [CallerFilePath] string fileName = "",
            [CallerLineNumber] int lineNum = 0,
            [CallerMemberName] string memberName = "")
        {
            LogWrite(level, mes, fileName, lineNum, memberName);
        }

        /// <summary>
        /// log write rout.
        /// </summary>
        /// <param name="logLevel"></param>
        /// <param name="mes"></param>
        /// <param name="filePath"></param>
        /// <param name="lineNum"></param>
        /// <param name="memberName"></param>
        private static void LogWrite(LogW.LVL logLevel, string mes, string filePath, int lineNum, string memberName)
        {
            // The caller's full source path is reduced to the file name; the member and line come
            // from the caller attributes.
            string fileName = Path.GetFileName(filePath);

            string wrtMes = string.Format("[{0}:{1} line:{2}]{3}", fileName, memberName, lineNum, mes);

            // Before StartLog or after StopLog, messages are written on the calling thread, so
            // logging works at any time.
            if (_fStarted)
            {
                // enqueue --> LogThread
                Enqueue(new CtrlQueItem(CtrlQueItem.CONT_CODE.LOG_WRITE, (int)logLevel, wrtMes));
            }
            else
            {
                // LogUtilスレット未起動の場合は直接Write
                LogW.Write(logLevel, wrtMes);
            }
        }

        /// <summary>
        /// ログ種別のString取得(解析容易性向上)
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        private static string GetKind1Str(LKind1 kind)
        {
            // An enum value with no case gives an empty name, so the header shows "[]".
            string retStr = string.Empty;
            switch (kind)
            {
                case LKind1.NONE:
                    retStr = "-";
                    break;

                case LKind1.COMM:
                    retStr = "COMM";
                    break;

                case LKind1.CONT:
                    retStr = "CONT";
                    break;

                case LKind1.OPE:
                    retStr = "OPE";
                    break;

                case LKind1.DBACC:
                    retStr = "DB";
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// ログ種別のString取得(解析容易性向上)
        /// </summary>
        /// <param name="kind"></param>
        /// <returns></returns>
        private static string GetKind2Str(LKind2 kind)
        {
            string retStr = string.Empty;
            switch (kind)
            {
                case LKind2.NONE:
                    retStr = "-";
                    break;

                case LKind2.RECV:
                    retStr = "RECV";
                    break;

                case LKind2.SEND:
                    retStr = "SEND";
                    break;
            }
            return retStr;
        }
    }
}
