/*
 * Accepts TCP connections carrying camera alarm notifications and hands each one to a thread-pool
 * task. That task reads bytes until a MelbetecAlarm parse succeeds or the peer stops sending.
 * ThreadRun is the long-running loop: it starts the listener, signals InitializedThreadEvent, then
 * checks ExitThreadEvent after each accept. For each connection, ReceiveTask opens the stream,
 * ProcessMesRead accumulates, parses and logs the data, and RecvMessage forwards face-matching
 * alarms to the main processing queue. The ThreadSyncEvents instance is shared with the caller and
 * released by Dispose.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;

using ASF950IOManager.Properties;

namespace ASF950IOManager
{
    public class AlarmRecvServerListener : IDisposable
    {
        /// <summary>
        /// Shared with the owning thread. ExitThreadEvent requests shutdown and, once set, also
        /// suppresses error logging; InitializedThreadEvent reports that listening has begun.
        /// Released by Dispose.
        /// </summary>
        private ThreadSyncEvents _syncEvents;
        private TcpListener _listener;
        /// <summary>
        /// True only between a successful listener Start and the end of ThreadRun; other threads
        /// read it through IsListen.
        /// </summary>
        private bool _fListen = false;
        private Random _rnd = new Random();
        public bool IsListen { get { return _fListen; } }


        private bool disposedValue = false; // 重複する呼び出しを検出するには

        public AlarmRecvServerListener(TcpListener ls, ThreadSyncEvents e)
        {
            _listener = ls;
            _syncEvents = e;
            _fListen = false;
        }

        /// <summary>
        /// Runs until ExitThreadEvent is seen after an accept, or until an exception escapes the
        /// accept loop. On both paths the listener is stopped and IsListen goes false before
        /// returning. Call it on a dedicated thread, because AcceptTcpClient blocks.
        /// </summary>
        public void ThreadRun()
        {
            bool ExitFlag = false;
            DBGWrite("AlarmRecvServerListener Thread: Start");
            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) + Resources.LOG_ALMLISTEN_001);

            try
            {
                _listener.Start();
                DBGWrite("AlarmRecvServerListener Thread: Start Listen");
                _fListen = true;
                // Set only if not already signaled, so a waiter learns the listener is ready only
                // after Start has succeeded; if Start throws, the event is not set here.
                if (!_syncEvents.InitializedThreadEvent.WaitOne(0, true))
                    _syncEvents.InitializedThreadEvent.Set();

                LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE) + Resources.LOG_ALMLISTEN_002);

                // An exit requested before listening started skips the loop entirely.
                if (_syncEvents.ExitThreadEvent.WaitOne(0, true))
                    ExitFlag = true;

                while (!ExitFlag)
                {
                    // Blocks until a client connects, so a stop request is only noticed after the
                    // next accept returns or throws.
                    TcpClient client = _listener.AcceptTcpClient();
                    // The connection that woke the loop during shutdown is closed without being
                    // processed.
                    if (_syncEvents.ExitThreadEvent.WaitOne(0, true))
                    {
                        client.Close();
                        ExitFlag = true;
                        continue;
                    }
                    try
                    {
                        LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE) + Resources.LOG_ALMLISTEN_004);

                        // Five-digit zero-padded tag; for example, Next returning 42 gives
                        // "00042". It is passed to the receive task along with the client.
                        string rndstr = _rnd.Next(1, 99999).ToString("D5");
                        // client is declared inside the loop, so each lambda captures its own
                        // connection, and the loop goes straight back to accepting while the task
                        // reads.
                        System.Threading.Tasks.Task.Factory.StartNew(() => { ReceiveTask(client, rndstr); });
                    }
                    catch (Exception ex)
                    {
                        // Exceptions raised once shutdown has been requested are not logged.
                        if (_syncEvents != null && _syncEvents.ExitThreadEvent != null && !_syncEvents.ExitThreadEvent.WaitOne(0, true)) 
                        {
                            DBGWrite("AlarmRecvServerListener Thread: Error:" + ex.Message);
                            LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE) + Resources.ERRLOG_EXCEPTION + ex.ToString());
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                if (_syncEvents != null && _syncEvents.ExitThreadEvent != null && !_syncEvents.ExitThreadEvent.WaitOne(0, true))
                {
                    DBGWrite("AlarmRecvServerListener Thread: Error:" + ex.Message);
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE) + Resources.ERRLOG_EXCEPTION + ex.ToString());
                }
            }

            // Reached after both a normal exit and an outer exception, so the port is released
            // either way.
            _listener.Stop();
            _fListen = false;
            DBGWrite("AlarmRecvServerListener Thread: Exit");

            LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) + Resources.LOG_ALMLISTEN_003);
        }

        private void DBGWrite(string strMes)
        {
            try
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on a pool task. Any failure is logged unless shutdown is in progress, and the inner
        /// try keeps a logging failure from escaping the task.
        /// </summary>
        private void ReceiveTask(TcpClient client, string rndstr)
        {
            try
            {
                LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE) + Resources.LOG_ALMLISTEN_005);

                NetworkStream ns = client.GetStream();
                // The endpoint string includes the port, while ipa holds only the address.
                IPEndPoint ipep = (IPEndPoint)client.Client.RemoteEndPoint;
                IPAddress ipa = ipep.Address;

                ProcessMesRead(ns, ipa.ToString(), rndstr, ipep.ToString());

                ns.Close();
                ns = null;
            }
            catch (Exception ex)
            {
                try
                {
                    if (_syncEvents != null && _syncEvents.ExitThreadEvent != null && !_syncEvents.ExitThreadEvent.WaitOne(0, true))
                    {
                        DBGWrite("AlarmRecvServerListener Thread: ReceiveTask: Error:" + ex.Message);
                        LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.CONT, LogUtil.LKind2.NONE) + Resources.ERRLOG_EXCEPTION + ex.ToString());
                    }
                }
                catch
                {
                }
            }
        }

        // 受信メッセージの処理
        private bool ProcessMesRead(NetworkStream ns, string ipa, string rndstr, string endpoint)
        {
            // Never changed, so the method returns true on every path.
            bool ret = true;

            try
            {
                if (ns.CanRead)
                {
                    byte[] bbuf = new byte[4096];
                    MelbetecAlarm alm = new MelbetecAlarm();

                    System.IO.MemoryStream mems = new System.IO.MemoryStream();
                    int read_cnt = 0;
                    do
                    {
                        // A Read that waits longer than 3000 ms throws, and the catch below logs
                        // it, so a silent peer cannot hold the task forever.
                        ns.ReadTimeout = 3000;
                        read_cnt = ns.Read(bbuf, 0, bbuf.Length);
                        if (read_cnt == 0)
                        {
                            // 入力がなくなったら終了
                            break;
                        }
                        mems.Write(bbuf, 0, read_cnt);
                    } while (!alm.Parse(mems.ToArray()));

                    // A nonzero last read means the loop ended on a successful parse rather than
                    // at end of stream.
                    if (read_cnt > 0)
                    {
                        DBGWrite("AlarmRecvServerListener Thread: ReceiveTask: RECV:" + endpoint + ":" + alm.Dump());
                        LogUtil.Info(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.RECV, endpoint) + alm.Dump());
                    }

                    mems.Close();
                    mems = null;

                    // Only a successful Parse sets fHasMessage, so a partial message cut off by
                    // the peer is dropped here.
                    if (alm.fHasMessage)
                    {
                        RecvMessage(ref alm);
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                if (_syncEvents != null && _syncEvents.ExitThreadEvent != null && !_syncEvents.ExitThreadEvent.WaitOne(0, true))
                {
                    DBGWrite("AlarmRecvServerListener Thread: ProcessMesRead: Error:" + ex.Message);
                    LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE) + Resources.ERRLOG_EXCEPTION + ex.ToString());
                }
            }
            return ret;
        }

        // メッセージ処理
        private void RecvMessage(ref MelbetecAlarm melbetecAlm)
        {
            try
            {
                // An alarm is queued only if its extended flag is set and its extended block is
                // category 0xFD with message ID 1; every other alarm is only logged.
                if (melbetecAlm.HasExtended() && melbetecAlm.extended.IsFaceMatchingAlarm())
                {
                    Common.EnqueMainProc( new CtrlQueItem(CtrlQueItem.CONT_CODE.RECV_FACEALARM, melbetecAlm.extended.ext_mes) );
                }
            }
            catch (Exception ex)
            {
                DBGWrite("AlarmRecvServerListener Thread: RecvMessage: Error:" + ex.Message);
                LogUtil.Error(LogUtil.GetLogHead(LogUtil.LKind1.COMM, LogUtil.LKind2.NONE) + Resources.ERRLOG_EXCEPTION + ex.ToString());
            }
        }

        /// <summary>
        /// Scans srcBytes from startIdx for the ASCII bytes of keyword and returns the index of the
        /// first full match, or -1. A match that would run past the array end counts as no match;
        /// for example, finding "AB" in "xAB" from 0 returns 1.
        /// </summary>
        private int GetIndexOfArray(byte[] srcBytes, int startIdx, string keyword)
        {
            int idx = -1;
            byte[] wordBytes = Encoding.ASCII.GetBytes(keyword);
            int i = startIdx;
            while (i < srcBytes.Length)
            {
                int cnt = 0;
                idx = -1;
                if (srcBytes[i++] == wordBytes[cnt++])
                {
                    idx = i - 1;
                    bool NG_FLAG = false;
                    int nextCInd = i;
                    while (cnt < wordBytes.Length)
                    {
                        if (nextCInd >= srcBytes.Length)
                        {
                            // 比較文字長以下に達したら 足りない
                            NG_FLAG = true;
                            break;
                        }
                        if (srcBytes[nextCInd++] != wordBytes[cnt++])
                        {
                            NG_FLAG = true;
                            break;
                        }
                    }
                    if (!NG_FLAG)
                    {
                        break;
                    }
                    idx = -1;
                }
            }
            return idx;
        }

        // 以下、 IDisposable サポート
        protected virtual void Dispose(bool disposing)
        {
            // The release runs only once; later calls do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (_syncEvents != null)
                    {
                        // Only the sync events are released here; the listener itself is stopped
                        // by ThreadRun.
                        _syncEvents.Dispose();
                        _syncEvents = null;
                    }
                }
                disposedValue = true;
            }
        }

        // このコードは、破棄可能なパターンを正しく実装できるように追加されました。
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            Dispose(true);
        }
    }
}
