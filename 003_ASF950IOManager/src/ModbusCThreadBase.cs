/*
 * Groups the pieces of one Modbus client worker as public fields: its ThreadSyncEvents, the
 * Thread, and the ModbusClient that thread runs. The first Dispose call disposes and nulls only
 * the sync events, and the thread and client are left to their owner. Later Dispose calls do
 * nothing.
 */
using System;
using System.Threading;

namespace ASF950IOManager
{
    /// <summary>
    /// TCPクライアントスレッド初期化及びスレッド起動停止等を行うクラス
    /// </summary>
    public class ModbusCThreadBase : IDisposable
    {
        public ThreadSyncEvents syncEvents;
        public Thread threadInstance;
        public ModbusClient threadClass;


        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (this.syncEvents != null)
                    {
                        this.syncEvents.Dispose();
                        this.syncEvents = null;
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
        #endregion
    }
}
